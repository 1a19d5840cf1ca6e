/*
 * Hosts a map inside a WPF user control and keeps the map objects drawn on it in step with the
 * rest of the program. CreateControl must run once after construction: it builds the map, starts
 * the load and save handlers, creates the helper handlers, and attaches messenger, mouse and
 * button events. It builds the context menu only for one viewer type. Most menu clicks just
 * forward a notification through GMapMessenger. Unit-list updates set each device icon's status
 * from the data center's channels and site assignments, and remove icons whose channel is gone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Threading;

using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using System.Diagnostics;
using System.Drawing;
using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.Controls;
using DllGoogleMapViewerMan.EventArguments;
using DllGoogleMapViewerMan.Handler;
using CommonMenuControlLib;

namespace DllGoogleMapViewerMan.Controls
{
    public partial class GMapContainerControl : UserControl
    {
        /// <summary>
        /// Shared data center instance. It supplies the system language, site tables and channel
        /// lookups used below.
        /// </summary>
        CommonLib.Channels.DataCenter m_DataCenter = CommonLib.Channels.DataCenter.GetInstance();

        double objectCreateMinPixel = 3;
        
        /// <summary>
        /// The load and save handlers do nothing until CreateControl calls Start with this control.
        /// </summary>
        GMapLoadHandler loadHandler = new GMapLoadHandler();
        GMapSaveHandler saveHandler = new GMapSaveHandler();

        /// <summary>
        /// Polygon (line) controls on the map. The cancel-modify handler searches this list by ID
        /// to reset the matching entry.
        /// </summary>
        public List<PolygonControl> m_lstPolygonControl = new List<PolygonControl>();
        List<RegionControl> m_lstCurrentRegion = new List<RegionControl>();

        string currentNormalLayerID = string.Empty;
        string currentBuildingLayerID = string.Empty;
        string currentFloorLayerID = string.Empty;

        GMapMouseOperation lastGMapMouseSelectionMode = GMapMouseOperation.MapPanning;

        GMapMouseOperation gmapMouseOperation = GMapMouseOperation.MapPanning;

        /// <summary>
        /// The context menu and its items exist from construction, but CreateControl adds the items
        /// to the menu only for the NEVER_MIND viewer type. Their headers are filled each time the
        /// menu opens.
        /// </summary>
        public System.Windows.Controls.ContextMenu xContextMenu = new System.Windows.Controls.ContextMenu();
        public MenuItem xMenuItemRemovePoint = new MenuItem();
        public Separator xSeparatorPoint = new Separator();
        public MenuItem xMenuItemSaveRoute = new MenuItem();
        public MenuItem xMenuItemRemoveSelectedRoutePoints = new MenuItem();
        public Separator xSeparatorRoute = new Separator();
        public MenuItem xMenuItemShowCamera = new MenuItem();
        public MenuItem xMenuItemCancelSelection = new MenuItem();
        public MenuItem xMenuItemRouteModifiedFinished = new MenuItem();
        public MenuItem xMenuItemRouteModifiedCanceled = new MenuItem();
        public MenuItem xMenuItemLineSave = new MenuItem();
        public MenuItem xMenuItemLineModify = new MenuItem();
        public MenuItem xMenuItemLineModifiedFinished = new MenuItem();
        public MenuItem xMenuItemLineModifiedCanceled = new MenuItem();
        public MenuItem xMenuItemLineSelectedPointDelete = new MenuItem();
        public MenuItem xMenuItemLineDelete = new MenuItem();
        public MenuItem xMenuItemSelectMode = new MenuItem();
        public MenuItem xMenuItemMeasureDistance = new MenuItem();
        public MenuItem xMenuItemAlarmTracking = new MenuItem();
        public MenuItem xMenuItemEventClear = new MenuItem();
        public MenuItem xMenuItemRefreshMap = new MenuItem();
        public MenuItem xMenuItemCapture = new MenuItem();
        public MenuItem xMenuItemPrint = new MenuItem();
        public MenuItem xMenuItemGoHome = new MenuItem();
        public MenuItem xMenuItemInstantPlayer = new MenuItem();

        List<PointLatLng> m_polygonCtrlRevertCenterPointlist = new List<PointLatLng>();
        List<PointLatLng> m_polygonCtrlRevertBoundPointlist = new List<PointLatLng>();

        string BRModeKey = "BR";
        string BRModeUserInputKey = string.Empty;

        PointLatLng lastMouseRightButtonDownPointLatLng = new PointLatLng();

        List<FavoritePointControl> m_lstFavoritePoint = new List<FavoritePointControl>();

        System.Windows.Point mouseDownPoint = new System.Windows.Point(0, 0);

        int m_nModifiedPointIndex = -1;
        int m_nModifiedRegionIndex = -1;

        List<RouteControl> m_lstRouteCtrl = new List<RouteControl>();

        PointLatLng rememberedHomePointLatLng = new PointLatLng();

        /// <summary>
        /// Only loads the XAML and takes the language singleton. The map, handlers and event wiring
        /// exist only after CreateControl succeeds.
        /// </summary>
        public GMapContainerControl()
        {
            InitializeComponent();

            CommonLanguage = CommonLib.Language.GetInstance();
        }

        /// <summary>
        /// Converts the system language number to a map language type and stores it globally in
        /// GMapConstSet. It pushes that type to the map control only if the control exists, then
        /// relabels the provider and search buttons, with each tooltip equal to its content.
        /// </summary>
        public void SetLanguage()
        {
            SystemInfo sysInfo = m_DataCenter.SysInfo;
            GMapLanguageType languageType = GMapConstSet.ConvLanguage(sysInfo.m_nLanguage);
            GMapConstSet.LanguageType = languageType;
            if (xGMapControl != null)
            {
                xGMapControl.SetLanguage(languageType);
            }

            xButtonMapProviderChangeSatellite.Content = CommonLanguage.GetText("IDS_CMS_CHANGE_SATELLITE");
            xButtonMapProviderChangeSatellite.ToolTip = CommonLanguage.GetText("IDS_CMS_CHANGE_SATELLITE");
            xButtonMapProviderChangeRoadMap.Content = CommonLanguage.GetText("IDS_CMS_CHANGE_ROADMAP");
            xButtonMapProviderChangeRoadMap.ToolTip = CommonLanguage.GetText("IDS_CMS_CHANGE_ROADMAP");
            xButtonSearch.Content = CommonLanguage.GetText("IDS_CMS_SEARCH");
            xButtonSearch.ToolTip = CommonLanguage.GetText("IDS_CMS_SEARCH");
        }

        /// <summary>
        /// Returns false without wiring anything if InitGMapControl returns false or throws; a
        /// thrown exception is also shown in a message box. Every += below adds a handler, so a
        /// second call would attach each handler again and run it twice per event.
        /// </summary>
        public bool CreateControl()
        {
            bool bInit = false;

            try
            {
                bInit = InitGMapControl();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }

            if (!bInit)
            {
                return false;
            }

            // The handlers start only after the map has initialized, because they receive this
            // control and the map must already exist.
            loadHandler.Start(this);
            saveHandler.Start(this);

            contextMenuHandler = new GMapContextMenuHandler(this);
            contextMenuHandler.CheckContextMenu();

            moveResizeHandler = new GMapMoveResizeHandler(this);

            // Creates the object factory and gives it MyRequest as the delegate it calls for
            // requests.
            GMapFactory = new DllGoogleMapViewerMan.Common.GMapFactory(this);
            GMapFactory.SetRequestForXScreen(new DllGoogleMapViewerMan.Common.GMapFactory.Dele_Request(MyRequest));

            xCanvasControlsRoot.SizeChanged += xCanvasControlsRoot_SizeChanged;
            xCanvasSpecial.SizeChanged += xCanvasSpecial_SizeChanged;

            // Subscriptions to the shared messenger singleton. This control then reacts to
            // selection, visibility, floor, region and home commands raised anywhere in the
            // program.
            GMapMessenger.Instance.eGMapObjectSelectionChanged += Instance_eGMapObjectSelectionChanged;
            GMapMessenger.Instance.eClearGMapObjectSelection += Instance_eClearGMapObjectSelection;
            GMapMessenger.Instance.eCommandChangeGMapObjectVisible += Instance_eCommandChangeGMapObjectVisible;
            GMapMessenger.Instance.eGMapBuildingControlRemoved += Instance_eGMapBuildingControlRemoved;
            GMapMessenger.Instance.eCommandChangeFloorLayer += Instance_eCommandChangeFloorLayer;
            GMapMessenger.Instance.eGMapFavoriteRegionChanged += Instance_eGMapFavoriteRegionChanged;
            GMapMessenger.Instance.eCommandRemoveGMapRegion += Instance_eCommandRemoveGMapRegion;
            GMapMessenger.Instance.eCommandSaveGMapRegion += Instance_eCommandSaveGMapRegion;
            GMapMessenger.Instance.eCommandGMapRegionShowCamera += Instance_eCommandGMapRegionShowCamera;
            GMapMessenger.Instance.eCommandGMapGoHome += Instance_eCommandGMapGoHome;
            GMapMessenger.Instance.eCommandRemoveHomePosition += Instance_eCommandRemoveHomePosition;
            GMapMessenger.Instance.eCommandGMapControlClicked += Instance_eCommandGMapControlClicked;

            xGridMain.MouseLeftButtonDown += xGridMain_MouseLeftButtonDown;
            xGridMain.MouseMove += xGridMain_MouseMove;
            xGridMain.MouseLeftButtonUp += xGridMain_MouseLeftButtonUp;

            // The preview handlers on the control itself run during tunneling, before any child
            // element sees the mouse button press.
            this.MouseRightButtonUp += GMapContainerControl_MouseRightButtonUp;
            this.PreviewMouseLeftButtonDown += GMapContainerControl_PreviewMouseLeftButtonDown;
            this.PreviewMouseRightButtonDown += GMapContainerControl_PreviewMouseRightButtonDown;

            GMapEnvironment.eGMapEnvironmentChanged += GMapEnvironment_eGMapEnvironmentChanged;

            // Only the NEVER_MIND viewer type gets a working menu. For other types the menu is
            // collapsed and never assigned to this.ContextMenu, so right-clicking shows nothing.
            if (GMapMessenger.m_vieweType == GMapViewerType.NEVER_MIND)
            {
                xContextMenu.Items.Add(xMenuItemRemovePoint);
                xContextMenu.Items.Add(xSeparatorPoint);
                xContextMenu.Items.Add(xMenuItemSaveRoute);
                xContextMenu.Items.Add(xMenuItemRemoveSelectedRoutePoints);
                xContextMenu.Items.Add(xSeparatorRoute);
                xContextMenu.Items.Add(xMenuItemShowCamera);
                xContextMenu.Items.Add(xMenuItemCancelSelection);
                xContextMenu.Items.Add(xMenuItemRouteModifiedFinished);
                xContextMenu.Items.Add(xMenuItemRouteModifiedCanceled);
                xContextMenu.Items.Add(xMenuItemLineSave);
                xContextMenu.Items.Add(xMenuItemLineModify);
                xContextMenu.Items.Add(xMenuItemLineModifiedFinished);
                xContextMenu.Items.Add(xMenuItemLineModifiedCanceled);
                xContextMenu.Items.Add(xMenuItemLineSelectedPointDelete);
                xContextMenu.Items.Add(xMenuItemLineDelete);
                xContextMenu.Items.Add(xMenuItemSelectMode);
                xContextMenu.Items.Add(xMenuItemMeasureDistance);
                xContextMenu.Items.Add(xMenuItemAlarmTracking);
                xContextMenu.Items.Add(xMenuItemEventClear);
                xContextMenu.Items.Add(xMenuItemRefreshMap);
                xContextMenu.Items.Add(xMenuItemCapture);
                xContextMenu.Items.Add(xMenuItemPrint);
                xContextMenu.Items.Add(xMenuItemGoHome);
                xContextMenu.Items.Add(xMenuItemInstantPlayer);

                // Headers are set on each opening rather than once, so a language change takes
                // effect the next time the menu opens.
                xContextMenu.Opened += ContextMenu_Opened;
                this.ContextMenu = xContextMenu;

                xMenuItemRemovePoint.Click += xMenuItemRemovePoint_Click;
                xMenuItemSaveRoute.Click += xMenuItemSaveRoute_Click;
                xMenuItemRemoveSelectedRoutePoints.Click += xMenuItemRemoveSelectedRoutePoints_Click;
                xMenuItemShowCamera.Click += xMenuItemShowCamera_Click;
                xMenuItemCancelSelection.Click += xMenuItemCancelSelection_Click;
                xMenuItemRouteModifiedCanceled.Click += xMenuItemRouteModifiedCanceled_Click;
                xMenuItemRouteModifiedFinished.Click += xMenuItemRouteModifiedFinished_Click;
                xMenuItemLineSave.Click += xMenuItemLineSave_Click;
                xMenuItemLineModify.Click += xMenuItemLineModify_Click;
                xMenuItemLineModifiedFinished.Click += xMenuItemLineModifiedFinished_Click;
                xMenuItemLineModifiedCanceled.Click += xMenuItemLineModifiedCanceled_Click;
                xMenuItemLineSelectedPointDelete.Click += xMenuItemLineSelectedPointDelete_Click;
                xMenuItemLineDelete.Click += xMenuItemLineDelete_Click;
                xMenuItemInstantPlayer.Click += xMenuItemInstantPlayer_Click;
                xMenuItemSelectMode.Click += xMenuItemSelectMode_Click;
                xMenuItemMeasureDistance.Click += xMenuItemMeasureDistance_Click;
                xMenuItemAlarmTracking.Click += xMenuItemAlarmTracking_Click;
                xMenuItemEventClear.Click += xMenuItemEventClear_Click;
                xMenuItemRefreshMap.Click += xMenuItemRefreshMap_Click;
                xMenuItemCapture.Click += xMenuItemCapture_Click;
                xMenuItemPrint.Click += xMenuItemPrint_Click;
                xMenuItemGoHome.Click += xMenuItemGoHome_Click;
            }
            else
            {
                xContextMenu.Visibility = Visibility.Collapsed;
            }

            xGridSetHome.MouseLeftButtonDown += xGridSetHome_MouseLeftButtonDown;
            xGridGoHome.MouseLeftButtonDown += xGridGoHome_MouseLeftButtonDown;
            xButtonCloseBuilding.Click += xButtonCloseBuilding_Click;
            xButtonMapProviderChangeRoadMap.Click += xButtonMapProviderChangeRoadMap_Click;
            xButtonMapProviderChangeSatellite.Click += xButtonMapProviderChangeSatellite_Click;
            xButtonSearch.Click += xButtonSearch_Click;

            return true;
        }

        /// <summary>
        /// Fills every menu item header from language resource keys. It runs on each Opened event.
        /// Delete-selected-point text is shared by the route and line items.
        /// </summary>
        void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            xMenuItemRemovePoint.Header = CommonLanguage.GetText("IDS_CMS_DELETE_SELECTED_SPOT");
            xMenuItemSaveRoute.Header = CommonLanguage.GetText("IDS_CMS_SAVE_ROUTE");
            xMenuItemRemoveSelectedRoutePoints.Header = CommonLanguage.GetText("IDS_CMS_DELETE_SELECTED_POINT");
            xMenuItemShowCamera.Header = CommonLanguage.GetText("IDS_CMS_SHOW_VIDEO_SELECTED_CAMERA");
            xMenuItemCancelSelection.Header = CommonLanguage.GetText("IDS_CMS_CANCEL_SELECTION");

            xMenuItemRouteModifiedFinished.Header = CommonLanguage.GetText("IDS_CMS_COMPLETE_MODIFY_ROUTE");
            xMenuItemRouteModifiedCanceled.Header = CommonLanguage.GetText("IDS_CMS_CANCEL_MODIFY_ROUTE");

            xMenuItemLineSave.Header = CommonLanguage.GetText("IDS_CMS_COMPLETE_ADD_LINE");
            xMenuItemLineModify.Header = CommonLanguage.GetText("IDS_CMS_MODIFY_LINE");
            xMenuItemLineModifiedFinished.Header = CommonLanguage.GetText("IDS_CMS_COMPLETE_MODIFY_LINE");
            xMenuItemLineModifiedCanceled.Header = CommonLanguage.GetText("IDS_CMS_CANCEL_MODIFY_LINE");
            xMenuItemLineSelectedPointDelete.Header = CommonLanguage.GetText("IDS_CMS_DELETE_SELECTED_POINT");
            xMenuItemLineDelete.Header = CommonLanguage.GetText("IDS_CMS_DELETED");

            xMenuItemSelectMode.Header = CommonLanguage.GetText("IDS_CMS_MULTI_SELECTION");
            xMenuItemMeasureDistance.Header = CommonLanguage.GetText("IDS_CMS_GIS_CHECKDISTANCE");
            xMenuItemAlarmTracking.Header = CommonLanguage.GetText("IDS_CMS_EVENT_LINK");
            xMenuItemEventClear.Header = CommonLanguage.GetText("IDS_CMS_EVENT_INITIALIZE");
            xMenuItemRefreshMap.Header = CommonLanguage.GetText("IDS_CMS_REFRESH");
            xMenuItemCapture.Header = CommonLanguage.GetText("IDS_CMS_SCREEN_CAPTURE");
            xMenuItemPrint.Header = CommonLanguage.GetText("IDS_CMS_SCREEN_PRINT");
            xMenuItemGoHome.Header = CommonLanguage.GetText("IDS_CMS_GO_HOME");

            xMenuItemInstantPlayer.Header = CommonLanguage.GetText("IDS_CMS_INSTANT_VIEWER_PLAYBACK");
        }

        /// <summary>
        /// These menu handlers only raise a messenger notification; the listeners change the mode.
        /// The items' check marks are flipped separately through SetMenuItemIsChecked.
        /// </summary>
        void xMenuItemSelectMode_Click(object sender, RoutedEventArgs e)
        {
            GMapMessenger.Instance.NotifyGMapToggledSelectMode();
        }

        void xMenuItemAddSpotMode_Click(object sender, RoutedEventArgs e)
        {
            GMapMessenger.Instance.NotifyGMapToggledAddSpotMode();
        }

        void xMenuItemMeasureDistance_Click(object sender, RoutedEventArgs e)
        {
            GMapMessenger.Instance.NotifyGMapToggledMesureDistance();
        }

        void xMenuItemAlarmTracking_Click(object sender, RoutedEventArgs e)
        {
            GMapMessenger.Instance.NotifyGMapToggledAlarmTracking();
        }

        void xMenuItemEventClear_Click(object sender, RoutedEventArgs e)
        {
            GMapMessenger.Instance.NotifyGMapEventClear();
        }

        void xMenuItemRefreshMap_Click(object sender, RoutedEventArgs e)
        {
            GMapMessenger.Instance.NotifyGMapRefreshMap();
        }

        void xMenuItemCapture_Click(object sender, RoutedEventArgs e)
        {
            GMapMessenger.Instance.NotifyGMapCapture();
        }

        void xMenuItemPrint_Click(object sender, RoutedEventArgs e)
        {
            GMapMessenger.Instance.NotifyGMapPrint();
        }

        void xMenuItemGoHome_Click(object sender, RoutedEventArgs e)
        {
            GMapMessenger.Instance.NotifyGMapGoHome();
        }

        /// <summary>
        /// Flips one check mark: 1 is select mode, 2 is measure distance, 3 is alarm tracking. Any
        /// other value does nothing. Each call inverts the current state, so two calls with 2 leave
        /// measure distance as it was.
        /// </summary>
        public void SetMenuItemIsChecked(int btnType)
        {
            switch (btnType)
            {
                case 1: xMenuItemSelectMode.IsChecked = (!xMenuItemSelectMode.IsChecked); break;
                case 2: xMenuItemMeasureDistance.IsChecked = (!xMenuItemMeasureDistance.IsChecked); break;
                case 3: xMenuItemAlarmTracking.IsChecked = (!xMenuItemAlarmTracking.IsChecked); break;
            }
        }

        #region Event from others

        /// <summary>
        /// Handles an event object whose first data item is a Log; it does nothing when the list is
        /// empty or the item is not a Log. It acts only on Sensor controls whose ID string equals
        /// the event Uuid's ToString form. That form is the lowercase hyphenated Guid text, so an
        /// uppercase ID never matches.
        /// </summary>
        void OnEventIntercom_Internal(EventObj EvtObj)
        {
            List<GMapObjectControl> lst = TotalGMapObjectControlList;

            if (EvtObj.m_lstData.Count > 0)
            {
                CommonLib.Control.Log log = EvtObj.m_lstData[0] as CommonLib.Control.Log;

                if (log != null)
                {
                    for (int i = 0; i < lst.Count; i++)
                    {
                        GMapObjectControl ctrl = lst[i];

                        if (ctrl != null && ctrl.GMapObjectType == GMapObjectType.Sensor && ctrl.ID == EvtObj.m_Uuid.ToString())
                        {
                            // Only this log type makes the icon blink. The intercom status update
                            // below runs for any type.
                            if ((int)log.m_nType == 8205)
                            {
                                lst[i].BlinkIcon(log);
                            }

                            if (log.m_evtExtraInfo != null)
                            {
                                MQ_Event mqEvent = log.m_evtExtraInfo as MQ_Event;

                                if (mqEvent != null && mqEvent.Parameter != null && mqEvent.Parameter.ContainsKey("ts_status_io_name"))
                                {
                                    // Maps the reported status text to the icon's intercom state,
                                    // with IDLE shown as NORMAL. Any other text, or a missing key,
                                    // leaves the current state unchanged.
                                    switch (mqEvent.Parameter["ts_status_io_name"])
                                    {
                                        case "OFF":
                                            ctrl.IntercomStatus = GMapObjectControl.INTERCOM_STATUS.OFF;
                                            break;
                                        case "CONNECT":
                                            ctrl.IntercomStatus = GMapObjectControl.INTERCOM_STATUS.CONNECT;
                                            break;
                                        case "IDLE":
                                            ctrl.IntercomStatus = GMapObjectControl.INTERCOM_STATUS.NORMAL;
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// May be called from any thread. Off the UI thread, Dispatcher.Invoke runs the update
        /// synchronously on the UI thread, so the caller waits until the icons are updated.
        /// </summary>
        public void OnUpdateUnitList(IEnumerable<BaseObj> units)
        {
            if (this.Dispatcher.CheckAccess())
            {
                OnUpdateUnitList_Internal(units);
                return;
            }

            this.Dispatcher.Invoke(new Action(() => OnUpdateUnitList_Internal(units)));
        }

        /// <summary>
        /// Makes two passes. The first collects the channel IDs assigned to any site in units. The
        /// second sets each device icon's status from the data center channel and that set. Icons
        /// whose channel no longer exists are removed in one batch at the end.
        /// </summary>
        void OnUpdateUnitList_Internal(IEnumerable<BaseObj> units)
        {
            List<Guid> lstAssignedChannel = new List<Guid>();
            List<Site> lstSite = new List<Site>();

            foreach (BaseObj unit in units)
            {
                // Exact type comparison: an object of a class derived from Site is not collected.
                if (unit.GetType() == typeof(Site))
                {
                    lstSite.Add(unit as Site);
                }
            }

            for (int i = 0; i < lstSite.Count; i++)
            {
                Site site = lstSite[i];

                if (site == null)
                {
                    DebugView.Trace(1, "[mapTrace7] site = null");
                    continue;
                }

                // Each site's table lists the channels assigned to it. A channel under several
                // sites is added once because of the Contains check.
                SiteTable siteTable = m_DataCenter.GetSiteTable(site.Uuid);
                DebugView.Trace(2, "[mapTrace7] site = {0}, assignCount = {1}", site.Name, siteTable.List.Count);

                bool bHasChild = false;

                for (int j = 0; j < siteTable.List.Count; j++)
                {
                    bHasChild = true;

                    SiteTable.ChannelNode node = siteTable.List[j];
                    DebugView.Trace(1, "[mapTrace7] site = {0}, child id = {1}, child type = {2}", site.Name, node.m_Uuid, node.m_nChannelType);

                    if (!lstAssignedChannel.Contains(node.m_Uuid))
                    {
                        lstAssignedChannel.Add(node.m_Uuid);
                    }
                }

                if (!bHasChild)
                {
                    DebugView.Trace(1, "[mapTrace7] site = {0}, no child !!", site.Name);
                }
            }

            List<string> lstRemovedID = new List<string>();
            List<GMapObjectControl> lst = TotalGMapObjectControlList;

            for (int i = 0; i < lst.Count; i++)
            {
                GMapObjectControl ctrl = lst[i];

                if (ctrl == null)
                {
                    continue;
                }

                // Only camera, alarm and sensor icons carry channel status. Other object types,
                // and icons whose ID does not parse as a Guid, are left untouched.
                if (ctrl.GMapObjectType == GMapObjectType.Camera || ctrl.GMapObjectType == GMapObjectType.Alarm || ctrl.GMapObjectType == GMapObjectType.Sensor)
                {
                    Guid channelID = Guid.Empty;

                    if (Guid.TryParse(ctrl.ID, out channelID))
                    {
                        BaseUnit unit = m_DataCenter.GetChannel(channelID);

                        // The channel is missing from the data center, so the icon is marked
                        // Removed and queued for removal after the loop.
                        if (unit == null)
                        {
                            ctrl.DeviceStatus = GMapDeviceStatus.Removed;
                            lstRemovedID.Add(ctrl.ID);
                        }
                        else
                        {
                            if (lstAssignedChannel.Contains(channelID))
                            {
                                // Only the lowest bit of Status decides connection. Status 5 gives
                                // 5 & 1 = 1, so the icon is Connected; Status 4 gives 0, so it is
                                // Disconnected.
                                if (((long)unit.Status & 1) == 1)
                                {
                                    DebugView.Trace(1, "[mapTrace7] OnUpdateUnitList() unit == CONNECT !!");
                                    ctrl.DeviceStatus = GMapDeviceStatus.Connected;
                                }
                                else
                                {
                                    DebugView.Trace(4, "[mapTrace7] OnUpdateUnitList() unit == DISCONNECT !!");
                                    ctrl.DeviceStatus = GMapDeviceStatus.Disconnected;
                                }
                            }
                            else
                            {
                                // The channel exists but no site in units lists it. Only the name
                                // text below is still refreshed.
                                ctrl.DeviceStatus = GMapDeviceStatus.NotAssigned;
                            }

                            ctrl.NameExt = GMapCommonUtil.GetUnitTitle(unit);
                        }
                    }
                }
            }

            // Removal waits until after the loop and is done in one call for all collected IDs.
            if (lstRemovedID.Count > 0)
            {
                RemoveObjects(lstRemovedID, true);
            }
        }

        #endregion

        #region internal event plane

        /// <summary>
        /// A click on the map itself clears both the object selection and the favorite-point
        /// selection.
        /// </summary>
        void Instance_eCommandGMapControlClicked(object sender, EventArgs e)
        {
            UnselectAll();
            UnselectFavorite();
        }

        /// <summary>
        /// Removes every selected object by ID, then returns the mouse to panning so no line-edit
        /// mode stays active.
        /// </summary>
        void xMenuItemLineDelete_Click(object sender, RoutedEventArgs e)
        {
            List<GMapObjectControl> lst = GetSelectedGMapObjectControlList();

            for (int i = 0; i < lst.Count; i++)
            {
                RemoveObject(lst[i].ID);
            }

            GMapMouseOperation = GMapMouseOperation.MapPanning;
        }

        /// <summary>
        /// Acts only when exactly one object is selected. It then runs that object's own
        /// instant-player handler.
        /// </summary>
        void xMenuItemInstantPlayer_Click(object sender, RoutedEventArgs e)
        {
            List<GMapObjectControl> lst = GetSelectedGMapObjectControlList();

            if (lst.Count == 1)
            {
                ((CameraIconControl)lst[0]).xMenuItemInstantPlayer_Click();
            }
        }

        /// <summary>
        /// Does nothing when no polygon is current. Otherwise the polygon removes its own selected
        /// points.
        /// </summary>
        void xMenuItemLineSelectedPointDelete_Click(object sender, RoutedEventArgs e)
        {
            if (currentPolygonControl == null)
            {
                return;
            }

            currentPolygonControl.RemoveSelectedPoints();
        }

        /// <summary>
        /// Ends modification without keeping changes. It clears the modify flag and locks the
        /// current polygon. It then finds the list entry with the same ID, clears both its modify
        /// flags, locks and unselects it, stops at the first match, and returns to panning.
        /// </summary>
        void xMenuItemLineModifiedCanceled_Click(object sender, RoutedEventArgs e)
        {
            currentPolygonControl.m_bModify = false;
            currentPolygonControl.IsLocked = true;

            for (int i = 0; i < m_lstPolygonControl.Count; i++)
            {
                if (m_lstPolygonControl[i].ID == currentPolygonControl.ID)
                {
                    m_lstPolygonControl[i].m_bModify = false;
                    m_lstPolygonControl[i].m_bModifyChanged = false;
                    m_lstPolygonControl[i].IsLocked = true;
                    m_lstPolygonControl[i].Unselect();
                    break;
                }
            }

            GMapMouseOperation = GMapMouseOperation.MapPanning;
        }

        #endregion
    }
}
