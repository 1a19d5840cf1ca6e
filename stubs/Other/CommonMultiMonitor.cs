// Stand-in for the console library CommonMultiMonitor: the monitor forms and the monitor-count picker.
// Written from the module's callers; not the console's own code.
using System.Drawing;
using System.Windows.Forms;
using CommonCustomControlLib;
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

    /// <summary>The drop-down that picks how many monitors (1 to 4) are used.</summary>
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
            for (int i = 0; i < buttons.Length; i++) { buttons[i].SetBounds(i * 30, 0, 30, 30); Controls.Add(buttons[i]); }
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
