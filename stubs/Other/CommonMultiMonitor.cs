// Stand-in for the console library CommonMultiMonitor: the monitor forms and the monitor-count picker.
// Written from the module's callers; not the console's own code.
using System.Drawing;
using System.Windows.Forms;
using CommonCustomControlLib;
using CommonLib;
using CommonLib.IManager;
using XScreenCtrl;

namespace CommonMultiMonitor
{
    /// <summary>A monitor's video form, holding its XScreen (the host makes both).</summary>
    public class FormMultipleMonitor : Form
    {
        public XScreen xScreen;
        public bool bFullScreen;
        Rectangle m_rcNormal;

        public void FullScreenChange(bool bFull)
        {
            if (bFull == bFullScreen) return;
            bFullScreen = bFull;
            if (bFull) { m_rcNormal = Bounds; FormBorderStyle = FormBorderStyle.None; Bounds = Screen.FromControl(this).Bounds; }
            else { FormBorderStyle = FormBorderStyle.Sizable; Bounds = m_rcNormal; }
        }
    }

    /// <summary>The drop-down that picks how many monitors (1 to 4) are used: clicking N asks the console (MAN_MAIN)
    /// to open N monitors and hides the drop-down.</summary>
    public class MultiMonitorForm : Form
    {
        public CustomButtonEx SingleMonitorBt = new CustomButtonEx { Text = "1" }, DualMonitorBt = new CustomButtonEx { Text = "2" },
            ThridMonitorBt = new CustomButtonEx { Text = "3" }, QuadMonitorBt = new CustomButtonEx { Text = "4" };

        public MultiMonitorForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            Size = new Size(4 * 30, 30);
            CustomButtonEx[] buttons = { SingleMonitorBt, DualMonitorBt, ThridMonitorBt, QuadMonitorBt };
            for (int i = 0; i < buttons.Length; i++)
            {
                int nCount = i + 1;
                buttons[i].SetBounds(i * 30, 0, 30, 30);
                buttons[i].Click += (s, e) => RequestOpenMonitor(nCount);
                Controls.Add(buttons[i]);
            }
        }
        void RequestOpenMonitor(int nCount)
        {
            RequestObj reqObj = new RequestObj(REQ_TYPE.MONITORING_REQUEST, SUB_REQ_TYPE.MULTI_MONITOR) { m_nParam = nCount };
            IManInput.Get(MAN_TYPE.MAN_MAIN)?.Request(ref reqObj);
            Hide();
        }
        public void SetUseMontiorCount(int nCount)
        {
            SingleMonitorBt.Enabled = nCount >= 1;
            DualMonitorBt.Enabled = nCount >= 2;
            ThridMonitorBt.Enabled = nCount >= 3;
            QuadMonitorBt.Enabled = nCount >= 4;
        }
    }
}
