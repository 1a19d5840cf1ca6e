// Stand-in for the console library CommonMenuControlLib: the upper menu bar and the menu component (group panes).
// Written from the module's callers; not the console's own code.
using System.Collections.Generic;
using System.Windows.Forms;
using CommonLib;
using XScreenCtrl;

namespace CommonMenuControlLib
{
    /// <summary>The menu bar at the top of a viewer: the login state (Login_ID, LogOut) follows login/logout events.</summary>
    public class CommonUpperViewMenu : UserControl
    {
        public Label Login_ID = new Label { Dock = DockStyle.Right, AutoSize = true };
        public Button LogOut = new Button { Dock = DockStyle.Right, AutoSize = true };
        public object VdmProcess;
        public bool bBroadCastRunning, bVMMRunning;

        public CommonUpperViewMenu() { Controls.Add(Login_ID); Controls.Add(LogOut); }

        public void SetLogInoforImg(bool bLogin, string strID, string strPassword)
        {
            Login_ID.Text = bLogin ? strID : string.Empty;
            Login_ID.Visible = bLogin;
            LogOut.Text = Language.GetInstance().GetText(bLogin ? "IDS_CMS_LOGOUT" : "IDS_CMS_LOGIN");
        }
        public void OnEvent(EventObj EvtObj)
        {
            if (EvtObj.m_nCommand == EVENT_TYPE.EVENT_LOGOUT) SetLogInoforImg(false, null, null);
            else if (EvtObj.m_nCommand == EVENT_TYPE.EVENT_LOGIN && EvtObj.m_lstData.Count > 0 && EvtObj.m_lstData[0] is User user)
                SetLogInoforImg(true, user.Name, user.m_strPassword);
        }
    }

    /// <summary>A bar of group panes.</summary>
    public class GroupPaneBarEx : Panel { public List<Panel> groupPane = new List<Panel>(); }

    /// <summary>The side menu of a viewer: a bar of group panes (enabled one by one) following the selected monitor.</summary>
    public class MenuComponent : UserControl
    {
        public GroupPaneBarEx ctrlGroupPaneBarEx = new GroupPaneBarEx { Dock = DockStyle.Fill };
        public XScreen m_SelectedScreen;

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
        public void SelectedMonitorChanged(XScreen screen) { m_SelectedScreen = screen; }
        public void OnEvent(EventObj EvtObj)
        {
            if (EvtObj.m_nCommand == EVENT_TYPE.EVENT_LOGOUT) Enabled = false;
            else if (EvtObj.m_nCommand == EVENT_TYPE.EVENT_LOGIN) Enabled = true;
        }
        /// <summary>The menu sends no request of its own: a response only re-enables it after the host answered.</summary>
        public void OnResponse(RequestObj ResObj) { if (ResObj.m_nResCode == RES_CODE.OK) Enabled = true; }
    }
}
