// Stand-in for the console library CommonMessageForms: the message boxes and the capture-info form.
// Written from the module's callers; not the console's own code.
using System.Drawing;
using System.Windows.Forms;
using CommonLib;

namespace CommonMessageForms
{
    public enum MSG_IMAGE_TYPE { MSG_INFORMATION = 0, MSG_NOTICE, MSG_WARNING, MIT_WARNING = MSG_WARNING, e_Warning_blk = MSG_WARNING, QUERY }
    public enum MSG_FORM_TYPE { MSG_YESNO = 0, FORM_TYPE_OKCANCDEL }

    /// <summary>A message box with a title, an icon and one (OK) or two (Yes/No, OK/Cancel) buttons, centred on a screen.</summary>
    public class OneBtnForm : Form
    {
        protected readonly Label m_lblMessage = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
        protected readonly FlowLayoutPanel m_Buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };

        public OneBtnForm(string strTitle, MSG_IMAGE_TYPE nImage, Screen screen) : this(strTitle, nImage, screen, MessageBoxButtons.OK) { }
        public OneBtnForm(string strTitle, MSG_IMAGE_TYPE nImage, uint nMonitorIndex)
            : this(strTitle, nImage, Screen.AllScreens[nMonitorIndex < Screen.AllScreens.Length ? nMonitorIndex : 0]) { }

        protected OneBtnForm(string strTitle, MSG_IMAGE_TYPE nImage, Screen screen, MessageBoxButtons buttons)
        {
            Text = strTitle;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.Manual;
            Size = new Size(360, 170);
            Location = new Point(screen.WorkingArea.X + (screen.WorkingArea.Width - Width) / 2, screen.WorkingArea.Y + (screen.WorkingArea.Height - Height) / 2);
            Icon icon = nImage == MSG_IMAGE_TYPE.QUERY ? SystemIcons.Question : nImage == MSG_IMAGE_TYPE.MSG_WARNING ? SystemIcons.Warning : SystemIcons.Information;
            Controls.Add(m_lblMessage);
            Controls.Add(new PictureBox { Image = icon.ToBitmap(), Dock = DockStyle.Left, Width = 48, SizeMode = PictureBoxSizeMode.CenterImage });
            Controls.Add(m_Buttons);
            if (buttons == MessageBoxButtons.OK) AddButton("OK", DialogResult.OK);
            else if (buttons == MessageBoxButtons.YesNo) { AddButton("No", DialogResult.No); AddButton("Yes", DialogResult.Yes); }
            else { AddButton("Cancel", DialogResult.Cancel); AddButton("OK", DialogResult.OK); }
        }
        void AddButton(string text, DialogResult result)
        {
            Button b = new Button { Text = text, DialogResult = result };
            m_Buttons.Controls.Add(b);
            if (result == DialogResult.OK || result == DialogResult.Yes) AcceptButton = b; else CancelButton = b;
        }
        public string MessageText { get { return m_lblMessage.Text; } set { m_lblMessage.Text = value; } }
    }

    public class TwoBtnForm : OneBtnForm
    {
        public TwoBtnForm(string strTitle, MSG_IMAGE_TYPE nImage, MSG_FORM_TYPE nFormType, Screen screen)
            : base(strTitle, nImage, screen, nFormType == MSG_FORM_TYPE.MSG_YESNO ? MessageBoxButtons.YesNo : MessageBoxButtons.OKCancel) { }
    }

    /// <summary>Shows a captured picture with its time, to print it (bPrintForm) or to save it.</summary>
    public class DisplayInfoForm : Form
    {
        readonly PictureBox m_Picture = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };
        readonly Label m_lblTime = new Label { Dock = DockStyle.Bottom, Height = 20 };
        public bool bPrintForm;

        public DisplayInfoForm(string strTitle, bool bModal, Screen screen)
        {
            Text = strTitle;
            StartPosition = FormStartPosition.Manual;
            Bounds = new Rectangle(screen.WorkingArea.X + screen.WorkingArea.Width / 4, screen.WorkingArea.Y + screen.WorkingArea.Height / 4, screen.WorkingArea.Width / 2, screen.WorkingArea.Height / 2);
            Controls.Add(m_Picture);
            Controls.Add(m_lblTime);
        }
        public void SetBitmapInfo(Bitmap bitmap, SYSTEM_TIME time)
        {
            m_Picture.Image = bitmap;
            m_lblTime.Text = string.Format("{0:0000}-{1:00}-{2:00} {3:00}:{4:00}:{5:00}", time.wYear, time.wMonth, time.wDay, time.wHour, time.wMinute, time.wSecond);
        }
        public void UseCaptureAllScreen(bool bUse) { }
    }
}
