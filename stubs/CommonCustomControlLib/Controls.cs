// Stand-in for the console library CommonCustomControlLib: the skinned WinForms controls that designer code creates.
// Each derives from the matching WinForms control. Written from the module's callers; not the console's own code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CommonCustomControlLib
{
    // The style enums live in the classes of the console's older (non-Ex) controls.
    public static class CustomButton { public enum ControlStyle { Style1 = 0 } }
    public static class CustomTextBox { public enum ControlStyle { Style1 = 0 } public enum StyleRegion { Lefthand = 0 } }
    public static class CustomComboBox { public enum ControlStyle { Style2 = 1 } public enum ControlDirection { Direction1 = 0 } }
    public static class CustomRadioButton { public enum RadioButtonStyle { Style1 = 0 } }
    public static class CustomTextButton { public enum STATE_TYPE { STATE_NORMAL = 0 } }

    /// <summary>An image button. BackgroundImageSet holds the images by state (normal, over, down, disabled); the
    /// caller sets ButtonToggled (no caller makes a button ISToggle, so a click toggles nothing here).</summary>
    public class CustomButtonEx : Button
    {
        readonly ToolTip m_ToolTip = new ToolTip();
        Image[] m_ImageSet = new Image[0];
        int m_nState;
        bool m_bToggled;
        public bool BtnSelected, ISToggle, ManualStateChange, ToggleON;
        public int Style;

        public CustomButtonEx() { FlatStyle = FlatStyle.Flat; FlatAppearance.BorderSize = 0; BackgroundImageLayout = ImageLayout.Stretch; }

        public Image[] BackgroundImageSet { get { return m_ImageSet; } set { m_ImageSet = value ?? new Image[0]; ShowState(); } }
        public int ButtonState { get { return m_nState; } set { m_nState = value; ShowState(); } }
        public bool ButtonToggled { get { return m_bToggled; } set { m_bToggled = value; ButtonState = value ? 2 : 0; } }
        public string ToolTipText { get { return m_ToolTip.GetToolTip(this); } set { m_ToolTip.SetToolTip(this, value); } }

        void ShowState()
        {
            int n = Enabled ? m_nState : 3;
            if (m_ImageSet.Length > 0) BackgroundImage = m_ImageSet[Math.Min(n, m_ImageSet.Length - 1)];
        }
        protected override void OnMouseEnter(EventArgs e) { if (!m_bToggled) ButtonState = 1; base.OnMouseEnter(e); }
        protected override void OnMouseLeave(EventArgs e) { if (!m_bToggled) ButtonState = 0; base.OnMouseLeave(e); }
        protected override void OnEnabledChanged(EventArgs e) { ShowState(); base.OnEnabledChanged(e); }
    }

    /// <summary>A text button with the console's states.</summary>
    public class CustomTextButtonEx : Button
    {
        public CustomTextButton.STATE_TYPE ButtonState;
        public bool ButtonToggled, ManualStateChange;
        public CustomButton.ControlStyle Style;
        public Rectangle TextBounds;
        public Color TransparentColor;
    }

    /// <summary>A text box that can take digits only, upper case only or only the characters of CharacterSet.</summary>
    public class CustomTextBoxEx : TextBox
    {
        public int BackAlpha, HorizontalMargin;
        public string CharacterSet = string.Empty;
        public bool DigitOnly, UpperCaseOnly;
        public Enum Style;   // a CustomTextBox.ControlStyle or a CustomTextBox.StyleRegion
        public bool MultiLine { get { return Multiline; } set { Multiline = value; } }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar))
            {
                if (DigitOnly && !char.IsDigit(e.KeyChar)) e.Handled = true;
                else if (!string.IsNullOrEmpty(CharacterSet) && CharacterSet.IndexOf(e.KeyChar) < 0) e.Handled = true;
                else if (UpperCaseOnly) e.KeyChar = char.ToUpperInvariant(e.KeyChar);
            }
            base.OnKeyPress(e);
        }
    }

    /// <summary>A drop-down list; a SelectedIndex set before its items exist is applied when they are added.</summary>
    public class CustomComboBoxEx : ComboBox, ISupportInitialize
    {
        int m_nPendingIndex = -1;
        public Image[] BackgroundImageSet, DropDownAreaImageSet;
        public Color[] DropDownListColor, ForeColorSet;
        public CustomComboBox.ControlDirection Direction;
        public CustomComboBox.ControlStyle Style;
        public int EditAbleIndex, HorizontalMargin, nMaxDefaultViewer;
        public bool SearchEnabled;
        public Image ScrollAreaImage, ThumbBottomImage, ThumbBottomSpanImage, ThumbMiddleImage, ThumbTopImage, ThumbTopSpanImage;

        public CustomComboBoxEx() { DropDownStyle = ComboBoxStyle.DropDownList; }

        public new int SelectedIndex
        {
            get { return base.SelectedIndex; }
            // Only in this stub, an index at or past the item count is held until Add brings
            // enough items, while WinForms ComboBox throws ArgumentOutOfRangeException for it. The
            // setter hides the base member, so a set made through a ComboBox reference still
            // throws.
            set { if (value < Items.Count) base.SelectedIndex = value; else m_nPendingIndex = value; }
        }
        public void Add(string text)
        {
            Items.Add(text);
            if (m_nPendingIndex >= 0 && m_nPendingIndex < Items.Count) { base.SelectedIndex = m_nPendingIndex; m_nPendingIndex = -1; }
        }
        public void Clear() { Items.Clear(); }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class CustomRadioButtonEx : RadioButton
    {
        public CustomRadioButton.RadioButtonStyle Style;
    }
}
