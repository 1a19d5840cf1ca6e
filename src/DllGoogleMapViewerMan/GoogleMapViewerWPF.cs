/*
 * Hosts a map container control inside xGridMain and exposes it to the rest of the program through
 * many thin forwarding methods. LoadGMapContainer must run first. After its license, internet and
 * already-loaded checks pass, it creates the container, adds it to the grid and hooks the request
 * callback. Release undoes this so a later load can succeed. Nearly every other member checks that
 * the container field is set, then forwards the call, and returns an empty or default value
 * otherwise. Requests raised by the container go through MyRequest to the RequestForXScreen
 * delegate, and dropped channel units become map objects via AddUnitToGMap.
 */
using System;
using System.Windows.Controls;
using DllGoogleMapViewerMan.Controls;
using System.Windows;
using System.Xml.Linq;
using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.Model;
using DllGoogleMapViewerMan.Model.Layers;
using DllGoogleMapViewerMan.Util;
using CommonLib;
using System.Collections.Generic;
using CommonLib.Channels;
using System.Windows.Input;
using System.Windows.Media;

namespace DllGoogleMapViewerMan
{
    public partial class GoogleMapViewerWPF : UserControl
    {
        /// <summary>
        /// Set true only after LoadGMapContainer has added the container to the grid, and cleared
        /// again by Release. EnableLoadGMapContainer refuses a second load while it is true.
        /// </summary>
        bool IsLoadedGMapContainer;        
        /// <summary>
        /// The hosted container, null before LoadGMapContainer and after Release. Every forwarding
        /// method tests it first, so calls made while it is null are ignored or answered with a
        /// default value.
        /// </summary>
        public Controls.GMapContainerControl gmapContainerControl;
        /// <summary>
        /// Outer request handler set through SetRequestForXScreen. The container is given MyRequest
        /// rather than this delegate, so replacing this field later takes effect without touching
        /// the container.
        /// </summary>
        public Dele_Request RequestForXScreen;

        /// <summary>
        /// Mouse mode applied to the container when LoadGMapContainer creates it.
        /// GetGMapMouseOperation also reports it while no container exists.
        /// </summary>
        public GMapMouseOperation StartGMapMouseOperation = GMapMouseOperation.MapPanning;
        /// <summary>
        /// Viewer kind for this instance. It is copied into the static GMapMessenger.m_vieweType at
        /// construction and on every mouse enter or leave.
        /// </summary>
        public GMapViewerType nViewerType = GMapViewerType.NEVER_MIND;

        /// <summary>
        /// Created with the container in LoadGMapContainer and dropped in Release. Save and
        /// SaveEmpty ask it for the upload request after a successful save.
        /// </summary>
        private GoogleMapFileManagemenet m_FileManage;
        /// <summary>
        /// Reads and writes a static setting in GMapConstSet, so the value is shared by every
        /// viewer instance: setting it on one viewer changes it for all of them.
        /// </summary>
        public GMapApplicationType GMapApplicationType
        {
            get
            {
                return GMapConstSet.GMapApplicationType;
            }
            set
            {
                GMapConstSet.GMapApplicationType = value;
            }
        }

        /// <summary>
        /// Signature of the request callback that is passed up from the container through MyRequest
        /// to the outer handler.
        /// </summary>
        public delegate void Dele_Request(RequestObj reqObj);
        /// <summary>
        /// The chained parameterless constructor runs first and sets NEVER_MIND, and the type given
        /// here then overwrites it. The type is also published to the static messenger right away
        /// instead of waiting for a mouse event.
        /// </summary>
        public GoogleMapViewerWPF(GMapViewerType nType) : this()
        {
            nViewerType = nType;
            GMapMessenger.m_vieweType = nType;
        }
        /// <summary>
        /// Builds the XAML content and hooks the drop handler. The viewer type stays NEVER_MIND
        /// unless the typed constructor overrides it afterwards.
        /// </summary>
        public GoogleMapViewerWPF()
        {
            nViewerType = GMapViewerType.NEVER_MIND;
            InitializeComponent();

            // The drop handler is attached here, not at load time, so drops arrive even before a
            // container exists. In that case AddUnitToGMap finds no container child and does
            // nothing.
            xGridMain.Drop += new DragEventHandler(xGridMain_Drop);
        }

        #region drag & drop

        /// <summary>
        /// Accepts only a drag payload stored as List&lt;object&gt;, and any other data format is
        /// ignored. Only the first element is used, so dropping several units places just the first
        /// one.
        /// </summary>
        void xGridMain_Drop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(List<object>)))
            {
                List<object> dragUnits = e.Data.GetData(typeof(List<object>)) as List<object>;
                // A payload that fails the cast or holds no items ends the drop without changing
                // the map.
                if (dragUnits == null)
                    return;

                if (dragUnits.Count == 0)
                    return;

                // The first element must be a BaseUnit. Anything else, including a null entry,
                // ends the drop quietly.
                BaseUnit unit = dragUnits[0] as BaseUnit;
                if (unit == null)
                    return;

                AddUnitToGMap(e, unit);
            }
        }

        /// <summary>
        /// Unit을 Map에 배치한다.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="unit"></param>
        private void AddUnitToGMap(DragEventArgs e, BaseUnit unit)
        {
            GMapContainerControl gmapContainerControl = null;

            // Walks every child of xGridMain and acts only on GMapContainerControl children;
            // normally there is one, added by LoadGMapContainer. A new map object is built for
            // each matching child, so each container would receive its own instance.
            foreach (FrameworkElement uiControl in xGridMain.Children)
            {
                if (!(uiControl is GMapContainerControl))
                    continue;

                // The channel type decides which map object is built and which container Add
                // method is called. Units of any other channel type leave the map unchanged.
                if (unit.ChannelType == CHANNEL_TYPE.CAMERA)
                {
                    Camera camera = unit as Camera;

                    // The map camera takes its id from the unit's Uuid string, its title from
                    // GMapCommonUtil.GetUnitTitle, and its address and port from the DEVICE entry
                    // of NetInfo. The remaining literal arguments are fixed and passed the same
                    // for every dropped camera.
                    GMapCamera gmapCamera = new GMapCamera(
                        camera.Uuid.ToString(),
                        GMapCommonUtil.GetUnitTitle(camera),
                        camera.NetInfo.GetAddress(ADDRESS_TYPE.DEVICE),
                        camera.NetInfo.GetPort(ADDRESS_TYPE.DEVICE),
                        "",
                        camera.ChannelSubType,
                        false,
                        0.0,
                        0.0,
                        0.0,
                        true,
                        false,
                        true,
                        true,
                        36,
                        36,
                        150.0,
                        -150.0,
                        20.0,
                        30.0,
                        36,
                        36
                        );

                    gmapContainerControl = null;
                    gmapContainerControl = uiControl as GMapContainerControl;
                    if (gmapContainerControl != null)
                        gmapContainerControl.AddCamera(gmapCamera, e);
                }
                else if (unit.ChannelType == CHANNEL_TYPE.SENSOR)
                {
                    Sensor camera = unit as Sensor;
                    // Sensors become GMapAlarmIn objects of type Sensor. They use the same id and
                    // title sources as cameras but carry no network details.
                    GMapAlarmIn gmapSensor = new GMapAlarmIn(
                        camera.Uuid.ToString(),
                        GMapCommonUtil.GetUnitTitle(unit),
                        GMapObjectType.Sensor,
                        "",
                        camera.ChannelSubType
                        );

                    gmapContainerControl = null;
                    gmapContainerControl = uiControl as GMapContainerControl;
                    if (gmapContainerControl != null)
                        gmapContainerControl.AddSensor(gmapSensor, e);
                }
                else if (unit.ChannelType == CHANNEL_TYPE.RELAY)
                {
                    Relay camera = unit as Relay;
                    // Relays become GMapAlarmOut objects of type Alarm, built the same way as the
                    // sensor case and added through AddAlarmOut.
                    GMapAlarmOut gmapRelay = new GMapAlarmOut(
                         camera.Uuid.ToString(),
                         GMapCommonUtil.GetUnitTitle(unit),
                         GMapObjectType.Alarm,
                         "",
                         camera.ChannelSubType
                         );

                    gmapContainerControl = null;
                    gmapContainerControl = uiControl as GMapContainerControl;
                    if (gmapContainerControl != null)
                        gmapContainerControl.AddAlarmOut(gmapRelay, e);
                }
            }
            return;
        }
        #endregion 

        #region Load - Initialize

        /// <summary>
        /// Returns true only when a new container was created and attached to the grid. It returns
        /// false when EnableLoadGMapContainer refuses (no license, no internet, or already loaded)
        /// or when CreateControl fails. In that last case nothing is added to the grid and
        /// IsLoadedGMapContainer stays false.
        /// </summary>
        public bool LoadGMapContainer()
        {
            if (EnableLoadGMapContainer())
            {
                gmapContainerControl = new GMapContainerControl();
                if (gmapContainerControl.CreateControl() == false)
                {
                    return false;
                }

                m_FileManage = new GoogleMapFileManagemenet();

                // The container joins the grid before the loaded flag and callback are set. From
                // here on it is visible and is found by AddUnitToGMap on drops.
                xGridMain.Children.Add(gmapContainerControl);

                IsLoadedGMapContainer = true;

                // MyRequest is attached only if the container has no handler yet.
                // SetRequestForXScreen attaches it in any case, so that method works whether it is
                // called before or after this load.
                if (gmapContainerControl.RequestForXScreen == null)
                {
                    gmapContainerControl.SetRequestForXScreen(MyRequest);
                }
                // Applies the start mode kept in StartGMapMouseOperation. Later changes go through
                // SetGMapMouseOperation instead.
                gmapContainerControl.GMapMouseOperation = StartGMapMouseOperation;
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        /// <summary>
        /// The three favorite methods hand the XML string to the container as is and do nothing
        /// while no container is loaded.
        /// </summary>
        public void ApplyFavorite(string strXML)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.ApplyFavorite(strXML);
            }
        }

        public void ShowFavorite(string strXML)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.ShowFavorite(strXML);
            }
        }

        public void HideFavorite(string strXML)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.HideFavorite(strXML);
            }
        }

        /// <summary>
        /// 라이센스가 있는지 확인함
        /// </summary>
        /// <returns></returns>
        public bool EnableLoadGMapContainer()
        {
            // 라이센스가 있는지 확인함
            if (!LicenseHandler.CheckActivation(LICENSE_CAP.GOOGLEMAP))
            {
                // On failure the localized message is shown in xTextBlockInfo. It stays visible
                // until a later call passes every check and collapses it.
                xTextBlockInfo.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_LICENSE_STATUS_FAIL");
                xTextBlockInfo.Visibility = Visibility.Visible;
                return false;
            }

            // 인터넷 연결 상태 확인
            if (Win32APIUtil.IsConnectedToInternet() == false)
            {
                // The internet check runs only after the license check has passed, so a missing
                // license always decides which message is shown.
                xTextBlockInfo.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_FAIL_CONNECTION_INTERNET");
                xTextBlockInfo.Visibility = Visibility.Visible;
                return false;
            }

            // An already loaded container returns false without changing xTextBlockInfo, so a
            // repeated load request shows no error text.
            if (IsLoadedGMapContainer == true)
            {
                return false;
            }

            // Reached only when all three checks pass. It hides any message left over from an
            // earlier failed attempt.
            xTextBlockInfo.Visibility = Visibility.Collapsed;
            return true;
        }

        /// <summary>
        /// Returns a new empty list when nothing is loaded, so callers can iterate without a null
        /// check. The other list getters in this class follow the same rule.
        /// </summary>
        public List<CameraIconControl> GetGMapVisibleCameraIconControlList()
        {
            if (null != gmapContainerControl)
            {
                return gmapContainerControl.GetGMapVisibleCameraIconControlList();
            }
            return new List<CameraIconControl>();
        }

        public List<SensorControl> GetGMapVisibleSensorControlList()
        {
            if (null != gmapContainerControl)
            {
                return gmapContainerControl.GetGMapVisibleSensorControlList();
            }
            return new List<SensorControl>();
        }

        #region Request / Response

        /// <summary>
        /// Stores the outer handler and points the container at MyRequest. It can be called before
        /// or after LoadGMapContainer, because the load also attaches MyRequest.
        /// </summary>
        public void SetRequestForXScreen(Dele_Request requestForXScreen)
        {
            RequestForXScreen = requestForXScreen;
            if (null != gmapContainerControl)
            {
                gmapContainerControl.SetRequestForXScreen(MyRequest);
            }
        }

        /// <summary>
        /// Relays a request from the container to the outer handler. A request raised while no
        /// handler is set is dropped.
        /// </summary>
        public void MyRequest(RequestObj reqObj)
        {
            if (RequestForXScreen != null)
            {
                RequestForXScreen(reqObj);
            }
        }

        /// <summary>
        /// Responses travel the other way, from the caller into the container. Both response
        /// methods are ignored while nothing is loaded.
        /// </summary>
        public void NotifyResponse(RequestObj reqObj)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.NotifyResponse(reqObj);
            }
        }

        public void OnResponse(RequestObj reqObj)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.OnResponse(reqObj);
            }
        }

        #endregion

        /// <summary>
        /// Converts through the container's map. With no container it returns default(Point), which
        /// is (0,0).
        /// </summary>
        public Point FromLatLngToLocal(PointLatLng pointLatLng)
        {
            if (null != gmapContainerControl)
            {
                return gmapContainerControl.FromLatLngToLocal(pointLatLng);
            }
            return default(Point);
        }

        /// <summary>
        /// Converts through the container's map as well, and returns default(PointLatLng) when
        /// nothing is loaded.
        /// </summary>
        public PointLatLng FromLocalToLatLng(Point point)
        {
            if (null != gmapContainerControl)
            {
                return gmapContainerControl.FromLocalToLatLng(point);
            }
            return default(PointLatLng);
        }

        /// <summary>
        /// Service start and stop are only forwarded. Calling them before a load has no effect and
        /// is not remembered for a later load.
        /// </summary>
        public void StartService()
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.StartService();
            }
        }

        public void StopService()
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.StopService();
            }
        }

        /// <summary>
        /// Both mouse handlers write this viewer's type into the static GMapMessenger.m_vieweType.
        /// When several viewers exist, the static holds the type of the one the pointer last
        /// entered or left.
        /// </summary>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            GMapMessenger.m_vieweType = nViewerType;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            GMapMessenger.m_vieweType = nViewerType;
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Teardown order: the container's screen resources are disposed, it is removed from the
        /// grid, released, and only then is the field cleared. Resetting IsLoadedGMapContainer lets
        /// LoadGMapContainer build a new container. RequestForXScreen is kept, so the next
        /// container is wired to the same outer handler.
        /// </summary>
        public void Release()
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.DisposeXScreen();
                xGridMain.Children.Remove(gmapContainerControl);
                gmapContainerControl.Release();
                gmapContainerControl = null;
                IsLoadedGMapContainer = false;
                m_FileManage = null;
            }
        }

        /// <summary>
        /// Three overloads feed unit updates to the container: from an event object, from a list of
        /// enabled child ids, or from the unit objects themselves.
        /// </summary>
        public void OnUpdateUnitList(EventObj EvtObj)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.OnUpdateUnitList(EvtObj);
            }
        }

        public void OnEventIntercom(EventObj EvtObj)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.OnEventIntercom(EvtObj);
            }
        }

        public void OnUpdateUnitList(List<Guid> siteViewEnabledChildIDList)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.OnUpdateUnitList(siteViewEnabledChildIDList);
            }
        }

        public void OnUpdateUnitList(IEnumerable<BaseObj> units)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.OnUpdateUnitList(units);
            }
        }

        public void SetLanguage()
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.SetLanguage();
            }
        }

        public void FullScreenChanged(bool isFullScreen)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.FullScreenChanged(isFullScreen);
            }
        }

        /// <summary>
        /// Returns false while nothing is loaded; otherwise it returns the container's own answer.
        /// </summary>
        public bool ChangeNormalLayerEditMode()
        {
            if (null != gmapContainerControl)
            {
                return gmapContainerControl.ChangeNormalLayerEditMode();
            }
            return false;
        }

        public bool ChangeBuildingLayerEditMode(string buildingLayerID, string floorLayerID)
        {
            if (null != gmapContainerControl)
            {
                return gmapContainerControl.ChangeBuildingLayerEditMode(buildingLayerID, floorLayerID);
            }
            return false;
        }

        /// <summary>
        /// Calling ChangeBuildingLayerEditMode with no arguments binds to this overload with an
        /// empty floor id. The two-string overload needs both the building and floor layer ids.
        /// </summary>
        public bool ChangeBuildingLayerEditMode(string floorID = "")
        {
            if (null != gmapContainerControl)
            {
                return gmapContainerControl.ChangeBuildingLayerEditMode(floorID);
            }
            return false;
        }

        public void ChangeGMapObjectVisible(string objectID, bool isVisible)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.ChangeGMapObjectVisible(objectID, isVisible);
            }
        }

        /// <summary>
        /// Does nothing while unloaded and does not update StartGMapMouseOperation, so the next
        /// LoadGMapContainer still applies that field's value.
        /// </summary>
        public void SetGMapMouseOperation(GMapMouseOperation gMapMouseOperation)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.GMapMouseOperation = gMapMouseOperation;
            }
        }

        /// <summary>
        /// Falls back to StartGMapMouseOperation when no container exists, which is the mode a
        /// later load would apply.
        /// </summary>
        public GMapMouseOperation GetGMapMouseOperation()
        {
            if (null != gmapContainerControl)
            {
                return gmapContainerControl.GMapMouseOperation;
            }
            return StartGMapMouseOperation;
        }

        public void RestoreLastMouseSelectionMode()
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.RestoreLastMouseSelectionMode();
            }
        }

        #region Route

        public void ClearCurrentRoute()
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.ClearCurrentRoute();
            }
        }

        /// <summary>
        /// The getter is false when nothing is loaded, and the setter is ignored then.
        /// IsModifiedArea and IsModifiedPoint below follow the same rule.
        /// </summary>
        public bool IsModifiedRoute
        {
            get
            {
                return null != gmapContainerControl && gmapContainerControl.IsChangedModifiedRoute;
            }
            set
            {
                if (null != gmapContainerControl)
                {
                    gmapContainerControl.IsChangedModifiedRoute = value;
                }
            }
        }

        /// <summary>
        /// Returns an empty string when no container exists.
        /// </summary>
        public string GetCurrentRouteID()
        {
            if (null != gmapContainerControl)
            {
                return gmapContainerControl.GetCurrentRouteID();
            }
            return "";
        }

        public void SetCurrentRouteToList()
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.SetCurrentRouteToList();
            }
        }

        #endregion

        /// <summary>
        /// SetLockArea and LockArea both end in the container's LockRegion, so either name gives
        /// the same result.
        /// </summary>
        public void SetLockArea(bool bLock)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.LockRegion(bLock);
            }
        }

        public void SaveModifiedPoint()
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.SaveModifiedPoint();
            }
        }

        public void SaveModifiedArea()
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.SaveModifiedArea();
            }
        }

        public void SaveModifiedRoute()
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.SaveModifiedRoute();
            }
        }

        public void ModifyRouteName(string strID, string strName)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.ModifyRouteName(strID, strName);
            }
        }

        public void ModifyRoute(string strID)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.ModifyRoute(strID);
            }
        }

        public void LockArea(bool bLock)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.LockRegion(bLock);
            }
        }

        public bool IsModifiedArea
        {
            get
            {
                return null != gmapContainerControl && gmapContainerControl.IsChangedModifiedArea;
            }
            set
            {
                if (null != gmapContainerControl)
                {
                    gmapContainerControl.IsChangedModifiedArea = value;
                }
            }
        }

        public bool IsModifiedPoint
        {
            get
            {
                return null != gmapContainerControl && gmapContainerControl.IsChangedModifiedPoint;
            }
            set
            {
                if (null != gmapContainerControl)
                {
                    gmapContainerControl.IsChangedModifiedPoint = value;
                }
            }
        }

        public void ModifyPoint(string strID)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.ModifyPoint(strID);
            }
        }

        public void LockPoint(bool bLock)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.LockPoint(bLock);
            }
        }

        /// <summary>
        /// The area methods map onto the container's region methods: ModifyArea calls ModifyRegion
        /// and LoadArea calls LoadRegion.
        /// </summary>
        public void ModifyArea(string strID)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.ModifyRegion(strID);
            }
        }

        public void ModifyObject(GMapObjectModify obj)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.ModifyObject(obj);
            }
        }

        /// <summary>
        /// Reports EditNormal when nothing is loaded, otherwise the container's current edit mode.
        /// </summary>
        public GMapEditMode GetGMapEditMode()
        {
            if (null != gmapContainerControl)
            {
                return gmapContainerControl.GMapEditMode;
            }
            return GMapEditMode.EditNormal;
        }

        /// <summary>
        /// Returns null when nothing is loaded, when no floor layer control is current, or when
        /// that control's GMapObject is not a GMapFloorLayer.
        /// </summary>
        public GMapFloorLayer GetCurrentFloorLayer()
        {
            if (null != gmapContainerControl && null != gmapContainerControl.CurrentFloorLayerControl)
            {
                return gmapContainerControl.CurrentFloorLayerControl.GMapObject as GMapFloorLayer;
            }
            return null;
        }

        /// <summary>
        /// Reads the position of the container's inner map control directly, and returns
        /// default(PointLatLng) when nothing is loaded.
        /// </summary>
        public PointLatLng GetMapCenterPosition()
        {
            if (null != gmapContainerControl)
            {
                return gmapContainerControl.xGMapControl.Position;
            }
            return default(PointLatLng);
        }

        /// <summary>
        /// Returns zoom level 0 when nothing is loaded, otherwise the inner map control's current
        /// Zoom.
        /// </summary>
        public int GetMapCurrentZoomLevel()
        {
            if (null != gmapContainerControl)
            {
                return gmapContainerControl.xGMapControl.Zoom;
            }
            return 0;
        }

        public void ModifyObjectRect(GMapUIObject gmapUIObject)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.ModifyObjectRect(gmapUIObject);
            }
        }

        /// <summary>
        /// Returns a new empty list while unloaded, otherwise the container's selected object list.
        /// </summary>
        public List<GMapObject> GetSelectedObjects()
        {
            if (null != gmapContainerControl)
            {
                return gmapContainerControl.GetSelectedGMapObjectList();
            }
            return new List<GMapObject>();
        }

        public void AddIcon(GMapIcon gmapIcon)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.AddIcon(gmapIcon);
            }
        }

        public void ModifyIcon(GMapIcon gmapIcon)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.ModifyIcon(gmapIcon);
            }
        }

        public void AddPolygon(GMapPolygon gmapPolygon)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.AddPolygon(gmapPolygon);
            }
        }

        public void ModifyPolygon(GMapPolygon gmapPolygon)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.ModifyPolygon(gmapPolygon);
            }
        }

        public void AddBuilding(GMapBuilding gmapBuilding)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.AddBuilding(gmapBuilding);
            }
        }

        public void ModifyBuilding(GMapBuilding gmapBuilding)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.ModifyBuilding(gmapBuilding);
            }
        }

        public void ModifyObjects(List<GMapObject> gmapObjectList)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.ModifyObjects(gmapObjectList);
            }
        }

        public void LockSelectedObjects()
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.LockSelectedObjects();
            }
        }

        public void UnlockSelectedObjects()
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.UnlockSelectedObjects();
            }
        }

        public void SetRoute(GMapFavoriteRoute gmapFavoriteRoute)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.SetRoute(gmapFavoriteRoute);
            }
        }

        public void LoadRoute(string strXml)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.LoadRoute(strXml);
            }
        }

        /// <summary>
        /// The parameterless SetHome leaves the choice of home to the container. The overload
        /// passes an explicit center and zoom level.
        /// </summary>
        public void SetHome()
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.SetHome();
            }
        }

        public void SetHome(PointLatLng centerLatLng, int zoomLevel)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.SetHome(centerLatLng, zoomLevel);
            }
        }

        public void GoHome()
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.GoHome();
            }
        }

        public void SetDistance(GMapDistance gmapDistance)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.SetDistance(gmapDistance);
            }
        }

        public void ClearDistance()
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.ClearDistance();
            }
        }

        public bool IsExistSelectedBuilding()
        {
            if (null != gmapContainerControl)
            {
                return gmapContainerControl.IsExistSelectedBuilding();
            }
            return false;
        }

        public bool IsExistSelectedFloor()
        {
            if (null != gmapContainerControl)
            {
                return gmapContainerControl.IsExistSelectedFloor();
            }
            return false;
        }

        public bool IsExistFloor(string floorName)
        {
            if (null != gmapContainerControl)
            {
                return gmapContainerControl.IsExistFloor(floorName);
            }
            return false;
        }

        public bool IsExistBuilding(string buildingName)
        {
            if (null != gmapContainerControl)
            {
                return gmapContainerControl.IsExistBuilding(buildingName);
            }
            return false;
        }

        /// <summary>
        /// The name generators return string.Empty while unloaded. GetUniqueBuildingName forwards
        /// to the container's GetUniqueBuildingLayerName.
        /// </summary>
        public string GetUniqueLineName()
        {
            if (null != gmapContainerControl)
            {
                return gmapContainerControl.GetUniqueLineName();
            }
            return string.Empty;
        }

        public string GetUniqueBuildingName()
        {
            if (null != gmapContainerControl)
            {
                return gmapContainerControl.GetUniqueBuildingLayerName();
            }
            return string.Empty;
        }

        public string GetUniqueFloorName()
        {
            if (null != gmapContainerControl)
            {
                return gmapContainerControl.GetUniqueFloorName();
            }
            return string.Empty;
        }

        public List<string> GetCurrentBuildingFloorNameList()
        {
            if (null != gmapContainerControl)
            {
                return gmapContainerControl.GetCurrentBuildingFloorNameList();
            }
            return new List<string>();
        }

        public List<string> GetExistIconNameList()
        {
            if (null != gmapContainerControl)
            {
                return gmapContainerControl.GetExistIconNameList();
            }
            return new List<string>();
        }

        public List<string> GetExistPolygonNameList()
        {
            if (null != gmapContainerControl)
            {
                return gmapContainerControl.GetExistPolygonNameList();
            }
            return new List<string>();
        }

        public bool IsCurrentFloorLayerSelected()
        {
            if (null != gmapContainerControl)
            {
                return gmapContainerControl.IsCurrentFloorLayerSelected();
            }
            return false;
        }

        public void AddFloor(GMapFloorLayer gmapFloor)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.AddFloor(gmapFloor);
            }
        }

        public void ModifyFloor(GMapFloorLayer gmapFloor)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.ModifyFloor(gmapFloor);
            }
        }

        /// <summary>
        /// Removes a floor by its layer id through the container's RemoveFloorLayer.
        /// </summary>
        public void RemoveFloor(string floorLayerID)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.RemoveFloorLayer(floorLayerID);
            }
        }

        public void AddRegion(GMapFavoriteRegion gmapRegion)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.AddRegion(gmapRegion);
            }
        }

        public void CreateRegion(GMapFavoriteRegion gmapRegion)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.CreateRegion(gmapRegion);
            }
        }

        public void ShowRegion(string id)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.ShowRegion(id);
            }
        }

        public void HideRegion(string id)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.HideRegion(id);
            }
        }

        public void AddFloorImage(string floorImageName)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.AddFloorImage(floorImageName);
            }
        }

        public void RemoveFloorImage()
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.RemoveFloorImage();
            }
        }

        public void LockFloorImage()
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.LockFloorImage();
            }
        }

        public void UnlockFloorImage()
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.UnlockFloorImage();
            }
        }

        public void AddNewNormalLayer()
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.AddNormalLayer();
            }
        }

        public void RemoveNormalLayer(string id)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.RemoveNormalLayer(id);
            }
        }

        public void RemoveSelectedObjects()
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.RemoveSelectedObjects();
            }
        }

        /// <summary>
        /// Forwards the id list to the container's RemoveObjects together with a fixed true second
        /// argument. RemoveAny below removes a single id through RemoveObject.
        /// </summary>
        public void RemoveObjects(List<string> idList)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.RemoveObjects(idList, true);
            }
        }

        public void RemoveAny(string id)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.RemoveObject(id);
            }
        }

        public void MoveTo(string id)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.MoveTo(id);
            }
        }

        /// <summary>
        /// Sets the container's CurrentNormalLayerID property directly rather than calling a
        /// method.
        /// </summary>
        public void ChangeCurrentNormalLayer(string layerID)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.CurrentNormalLayerID = layerID;
            }
        }

        public void ChangeObjectName(string objectID, string objectName)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.ChangeObjectName(objectID, objectName);
            }
        }

        public void UnselectAll()
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.UnselectAll();
            }
        }

        public void LoadFavoritePoint(string xmlData)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.LoadFavoritePoint(xmlData);
            }
        }

        /// <summary>
        /// The single-id ShowObject and HideObject call ChangeGMapObjectVisible with true or false.
        /// The list overloads call the container's own ShowObject and HideObject.
        /// </summary>
        public void ShowObject(string objectID)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.ChangeGMapObjectVisible(objectID, true);
            }
        }

        public void HideObject(string objectID)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.ChangeGMapObjectVisible(objectID, false);
            }
        }

        public void ShowObject(List<string> idList)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.ShowObject(idList);
            }
        }

        public void HideObject(List<string> idList)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.HideObject(idList);
            }
        }

        public void LoadArea(string xmlData)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.LoadRegion(xmlData);
            }
        }

        public void LoadNotice()
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.Load_Notice();
            }
        }

        public void Clear()
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.Clear();
            }
        }

        public void ClearFavoritePoint(string xmlData)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.ClearFavoritePoint(xmlData);
            }
        }

        public void ClearRegion(string xmlData)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.ClearRegion(xmlData);
            }
        }

        /// <summary>
        /// Shortcut for the overload below, using black text at size 20.0.
        /// </summary>
        public void SetNotice(string text)
        {
            SetNotice(text, Brushes.Black, 20.0);
        }

        public void SetNotice(string text, SolidColorBrush textColor, double textSize = 20.0)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.SetNotice(text, textColor, textSize);
            }
        }

        #region Save - Load

        /// <summary>
        /// Returns the file manager's upload request only when the container reports a successful
        /// save. An unloaded viewer or a failed save yields null, so callers must check the result
        /// before sending it.
        /// </summary>
        public RequestObj Save(string filePath)
        {
            if (null != gmapContainerControl)
            {
                bool isSaved = gmapContainerControl.Save(filePath);
                if (isSaved)
                {
                    return m_FileManage.Get_ReqFileUpload();
                }
            }
            return null;
        }

        /// <summary>
        /// Same flow as Save, but the container writes through SaveEmpty.
        /// </summary>
        public RequestObj SaveEmpty(string filePath)
        {
            if (null != gmapContainerControl)
            {
                bool isSaved = gmapContainerControl.SaveEmpty(filePath);
                if (isSaved)
                {
                    return m_FileManage.Get_ReqFileUpload();
                }
            }
            return null;
        }

        #endregion

        public void OnMoveEvent(System.Drawing.Point p)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.OnMoveEvent(p);
            }
        }

        public void SetWebBrowserWrapperViewWindowState(WindowState state)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.SetWebBrowserWrapperViewWindowState(state);
            }
        }

        /// <summary>
        /// Writes a static value in GMapCommonUtil, so it takes effect without a loaded container
        /// and applies to every viewer.
        /// </summary>
        public void SetCurrentUserGroup(UserGroup loginUserGroup)
        {
            GMapCommonUtil.CurrentUserGroup = loginUserGroup;
        }

        /// <summary>
        /// Returns false when no container exists, so a load attempted before LoadGMapContainer
        /// reports failure.
        /// </summary>
        public bool Load(string filePath)
        {
            if (null != gmapContainerControl)
            {
                return gmapContainerControl.Load(filePath);
            }
            return false;
        }

        /// <summary>
        /// ClearRoute without arguments and ClearRoute with XML text are separate container calls.
        /// </summary>
        public void ClearRoute()
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.ClearRoute();
            }
        }

        public void ClearRoute(string xmlData)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.ClearRoute(xmlData);
            }
        }

        #region Event

        /// <summary>
        /// Event registration and delivery each have overloads with and without a camera view id.
        /// All of them are dropped while nothing is loaded, and registrations are not kept for a
        /// later load.
        /// </summary>
        public void RegisterEvent(EventObj EvtObj)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.RegisterEvent(EvtObj);
            }
        }

        public void RegisterEvent(EventObj EvtObj, Guid uidCameraView)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.RegisterEvent(EvtObj, uidCameraView);
            }
        }

        public void OnEvent(EventObj EvtObj)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.OnEvent(EvtObj);
            }
        }

        public void OnEvent(EventObj EvtObj, Guid uidCameraView)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.OnEvent(EvtObj, uidCameraView);
            }
        }

        public void UnregisterAllEvents()
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.UnregisterAllEvents();
            }
        }

        #endregion

        /// <summary>
        /// Passes the button type number to the container unchanged.
        /// </summary>
        public void SetMenuItemIsChecked(int btnType)
        {
            if (null != gmapContainerControl)
            {
                gmapContainerControl.SetMenuItemIsChecked(btnType);
            }
        }
    }
}
