/*
 * Hosts a WPF Google map inside a dockable WinForms window, alongside a layer tree, a tree of
 * saved spots, routes and areas, a live event grid and a thumbnail strip. The constructor creates
 * these controls, builds the context menus, and subscribes to the shared GMapMessenger instance.
 * Most messenger events either pick the matching favorite node and reuse a context-menu handler,
 * or reuse a toolbar button's click handler with null arguments. Work outside the viewer, such as
 * login, lock and instant playback, goes out as RequestObj commands through Request. WndProc swaps
 * the header artwork as the window or the application gains or loses activation, and
 * OnCreateControl adapts the layout for docking before loading the map container.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using CommonCustomControlLib;
using CommonCustomControlLib.Class;
using NodeInfo = CommonCustomControlLib.CustomTreeView.NodeInfo;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using CommonLib.IManager;

using CommonMessageForms;

using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.EventArguments;
using DllGoogleMapViewerMan.Model;
using DllGoogleMapViewerMan.Model.Layers;
using DllGoogleMapViewerMan.Properties;

using CommonMenuControlLib;

using LogLib;

using XmlLib;

using XScreenCtrl;

using CommonMultiMonitor;

namespace DllGoogleMapViewerMan
{
    public partial class GoogleMapViewer : DockingCustomForm
    {
        /// <summary>
        /// Built in the constructor with a log file under the DB path and with LiveEventListView,
        /// so this logger is tied to the live event grid.
        /// </summary>
        private InsertLog m_LogManager;

        /// <summary>
        /// Created in code rather than by the designer and placed in the first group pane; floor
        /// nodes in it are handled by CustomGISObjectTreeView_BeforeCheck.
        /// </summary>
        private CustomScrollTree CustomGISObjectTreeView;
        /// <summary>
        /// Placed in the second group pane. The messenger handlers search its Nodes[0] for spots
        /// and its Nodes[2] for routes, so those root positions must stay fixed.
        /// </summary>
        private CustomScrollTree CustomFavoriteTreeView;

        private DisplayInfoForm m_PrintInformationForm;
        private FindForm m_findForm;

        /// <summary>
        /// Item order in these menus is fixed when they are built. SetLanguage and the Opening
        /// handlers address items by index, so inserting an item shifts every index after it.
        /// </summary>
        public ContextMenuStrip m_CnTxtSpot, m_CnTxtRoute, m_CnTxtArea;

        private CustomThumbnailList m_ThumbnailList;

        private List<GMapNormalLayer> m_lstgMapLayer;
        private List<GMapBuildingLayer> m_lstgBuildingLayer;

        private List<XScreen> m_lstScreen;
        /// <summary>
        /// Starts as an empty array rather than null.
        /// </summary>
        private FormMultipleMonitor[] m_frmMonitor;
        private GoogleModifyForm m_modifyForm;
        private uint m_nMultiScreenID;
        private GoogleMapFileManagemenet m_FileManage;
        private MenuComponent m_menuComponent;
        private ContextMenuStrip m_ContextMenu;
        private DisplayInfoForm m_CaputureInformationForm;
        private TwoBtnForm m_OpenCaptureFolderForm;
        /// <summary>
        /// Flipped by ViewMenu_ControlEvent before the login or logout request is sent, so it
        /// reflects the last click, not a confirmed result.
        /// </summary>
        public Boolean m_bCheckLoginState;
        public DataCenter m_DataCenter;
        private Bitmap m_CaptureBitmap;
        /// <summary>
        /// Compared with the selected spot's ID when the spot menu opens, to decide whether the
        /// modify-location item or the finish and cancel items are shown.
        /// </summary>
        private String m_strModifyPointID;
        private String m_PstrCurrentModifiedArea;
        private String m_strModifyRouteID;

        List<MediaReq> listMedReq = new List<MediaReq>();
        List<GetEventActionSensor> m_lstSensorUID = new List<GetEventActionSensor>();
        object m_objLockSensorUID = new object();

        /// <summary>
        /// m_bEntrance is a re-entrancy guard. BeforeCheck clears it while it changes Checked
        /// itself, so the nested BeforeCheck calls this causes return early.
        /// </summary>
        private bool m_bFavoriteEntrance = true;
        private bool m_bFavoriteInit;
        private bool m_bEntrance = true;
        private bool m_bObjectInit;
        private bool bIsFirst = true;

        private bool m_bIsFullScreen;
        /// <summary>
        /// In docking mode this is taken from slot 5 of SysInfo.m_Monitor in OnCreateControl.
        /// </summary>
        private int m_nMonitorIndex;
        private Size m_SizeFullPanel;

        private List<String> m_lstSeqFile;
        /// <summary>
        /// A WinForms timer, so its ticks run on the UI thread and can touch the controls directly.
        /// </summary>
        private System.Windows.Forms.Timer m_SeqTimer;
        private int m_nSeqIndex;

        private int MAX_LIVE_MONITOR_COUNT = 4;

        public MultiMonitorForm SelectMonitorForm;

        private bool m_bIsAlamTrackingOn;
        private DateTime m_dtLastMoveTime;
        private Object m_objCanMoveEvent = new Object();
        private uint m_nMovedUID;

        private ThumbnailViewForm m_ThumbnailPreviewForm;

        /// <summary>
        /// Designer-created controls follow. googleMapViewerWPF1 is declared here, but the
        /// constructor creates the instance actually shown and makes it elementHost1's child.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel m_panelUpperBackGround;
        private CommonUpperViewMenu commonUpperViewMenu1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.Panel m_panelGroupPane;
        private System.Windows.Forms.Panel m_panelGoogleMap;
        private System.Windows.Forms.Panel m_panelEventListView;
        private System.Windows.Forms.Panel m_panelEvtScrollTree;
        private DataListViewEx LiveEventListView;
        private CustomScrollTree RealTimeEvtScrollTree;
        private CustomButtonEx m_btnDeleteEvent;
        private CustomButtonEx m_btnScrollLock;
        private CustomButtonEx m_btnFullScreen;
        private CustomButtonEx m_btnSelectMode;
        private CustomButtonEx m_btnMeasureDistance;
        private CustomButtonEx m_btnRouteSearch;
        private CustomButtonEx m_btnSequence;
        private CustomButtonEx m_btnAlarmTracking;
        private CustomButtonEx m_btnRefreshMap;
        private CustomButtonEx m_btnCapture;
        private CustomButtonEx m_btnPrint;
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        private GoogleMapViewerWPF googleMapViewerWPF1;
        private System.Windows.Forms.Panel m_panelGoogleViewer;
        private CustomButtonEx m_btnMultiMonitor;
        private System.Windows.Forms.SplitContainer m_GoogleMapSplitContainer;
        private CustomButtonEx m_btnAreaMode;
        private CustomButtonEx m_btnEventClear;
        private CustomButtonEx m_ThumbnailListBt;
        private System.Windows.Forms.SplitContainer m_EventSplitContainer;
        private CustomButtonEx m_btnGoHome;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox3;
        private CustomButtonEx m_btnSpotMode;

        public GoogleMapViewer()
        {
            // Must run first, because the code below uses designer controls such as
            // LiveEventListView, elementHost1 and m_EventSplitContainer.
            InitializeComponent();

            m_DataCenter = DataCenter.GetInstance();
            // The log file sits at Console\GoogleMap\GoogleMapEventLog.log under the DB path;
            // entries are also bound to the live event grid.
            m_LogManager = new InsertLog(CommUtil.GetDBPath() + "\\Console\\GoogleMap\\GoogleMapEventLog.log", LiveEventListView);
            // The modify form reports back through ModifyFormCallback instead of returning a
            // result to its caller.
            m_modifyForm = new GoogleModifyForm(ModifyFormCallback);
            m_FileManage = new GoogleMapFileManagemenet();
            m_lstgMapLayer = new List<GMapNormalLayer>();
            m_lstgBuildingLayer = new List<GMapBuildingLayer>();
            m_lstScreen = new List<XScreen>();
            m_frmMonitor = new FormMultipleMonitor[0];
            m_lstSeqFile = new List<String>();
            SelectMonitorForm = new MultiMonitorForm();

            // Created and hosted after InitializeComponent. SetRequestForXScreen gives the WPF
            // side GoogleMapRequest as its callback for screen requests.
            googleMapViewerWPF1 = new GoogleMapViewerWPF();
            googleMapViewerWPF1.SetRequestForXScreen(GoogleMapRequest);
            googleMapViewerWPF1.MouseDown += googleMapViewerWPF1_MouseDown;
            googleMapViewerWPF1.MouseUp += googleMapViewerWPF1_MouseUp;
            elementHost1.Child = googleMapViewerWPF1;

            CustomGISObjectTreeView = new CustomScrollTree();
            CustomGISObjectTreeView.Dock = DockStyle.Fill;
            // BeforeCheck makes floor nodes act as a single choice, AfterCheck handles other layer
            // toggles, and double-click and keys go to their own handlers.
            CustomGISObjectTreeView.treeView.BeforeCheck += CustomGISObjectTreeView_BeforeCheck;
            CustomGISObjectTreeView.treeView.AfterCheck += CustomGISObjectTreeView_AfterCheck1;
            CustomGISObjectTreeView.treeView.NodeMouseDoubleClick += CustomGISObjectTreeView_NodeMouseDoubleClick;
            CustomGISObjectTreeView.treeView.KeyDown += CustomGISObjectTreeView_KeyDown;

            CustomFavoriteTreeView = new CustomScrollTree();
            CustomFavoriteTreeView.Dock = DockStyle.Fill;
            CustomFavoriteTreeView.treeView.AfterCheck += CustomFavoriteTreeView_AfterCheck;
            CustomFavoriteTreeView.treeView.NodeMouseDoubleClick += CustomFavoriteTreeView_NodeMouseDoublieClick;
            CustomFavoriteTreeView.treeView.KeyDown += CustomFavoriteTreeView_KeyDown;

            // Built with two group panes, which are indexed as 0 (layers) and 1 (favorites) just
            // below and again in SetLanguage.
            m_menuComponent = new MenuComponent(2);
            m_menuComponent.Dock = DockStyle.Fill;
            m_menuComponent.ctrlGroupPaneBarEx.groupPane[0].Controls.Add(CustomGISObjectTreeView);
            m_menuComponent.ctrlGroupPaneBarEx.groupPane[1].Controls.Add(CustomFavoriteTreeView);
            m_panelGroupPane.Controls.Add(m_menuComponent);

            // Spot menu items, in order: add, rename, modify location, finish modify, cancel
            // modify, delete. They start with empty text, which SetLanguage fills in by index.
            m_CnTxtSpot = new ContextMenuStrip();
            m_CnTxtSpot.Items.Add("", null, FavoriteAdd);
            m_CnTxtSpot.Items.Add("", null, FavoriteNameChange);
            m_CnTxtSpot.Items.Add("", null, FavoritePointModify);
            m_CnTxtSpot.Items.Add("", null, FavoritePointModifyFinished);
            m_CnTxtSpot.Items.Add("", null, FavoritePointModifyCanceled);
            m_CnTxtSpot.Items.Add("", null, FavoriteDelete);
            m_CnTxtSpot.Opening += m_CnTxtMonitoring_Opening;

            // Route menu items, in order: rename, modify, finish, cancel, delete.
            m_CnTxtRoute = new ContextMenuStrip();
            m_CnTxtRoute.Items.Add("", null, RouteNameChange);
            m_CnTxtRoute.Items.Add("", null, RouteModify);
            m_CnTxtRoute.Items.Add("", null, RouteModifyFinished);
            m_CnTxtRoute.Items.Add("", null, RouteModifyCancel);
            m_CnTxtRoute.Items.Add("", null, RouteDelete);
            m_CnTxtRoute.Opening += m_CnTxtRoute_Opening;

            // Area menu items, in order: rename, modify, finish, cancel, delete. The delete entry
            // uses the same RouteDelete handler as the route menu.
            m_CnTxtArea = new ContextMenuStrip();
            m_CnTxtArea.Items.Add("", null, AreaNameChange);
            m_CnTxtArea.Items.Add("", null, AreaModifyChange);
            m_CnTxtArea.Items.Add("", null, AreaModifyFinished);
            m_CnTxtArea.Items.Add("", null, AreaModifyCanceled);
            m_CnTxtArea.Items.Add("", null, RouteDelete);
            m_CnTxtArea.Opening += m_CnTxtArea_Opening;

            // Event grid menu: item 0 opens the playback player and item 1 the live viewer. It is
            // shown by ShowContextMenu on a right-click in the grid.
            m_ContextMenu = new ContextMenuStrip();
            m_ContextMenu.Items.Add("", null, ShowInstantPlayer);
            m_ContextMenu.Items.Add("", null, ShowInstantViewer);
            LiveEventListView.CellMouseClick += ShowContextMenu;

            // The thumbnail list fills the first panel of the event split container;
            // double-clicking a thumbnail goes to ThumbnailList_ThumbnailDoubleClick.
            m_ThumbnailList = new CustomThumbnailList();
            m_ThumbnailList.Dock = DockStyle.Fill;
            m_ThumbnailList.ThumbnailDoubleClick += ThumbnailList_ThumbnailDoubleClick;
            m_EventSplitContainer.Panel1.Controls.Add(m_ThumbnailList);

            m_btnSequence.Click += BtnSequence_Click;
            commonUpperViewMenu1.LogOut.Click += ViewMenu_ControlEvent;
            commonUpperViewMenu1.Lock.Click += MenuLock_Event;

            // Subscriptions on the shared messenger let the WPF map and other senders drive this
            // form. Control-command events select a tree node and then call the matching menu
            // handler; notify events call the toolbar handlers.
            GMapMessenger.Instance.eGMapLoadCompleted += googleMapViewerWPF1_eGMapLoadCompleted;
            GMapMessenger.Instance.eCommandGMapShowCamera += googleMapViewerWPF1_eCommandGMapShowCamera;
            GMapMessenger.Instance.eGMapObjectSelectionChanged += googleMapViewerWPF1_eGMapObjectSelectionChanged;
            GMapMessenger.Instance.eGMapAddFavoriteCompleted += googleMapViewerWPF1_eGMapAddFavoriteCompleted;
            GMapMessenger.Instance.eGMapModifyFavoriteCompleted += googleMapViewerWPF1_eGMapModifyFavoriteCompleted;
            GMapMessenger.Instance.eGMapPointControlCommand += Instance_eGMapPointControlCommand;
            GMapMessenger.Instance.eGMapRouteCompleted += Instance_eGMapRouteCompleted;
            GMapMessenger.Instance.eGMapRouteControlCommand += Instance_eGMapRouteControlCommand;
            GMapMessenger.Instance.eCommandRemoveGMapRoute += Instance_eCommandRemoveGMapRoute;
            GMapMessenger.Instance.eCommandRemoveGMapRegion += Instance_eCommandRemoveGMapRegion;
            GMapMessenger.Instance.eCommandModifyGMapRegion += Instance_eCommandModifyGMapRegion;
            GMapMessenger.Instance.eCommandModifyFinishedGMapRegion += Instance_eCommandModifyFinishedGMapRegion;
            GMapMessenger.Instance.eCommandModifyCanceledGMapRegion += Instance_eCommandModifyCanceledGMapRegion;
            GMapMessenger.Instance.eCommandModifyConfirmGMapRegion += Instance_eCommandModifyConfirmGMapRegion;
            GMapMessenger.Instance.eGMapFloorLayerChanged += Instance_eGMapFloorLayerChanged;
            GMapMessenger.Instance.eGMapFavoriteRemoved += Instance_eGMapFavoriteRemoved;
            GMapMessenger.Instance.eGMapEditModeChanged += Instance_eGMapEditModeChanged;
            GMapMessenger.Instance.eCommandAlarmOutOn += Instance_eCommandAlarmOutOn;
            GMapMessenger.Instance.eCommandAlarmOutOff += Instance_eCommandAlarmOutOff;
            GMapMessenger.Instance.eCommandShowInstantPlayer += Instance_eCommandShowInstantPlayer;
            GMapMessenger.Instance.eCommandShowInstantViewer += Instance_eCommandShowInstantViewer;
            GMapMessenger.Instance.eNotifyGMapToggledGMapSelectMode += Instance_eToggledGMapSelectMode;
            GMapMessenger.Instance.eNotifyGMapToggledGMapAddSpotMode += Instance_eNotifyGMapToggledGMapAddSpotMode;
            GMapMessenger.Instance.eNotifyGMapToggledMeasureDistance += Instance_eToggledMeasureDistance;
            GMapMessenger.Instance.eNotifyGMapToggledAlarmTracking += Instance_eToggledAlarmTracking;
            GMapMessenger.Instance.eNotifyGMapEventClear += Instance_eEventClear;
            GMapMessenger.Instance.eNotifyGMapRefreshMap += Instance_eRefreshMap;
            GMapMessenger.Instance.eNotifyGMapScreenShot += Instance_eScreenShot;
            GMapMessenger.Instance.eNotifyGMapCapture += Instance_eCapture;
            GMapMessenger.Instance.eNotifyGMapPrint += Instance_eToggledPrint;
            GMapMessenger.Instance.eNotifyGMapGoHome += Instance_eGoHome;

            // Runs after every menu and list above exists, because it writes text into their items
            // by index.
            SetLanguage();
            SetFederationConfiguration();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Keeps the custom header artwork in step with activation, then always passes the message
        /// on to base.WndProc for normal handling.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // 0x06 is WM_ACTIVATE. A wParam of 0 means this window is being deactivated, and
                // lParam then holds the handle of the window gaining activation.
                case 0x06:  //WA_INACTIVE
                    if (((IntPtr)m.WParam) == ((IntPtr)0))
                    {
                        if (m.LParam != IntPtr.Zero)
                        {
                            // Resolves the handle to a WinForms control. Only when
                            // CommUtil.ChangeTilteEnable accepts that control's name is the header
                            // dimmed; a handle outside this process's controls gives null and
                            // leaves the header as it is.
                            Control subControl = Control.FromChildHandle(m.LParam);

                            if (subControl != null)
                            {
                                if (CommUtil.ChangeTilteEnable(subControl.Name))
                                {
                                    SetFormHeaderImage(false);
                                }
                            }
                        }
                    }
                    else if (((IntPtr)m.WParam) == ((IntPtr)1) || ((IntPtr)m.WParam) == ((IntPtr)2))
                    {
                        SetFormHeaderImage(true);
                    }
                    break;
                // 0x1C is WM_ACTIVATEAPP. A wParam of zero means the whole application is losing
                // activation, which covers switches to other programs that the WM_ACTIVATE branch
                // does not dim.
                case 0x1C:
                    if (m.WParam == IntPtr.Zero)
                    {
                        SetFormHeaderImage(false);
                    }
                    break;
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Swaps the upper panel, form header and caption button images between active and inactive
        /// sets. In both sets the restore button reuses the maximize image.
        /// </summary>
        public void SetFormHeaderImage(bool bActivate)
        {
            if (bActivate)
            {
                m_panelUpperBackGround.BackgroundImage = Resources.top_header_bg_active;
                FormHeader.BackgroundImage = Resources.top_window_bg_active;

                CloseButtonImageSet = Resources.window_close;
                MaximizeButtonImageSet = Resources.window_max;
                MinimizeButtonImageSet = Resources.window_mini;
                RestoreButtonImageSet = Resources.window_max;
            }
            else
            {
                m_panelUpperBackGround.BackgroundImage = Resources.top_header_bg_disactive;
                FormHeader.BackgroundImage = Resources.top_window_bg_disactive;

                CloseButtonImageSet = Resources.window_close_dis;
                MaximizeButtonImageSet = Resources.window_max_dis;
                MinimizeButtonImageSet = Resources.window_mini_dis;
                RestoreButtonImageSet = Resources.window_max_dis;
            }
        }

        /// <summary>
        /// The base call comes first, so the window handle exists before SetWindowText uses it. The
        /// map container is loaded last, after any layout change.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // Restores the event-type check states saved under the GOOGLEMAP_VIEWER key into the
            // real-time event tree.
            EventType.LoadNodeCheckStatus(ref RealTimeEvtScrollTree, "GOOGLEMAP_VIEWER");

            // When docking is enabled, the form's own header and upper background panel are
            // removed, and the body and first split container are moved to the origin and set to
            // fill, so the docking host supplies the frame.
            if (m_DataCenter.SysInfo.m_bUseDocking == true)
            {
                HeaderVisible = false;
                
                this.FormBody.Controls.Remove(this.m_panelUpperBackGround);
                this.Controls.Remove(this.FormHeader);

                this.FormBody.Location = new Point(0, 0);
                this.splitContainer1.Location = new Point(0, 0);

                this.splitContainer1.Dock = DockStyle.Fill;
                // The window text is set through Win32 on the handle, so the docking host sees the
                // title even though the header is hidden.
                Win32API.SetWindowText(this.Handle, "Google Map");

                m_nMonitorIndex = m_DataCenter.SysInfo.m_Monitor[5].m_nMonitorIndex;
                
                this.bDockingChild = true;
            }
            else
            {
                Win32API.SetWindowText(this.Handle, "SSM [ Google Map ]");
            }            

            googleMapViewerWPF1.LoadGMapContainer();
        }

        /// <summary>
        /// Toggles between login and logout on each click. On logout the button is relabeled for
        /// login and the login ID is hidden before MES_LOGOUT_BTNCLICK is sent; on login only the
        /// flag changes here before MES_LOGIN_BTNCLICK is sent.
        /// </summary>
        private void ViewMenu_ControlEvent(object sender, EventArgs e)
        {
            RequestObj req = new RequestObj();
            if (m_bCheckLoginState == true)
            {
                m_bCheckLoginState = false;
                this.commonUpperViewMenu1.LogOut.Text = "로그인";
                this.commonUpperViewMenu1.Login_ID.Visible = false;
                req.m_nCommand = REQ_TYPE.MES_LOGOUT_BTNCLICK;
                Request(ref req);
            }
            else if (m_bCheckLoginState == false)
            {
                m_bCheckLoginState = true;
                req.m_nCommand = REQ_TYPE.MES_LOGIN_BTNCLICK;
                Request(ref req);
            }
        }

        /// <summary>
        /// Asks the host to lock the workstation; nothing is changed in this form.
        /// </summary>
        private void MenuLock_Event(object sender, EventArgs e)
        {
            RequestObj req = new RequestObj();
            req.m_nCommand = REQ_TYPE.MES_WORKSTATION_LOCK;
            Request(ref req);
        }

        /// <summary>
        /// Looked up again on every access instead of being cached in a field.
        /// </summary>
        private Language CommonLanguage
        {
            get { return Language.GetInstance(); }
        }

        /// <summary>
        /// Indexes used here must match the order in which the constructor added each menu's items.
        /// </summary>
        private void SetLanguage()
        {
            this.m_menuComponent.ctrlGroupPaneBarEx.groupPane[0].Text = CommonLanguage.GetText("IDS_CMS_LAYER");
            this.m_menuComponent.ctrlGroupPaneBarEx.groupPane[1].Text = String.Concat(CommonLanguage.GetText("IDS_CMS_SPOT"), " / ",
                                                                                        CommonLanguage.GetText("IDS_CMS_ROUTE"), " / ",
                                                                                        CommonLanguage.GetText("IDS_CMS_AREA"));

            //location
            m_CnTxtSpot.Items[0].Text = CommonLanguage.GetText("IDS_CMS_ADD");
            m_CnTxtSpot.Items[1].Text = CommonLanguage.GetText("IDS_CMS_MODIFY_NAME");
            m_CnTxtSpot.Items[2].Text = CommonLanguage.GetText("IDS_CMS_MODIFY_LOCATION");
            m_CnTxtSpot.Items[3].Text = CommonLanguage.GetText("IDS_CMS_COMPLETE_MODIFY_LOCATION");
            m_CnTxtSpot.Items[4].Text = CommonLanguage.GetText("IDS_CMS_CANCEL_MODIFY_LOCATION");
            m_CnTxtSpot.Items[5].Text = CommonLanguage.GetText("IDS_CMS_DELETE");

            //route
            m_CnTxtRoute.Items[0].Text = CommonLanguage.GetText("IDS_CMS_MODIFY_NAME");
            m_CnTxtRoute.Items[1].Text = CommonLanguage.GetText("IDS_CMS_MODIFY_ROUTE");
            m_CnTxtRoute.Items[2].Text = CommonLanguage.GetText("IDS_CMS_COMPLETE_MODIFY_ROUTE");
            m_CnTxtRoute.Items[3].Text = CommonLanguage.GetText("IDS_CMS_CANCEL_MODIFY_ROUTE");
            m_CnTxtRoute.Items[4].Text = CommonLanguage.GetText("IDS_CMS_DELETE");

            //area
            m_CnTxtArea.Items[0].Text = CommonLanguage.GetText("IDS_CMS_MODIFY_NAME");
            m_CnTxtArea.Items[1].Text = CommonLanguage.GetText("IDS_CMS_MODIFY_AREA");
            m_CnTxtArea.Items[2].Text = CommonLanguage.GetText("IDS_CMS_COMPLETE_MODIFY_AREA");
            m_CnTxtArea.Items[3].Text = CommonLanguage.GetText("IDS_CMS_CANCEL_MODIFY_AREA");
            m_CnTxtArea.Items[4].Text = CommonLanguage.GetText("IDS_CMS_DELETE");

            //상단 버튼
            this.m_btnFullScreen.ToolTipText = CommonLanguage.GetText("IDS_CMS_FULLSCREEN");
            this.m_btnMultiMonitor.ToolTipText = CommonLanguage.GetText("IDS_CMS_MULTIMONITOR");
            this.m_btnSelectMode.ToolTipText = CommonLanguage.GetText("IDS_CMS_MULTI_SELECTION");
            this.m_btnSpotMode.ToolTipText = CommonLanguage.GetText("IDS_CMS_ADD_SPOT");
            this.m_btnRouteSearch.ToolTipText = CommonLanguage.GetText("IDS_CMS_ADD_ROUTE");
            this.m_btnAreaMode.ToolTipText = CommonLanguage.GetText("IDS_CMS_ADD_AREA");
            this.m_btnMeasureDistance.ToolTipText = CommonLanguage.GetText("IDS_CMS_GIS_CHECKDISTANCE");
            this.m_btnSequence.ToolTipText = String.Concat(CommonLanguage.GetText("IDS_CMS_SPOT"), " ", CommonLanguage.GetText("IDS_CMS_SEQUENCE"));
            this.m_btnAlarmTracking.ToolTipText = CommonLanguage.GetText("IDS_CMS_EVENT_LINK");
            this.m_btnEventClear.ToolTipText = CommonLanguage.GetText("IDS_CMS_EVENT_INITIALIZE");
            this.m_btnRefreshMap.ToolTipText = CommonLanguage.GetText("IDS_CMS_REFRESH");
            this.m_btnCapture.ToolTipText = CommonLanguage.GetText("IDS_CMS_SCREEN_CAPTURE");
            this.m_btnPrint.ToolTipText = CommonLanguage.GetText("IDS_CMS_SCREEN_PRINT");
            this.m_btnGoHome.ToolTipText = CommonLanguage.GetText("IDS_CMS_GO_HOME");
            this.m_ThumbnailListBt.ToolTipText = CommonLanguage.GetText("IDS_CMS_VIEW_THUMBNAIL");

            //오른쪽 아래 버튼
            this.m_btnScrollLock.ToolTipText = CommonLanguage.GetText("IDS_CMS_SCROLL_LOCK");
            this.m_btnDeleteEvent.ToolTipText = CommonLanguage.GetText("IDS_CMS_LIST_CLEARALL");

            //모니터 선택 버튼
            this.SelectMonitorForm.SingleMonitorBt.ToolTipText = CommonLanguage.GetText("IDS_CMS_MONITOR1");
            this.SelectMonitorForm.DualMonitorBt.ToolTipText = CommonLanguage.GetText("IDS_CMS_MONITOR2");
            this.SelectMonitorForm.ThridMonitorBt.ToolTipText = CommonLanguage.GetText("IDS_CMS_MONITOR3");
            this.SelectMonitorForm.QuadMonitorBt.ToolTipText = CommonLanguage.GetText("IDS_CMS_MONITOR4");

            //실시간 이벤트 목록

            LiveEventListView.Update_Language(new String[]{CommonLanguage.GetText("IDS_CMS_NO"),                
                                                           CommonLanguage.GetText("IDS_CMS_SYSTEM"),
                                                           CommonLanguage.GetText("IDS_CMS_STATUS"),
                                                           CommonLanguage.GetText("IDS_CMS_TYPE"),
                                                           CommonLanguage.GetText("IDS_CMS_PRIORITY"),
                                                           CommonLanguage.GetText("IDS_CMS_DEVICE"),
                                                           CommonLanguage.GetText("IDS_CMS_USER"),
                                                           CommonLanguage.GetText("IDS_CMS_EVENT_OCCURTIME"),
                                                           CommonLanguage.GetText("IDS_CMS_EVENT_DEVICEOCCURTIME"),                                                                                            
                                                           CommonLanguage.GetText("IDS_CMS_EVENT_CONFIRMTIME"),
                                                           CommonLanguage.GetText("IDS_CMS_STATUSACTION_MESSAGE"),
                                                           CommonLanguage.GetText("IDS_CMS_ALARMSTATUS_MESSAGE"),
                                                           CommonLanguage.GetText("IDS_CMS_DESCRIPTION")});
           
            //수정폼
            m_modifyForm.SetLanguage();

            // The count check guards the fixed indexes below. Item 0 (playback) and item 1 (live)
            // both get the instant-viewer label with a mode suffix.
            if (m_ContextMenu.Items.Count > 1)
            {
                m_ContextMenu.Items[0].Text = String.Format("{0}({1})", CommonLanguage.GetText("IDS_CMS_INSTANT_VIEWER"), CommonLanguage.GetText("IDS_CMS_PLAYBACK"));
                m_ContextMenu.Items[1].Text = String.Format("{0}({1})", CommonLanguage.GetText("IDS_CMS_INSTANT_VIEWER"), CommonLanguage.GetText("IDS_CMS_LIVE_MENU_TEXT"));
            }
        }

        /// <summary>
        /// Handles right-clicks only. The "Empty_Cells" tag marks a click on no event row; in that
        /// case the menu still opens, with its items enabled as they were left last time.
        /// </summary>
        public void ShowContextMenu(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (LiveEventListView.SelectedTag.Equals("Empty_Cells") == false)
                {
                    EventLogTagObj eventTag = (EventLogTagObj)LiveEventListView.SelectedTag;
                    EventInfo ei = m_DataCenter.EvtTable.Get(eventTag.m_nType);
                    // The view permission gates only item 0. For example, with no permission and
                    // m_bEventAction true, item 0 is disabled and item 1 is enabled.
                    Boolean bIsCap = m_DataCenter.CheckUserPermission(eventTag.Uuid, USER_CAP.PERMIT_CAP_VIEW);

                    // An unknown event type returns before the menu is shown at all.
                    if (ei == null)
                        return;

                    for (int i = 0; i < this.m_ContextMenu.Items.Count; i++)
                    {
                        if (i == 0 && !bIsCap)
                        {
                            this.m_ContextMenu.Items[i].Enabled = false;
                        }
                        else
                        {
                            this.m_ContextMenu.Items[i].Enabled = ei.m_bEventAction;
                        }
                    }
                }

                // Control.MousePosition is in screen coordinates, so it is converted to grid
                // client coordinates because Show is given the grid as its anchor.
                Point mousePoint = LiveEventListView.PointToClient(Control.MousePosition);
                m_ContextMenu.Show(LiveEventListView, mousePoint);
            }
        }

        /// <summary>
        /// Asks the host to open the playback player for the selected event, using the bounds of
        /// the monitor this form is on so the player opens there.
        /// </summary>
        public void ShowInstantPlayer(object sender, EventArgs e)
        {
            EventLogTagObj tag = LiveEventListView.SelectedTag as EventLogTagObj;

            if (tag == null)
                return;

            EventInfo eventInfo = m_DataCenter.EvtTable.Get(tag.m_nType);
            // Events whose type has no event action are ignored.
            if (eventInfo.m_bEventAction == false)
                return;

            Screen screen = Screen.FromControl(this);
            tag.MonitorRect = screen.Bounds;

            RequestObj req = new RequestObj();
            req.m_lstData.Add(tag);
            req.m_nCommand = REQ_TYPE.MES_EVTLOG_PLAYER;
            Request(ref req);
        }

        /// <summary>
        /// Asks the host for the live viewer of the selected event, on this form's monitor. Type
        /// 3004 is excluded here in addition to the event-action check, and m_nParam is set to 1.
        /// </summary>
        public void ShowInstantViewer(object sender, EventArgs e)
        {
            EventLogTagObj tag = LiveEventListView.SelectedTag as EventLogTagObj;

            if (tag == null)
                return;

            EventInfo eventInfo = m_DataCenter.EvtTable.Get(tag.m_nType);
            if (eventInfo.m_bEventAction == false || (int)tag.m_nType == 3004)
                return;

            Screen screen = Screen.FromControl(this);
            tag.MonitorRect = screen.Bounds;

            RequestObj req = new RequestObj();
            req.m_nCommand = REQ_TYPE.MES_EVENT_VIEWER;
            req.m_lstData.Add(tag);
            req.m_nParam = 1;
            Request(ref req);
        }

        /// <summary>
        /// Finds the first spot node under favorites root 0 whose text equals the favorite's
        /// NameExt and stores it in m_SelectedNode, the same field the spot menu's Opening handler
        /// reads. With duplicate names the first match wins, and with no match nothing happens.
        /// </summary>
        private void Instance_eGMapPointControlCommand(object sender, EventArguments.GMapFavoritePointManagementEventArgs e)
        {
            String strName = e.GMapFavorite.NameExt;
            Boolean isSelected = false;
            for (int i = 0; i < this.CustomFavoriteTreeView.treeView.Nodes[0].Nodes.Count; i++)
            {
                if (this.CustomFavoriteTreeView.treeView.Nodes[0].Nodes[i].Text == strName)
                {
                    this.CustomFavoriteTreeView.treeView.m_SelectedNode = this.CustomFavoriteTreeView.treeView.Nodes[0].Nodes[i];
                    isSelected = true;
                    break;
                }
            }

            if (!isSelected)
                return;

            // Dispatches to the spot menu handlers with null arguments, just as a menu click
            // would. MODIFY_ROUTE maps to the location-modify handler, and NAME_CHANGE renames
            // with the SPOT type.
            if (e.nType == GMapFavoritePointManagementEventArgs.PointControlType.DELETE)
            {
                FavoriteDelete(null, null);
            }
            else if (e.nType == GMapFavoritePointManagementEventArgs.PointControlType.FINISH_MODIFY)
            {
                FavoritePointModifyFinished(null, null);
            }
            else if (e.nType == GMapFavoritePointManagementEventArgs.PointControlType.MODIFY_CANCEL)
            {
                FavoritePointModifyCanceled(null, null);
            }
            else if (e.nType == GMapFavoritePointManagementEventArgs.PointControlType.MODIFY_ROUTE)
            {
                FavoritePointModify(null, null);
            }
            else if (e.nType == GMapFavoritePointManagementEventArgs.PointControlType.NAME_CHANGE)
            {
                ChangeFavoriteNames(GOBJECT_TYPE.SPOT);
            }
        }

        /// <summary>
        /// Only writes a trace line to the console.
        /// </summary>
        private void googleMapViewerWPF1_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            System.Console.WriteLine("googleMapViewerWPF1_MouseDown");
        }

        /// <summary>
        /// Only floor nodes are handled, and only when m_bEntrance is set. Floors act as a single
        /// choice: UnCheckTree is called with the node either way, and a floor that is already
        /// checked stays checked and recenters the map.
        /// </summary>
        private void CustomGISObjectTreeView_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Node.Name != "_FLOOR_")
            {
                return;
            }
            if (!m_bEntrance)
            {
                return;
            }

            Boolean isChecked = e.Node.Checked;

            // Clicking an already checked floor cancels the uncheck, re-asserts the check with the
            // guard down, and moves the map to that floor's UID.
            if (isChecked)
            {
                e.Cancel = true;

                UnCheckTree(e.Node, false);

                m_bEntrance = false;

                e.Node.Checked = isChecked;

                String strUID = ((NodeInfo)e.Node.Tag).UID;
                googleMapViewerWPF1.MoveTo(strUID);

                m_bEntrance = true;
            }
            else
            {
                // An unchecked floor gets the same UnCheckTree call with the guard down, and its
                // own check then goes ahead normally.
                m_bEntrance = false;
                UnCheckTree(e.Node, false);
                m_bEntrance = true;
            }
        }

        /// <summary>
        /// Decides which location-edit items to show. If another object type is being modified,
        /// ModifiedSomethigDialogForm is called first; the type is tested again afterwards, so the
        /// second test sees any change that call makes to m_CurrentModifiedType.
        /// </summary>
        private void m_CnTxtMonitoring_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (GMapMessenger.Instance.m_CurrentModifiedType != GMapMessenger.MODIFY_TYPE.SPOT)
            {
                ModifiedSomethigDialogForm();
            }
            if (GMapMessenger.Instance.m_CurrentModifiedType == GMapMessenger.MODIFY_TYPE.SPOT)
            {
                // Reads the selected favorite node, so m_SelectedNode must be set before the menu
                // opens. Its stored XML is parsed to get the spot's ID.
                String strUID = ((NodeInfo)this.CustomFavoriteTreeView.treeView.m_SelectedNode.Tag).UID;

                GMapFavoritePoint gfp = GMapFavoritePoint.ParseXml(GetInnerXML(strUID));

                // Only the spot currently being edited shows finish and cancel in place of modify
                // location.
                if (gfp.ID == m_strModifyPointID)
                {
                    m_CnTxtSpot.Items[2].Visible = false;
                    m_CnTxtSpot.Items[3].Visible = true;
                    m_CnTxtSpot.Items[4].Visible = true;
                }
                else
                {
                    m_CnTxtSpot.Items[2].Visible = true;
                    m_CnTxtSpot.Items[3].Visible = false;
                    m_CnTxtSpot.Items[4].Visible = false;
                }
            }
            else
            {
                m_CnTxtSpot.Items[2].Visible = true;
                m_CnTxtSpot.Items[3].Visible = false;
                m_CnTxtSpot.Items[4].Visible = false;
            }
        }

        /// <summary>
        /// Completing a route on the map is treated the same as choosing finish-modify in the route
        /// menu.
        /// </summary>
        private void Instance_eGMapRouteCompleted(object sender, EventArguments.GMapModifyRouteCompletedEventArgs e)
        {
            RouteModifyFinished(null, null);
        }

        /// <summary>
        /// Works like the point handler, but searches favorites root 2 for routes and dispatches to
        /// the route menu handlers.
        /// </summary>
        private void Instance_eGMapRouteControlCommand(object sender, GMapRouteControlManagementEventArgs e)
        {
            String strName = e.GMapFavorite.NameExt;
            Boolean isSelected = false;
            for (int i = 0; i < this.CustomFavoriteTreeView.treeView.Nodes[2].Nodes.Count; i++)
            {
                if (this.CustomFavoriteTreeView.treeView.Nodes[2].Nodes[i].Text == strName)
                {
                    this.CustomFavoriteTreeView.treeView.m_SelectedNode = this.CustomFavoriteTreeView.treeView.Nodes[2].Nodes[i];
                    isSelected = true;
                    break;
                }
            }

            if (!isSelected)
                return;


            if (e.nType == GMapRouteControlManagementEventArgs.RouteControlType.MODIFY_CANCEL)
            {
                RouteModifyCancel(null, null);
            }
            else if (e.nType == GMapRouteControlManagementEventArgs.RouteControlType.NAME_CHANGE)
            {
                ChangeFavoriteNames(GOBJECT_TYPE.ROUTE);
            }
            else if (e.nType == GMapRouteControlManagementEventArgs.RouteControlType.FINISH_MODIFY)
            {
                RouteModifyFinished(null, null);
            }
            else if (e.nType == GMapRouteControlManagementEventArgs.RouteControlType.MODIFY_ROUTE)
            {
                RouteModify(null, null);
            }
        }
        /// <summary>
        /// Deletes by ID, type and name directly, so it does not depend on which tree node is
        /// selected.
        /// </summary>
        private void Instance_eCommandRemoveGMapRoute(object sender, GMapObjectControlEventArgs e)
        {
            FavoriteDelete(e.GMapObjectControl.GMapObject.ID, GOBJECT_TYPE.ROUTE, e.GMapObjectControl.GMapObject.Name);
        }
        private void Instance_eCommandModifyCanceledGMapRegion(object sender, GMapObjectControlEventArgs e)
        {
            AreaModifyCanceled(null, null);
        }

        private void Instance_eCommandModifyFinishedGMapRegion(object sender, GMapObjectControlEventArgs e)
        {
            AreaModifyFinished(null, null);
        }

        /// <summary>
        /// The area save form opens only when the WPF viewer reports that the area has actually
        /// changed.
        /// </summary>
        private void Instance_eCommandModifyConfirmGMapRegion(object sender, GMapObjectControlEventArgs e)
        {
            if (googleMapViewerWPF1.IsModifiedArea)
            {
                CallAreaSaveForm();
            }
        }

        /// <summary>
        /// Starts editing the area identified by the control's ID.
        /// </summary>
        private void Instance_eCommandModifyGMapRegion(object sender, GMapObjectControlEventArgs e)
        {
            AreaModify(e.GMapObjectControl.ID);
        }

        /// <summary>
        /// The handlers from here on forward messenger notifications to the matching toolbar
        /// handler with null sender and arguments, so a map-side toggle and a button click run the
        /// same code.
        /// </summary>
        private void Instance_eToggledGMapSelectMode(object sender, EventArgs e)
        {
            BtnSelectMode_Click(null, null);
        }


        private void Instance_eNotifyGMapToggledGMapAddSpotMode(object sender, EventArgs e)
        {
            m_btnSpotMode_Click(null, null);
        }

        private void Instance_eToggledMeasureDistance(object sender, EventArgs e)
        {
            BtnMeasureDistance_Click(null, null);
        }

        private void Instance_eToggledAlarmTracking(object sender, EventArgs e)
        {
            m_btnAlarmTracking_Click(null, null);
        }

        private void Instance_eEventClear(object sender, EventArgs e)
        {
            BtnEventClear_Click(null, null);
        }

        private void Instance_eRefreshMap(object sender, EventArgs e)
        {
            BtnRefreshMap_Click(null, null);
        }

        /// <summary>
        /// Keeps only the latest screenshot of the map panel; each call replaces the stored bitmap
        /// reference.
        /// </summary>
        private void Instance_eScreenShot(object sender, EventArgs e)
        {
            m_CaptureBitmap = GetScreenShot(m_panelGoogleViewer);
        }

        private void Instance_eCapture(object sender, EventArgs e)
        {
            // The messenger is a shared instance, so this event can still arrive after this form
            // is disposed; the check skips the capture in that case.
            if (IsDisposed)
                return;

            BtnCapture_Click(null, null);
        }

        private void Instance_eToggledPrint(object sender, EventArgs e)
        {
            // Same disposed-form check as the capture handler, here before printing.
            if (IsDisposed)
                return;

            BtnPrint_Click(null, null);
        }

        private void Instance_eGoHome(object sender, EventArgs e)
        {
            m_btnGoHome_Click(null, null);
        }
    }

}
