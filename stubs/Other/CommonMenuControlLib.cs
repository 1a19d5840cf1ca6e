// Stand-in for the console library CommonMenuControlLib: the upper menu bar and the menu component (group panes).
// Written from the module's callers; not the console's own code.
using System.Collections.Generic;
using System.Windows.Forms;
using CommonLib;
using XScreenCtrl;

namespace CommonMenuControlLib
{
    /// <summary>The menu bar at the top of a viewer: the logged-in user's id (Login_ID), the login/logout button
    /// (LogOut, whose text the module sets) and the workstation lock button (Lock). Events change nothing here: the module sets the login state itself.</summary>
    public class CommonUpperViewMenu : UserControl
    {
        public Label Login_ID = new Label { Dock = DockStyle.Right, AutoSize = true };
        public Button LogOut = new Button { Dock = DockStyle.Right, AutoSize = true };
        public Button Lock = new Button { Dock = DockStyle.Right, AutoSize = true, Text = "Lock" };
        public object VdmProcess;
        public bool bBroadCastRunning, bVMMRunning;

        public CommonUpperViewMenu() { Controls.Add(Login_ID); Controls.Add(LogOut); Controls.Add(Lock); }

        public void SetLogInoforImg(bool bLogin, string strID, string strPassword)
        {
            Login_ID.Text = bLogin ? strID : string.Empty;
            Login_ID.Visible = bLogin;
        }
        public void OnEvent(EventObj EvtObj) { }
    }

    /// <summary>A bar of group panes.</summary>
    public class GroupPaneBarEx : Panel { public List<Panel> groupPane = new List<Panel>(); }

    /// <summary>The side menu of a viewer: a bar of group panes (enabled one by one).
    /// Events and responses change nothing here.</summary>
    public class MenuComponent : UserControl
    {
        public GroupPaneBarEx ctrlGroupPaneBarEx = new GroupPaneBarEx { Dock = DockStyle.Fill };

        public MenuComponent(int nPaneCount)
        {
            Controls.Add(ctrlGroupPaneBarEx);
            for (int i = 0; i < nPaneCount; i++)
            {
                Panel pane = new Panel { Dock = DockStyle.Top, Height = 24 };
                ctrlGroupPaneBarEx.groupPane.Add(pane);
                ctrlGroupPaneBarEx.Controls.Add(pane);
            }
        }
        public void EnablePanel(int nIndex, bool bEnable) { if (nIndex < ctrlGroupPaneBarEx.groupPane.Count) ctrlGroupPaneBarEx.groupPane[nIndex].Enabled = bEnable; }
        public void SelectedMonitorChanged(XScreen screen) { }
        public void OnEvent(EventObj EvtObj) { }
        public void OnResponse(RequestObj ResObj) { }
    }
}
