// Stand-in for the console library CommonCustomControlLib: DockingCustomForm (the form a console module lives in)
// and CustomForm (the console's dialog frame). Written from the module's callers; not the console's own code.
using System;
using System.Drawing;
using System.Windows.Forms;
using CommonLib;
using CommonLib.IManager;

namespace CommonCustomControlLib
{
    /// <summary>A borderless form with the console's header (FormHeader and its four window buttons) over FormBody.</summary>
    public class CustomForm : BaseFormMan
    {
        public Panel FormHeader = new Panel { Name = "FormHeader", Height = 29, BackgroundImageLayout = ImageLayout.Stretch };
        public Panel FormBody = new Panel { Name = "FormBody", Top = 29 };
        public Button CloseButton = HeaderButton("CloseButton");
        public Button MaximizeButton = HeaderButton("MaximizeButton");
        public Button RestoreButton = HeaderButton("RestoreButton");
        public Button MinimizeButton = HeaderButton("MinimizeButton");
        public bool SizeChangeMode;
        Point m_ptDrag;

        public CustomForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            FormHeader.Width = FormBody.Width = ClientSize.Width;
            FormBody.Height = ClientSize.Height - FormHeader.Height;
            FormHeader.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            FormBody.Anchor = FormHeader.Anchor | AnchorStyles.Bottom;
            FormHeader.Controls.AddRange(new Control[] { CloseButton, MaximizeButton, RestoreButton, MinimizeButton });
            Controls.Add(FormBody);
            Controls.Add(FormHeader);
            RestoreButton.Visible = false;
            CloseButton.Click += (s, e) => Close();
            MinimizeButton.Click += (s, e) => WindowState = FormWindowState.Minimized;
            MaximizeButton.Click += (s, e) => SetMaximized(true);
            RestoreButton.Click += (s, e) => SetMaximized(false);
            FormHeader.MouseDown += (s, e) => m_ptDrag = e.Location;
            FormHeader.MouseMove += (s, e) => { if (e.Button == MouseButtons.Left && WindowState == FormWindowState.Normal) Location += (Size)e.Location - (Size)m_ptDrag; };
        }

        static Button HeaderButton(string name)
        {
            Button b = new Button { Name = name, Size = new Size(17, 17), FlatStyle = FlatStyle.Flat, BackgroundImageLayout = ImageLayout.Stretch, TabStop = false };
            b.FlatAppearance.BorderSize = 0;
            return b;
        }
        void SetMaximized(bool bMax)
        {
            WindowState = bMax ? FormWindowState.Maximized : FormWindowState.Normal;
            MaximizeButton.Visible = !bMax;
            RestoreButton.Visible = bMax;
        }

        public bool HeaderVisible { get { return FormHeader.Visible; } set { FormHeader.Visible = value; } }
        public Image CloseButtonImageSet { get { return CloseButton.BackgroundImage; } set { CloseButton.BackgroundImage = value; } }
        public Image MaximizeButtonImageSet { get { return MaximizeButton.BackgroundImage; } set { MaximizeButton.BackgroundImage = value; } }
        public Image MinimizeButtonImageSet { get { return MinimizeButton.BackgroundImage; } set { MinimizeButton.BackgroundImage = value; } }
        public Image RestoreButtonImageSet { get { return RestoreButton.BackgroundImage; } set { RestoreButton.BackgroundImage = value; } }
    }

    /// <summary>
    /// The form of a console module (manager). The host creates it, calls StartService, Show and StopService, and
    /// answers its requests: Request sends each one to the input that the host registered for MAN_TYPE.MAN_MAIN
    /// (IManInput.Register); responses and events come back through the module's own input.
    /// </summary>
    public class DockingCustomForm : CustomForm
    {
        public MAN_TYPE m_nManType = MAN_TYPE.MAN_GOOGLEMAP;

        /// <summary>Docked: the form is a child window that the host places in one of its monitor panels.</summary>
        public bool bDockingChild { get { return !TopLevel; } set { TopLevel = !value; if (value) FormBorderStyle = FormBorderStyle.None; } }

        /// <summary>Takes the form out of the host's monitor panel it was docked in.</summary>
        public void Release() { if (bDockingChild && Parent != null) Parent.Controls.Remove(this); }

        public virtual int StartService() { StartMsgThread(); return 0; }
        public virtual int StopService() { StopMsgThread(); return 0; }

        public virtual int Request(ref RequestObj ReqObj)
        {
            IManInput input = GetInput(MAN_TYPE.MAN_MAIN);
            if (input == null) return -1;
            ReqObj.PushRequestor(m_nManType);
            return input.Request(ref ReqObj);
        }

        public IManInput GetInput(MAN_TYPE nManType) { return IManInput.Get(nManType); }

        /// <summary>Asks the host to show or hide a viewer; returns the host's RES_CODE (NOT_CLOSABLE keeps it open).</summary>
        public int ShowViewer(MAN_TYPE nManType, bool bShow)
        {
            RequestObj req = new RequestObj(REQ_TYPE.REQ_SHOW_VIEWER);
            req.m_lstData.Add(new CommonLib.ShowViewer { m_nManType = nManType, m_bShow = bShow });
            int nRet = Request(ref req);
            return nRet < 0 ? nRet : (int)req.m_nResCode;
        }

        /// <summary>Shows the form on the given monitor.</summary>
        public virtual void Show(int nMonitorIndex, int nMaxTileCount)
        {
            Screen[] screens = Screen.AllScreens;
            Screen screen = screens[nMonitorIndex >= 0 && nMonitorIndex < screens.Length ? nMonitorIndex : 0];
            StartPosition = FormStartPosition.Manual;
            Location = screen.WorkingArea.Location;
            Show();
        }
    }
}
