/*
 * Loads a saved map layout from an XML file into a map container control. Load clears the
 * container, reads the root GMapControl element and fills normal layers with their objects, then
 * building layers with their floors and floor objects. It then applies a notice banner and a home
 * view from two separate XML files and broadcasts the loaded layers through GMapMessenger. Start
 * must run before Load, because every loader writes to the container and map control that Start
 * stores. Objects tied to camera, sensor or relay channels are looked up in the shared DataCenter
 * by the Guid in their ID attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows.Media;
using System.Windows;
using System.Windows.Threading;

using System.IO;
using System.Threading;
using LogLib;

using CommonLib;
using CommonLib.Channels;

using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.Model;
using DllGoogleMapViewerMan.Model.Layers;
using DllGoogleMapViewerMan.Controls;
using DllGoogleMapViewerMan.Controls.LayerControls;


namespace DllGoogleMapViewerMan.Handler
{
    /// <summary>
    /// Stateless apart from the two control references and the DataCenter handle, so one instance
    /// can reload any number of files into the same container. Each reload begins with Clear. Every
    /// method runs synchronously on the caller's thread and touches WPF controls and MessageBox
    /// directly, so calls are expected to come from the thread that owns the container.
    /// </summary>
    public class GMapLoadHandler
    {
        /// <summary>
        /// Set only by Start and null until then. Load returns false while it is null. GoHome and
        /// GetHomePosition also check it, but Load_Layers, Load_Buildings and Load_Internal
        /// dereference it without a check and rely on Load's guard.
        /// </summary>
        private GMapContainerControl gmapContainerControl;
        /// <summary>
        /// The map control taken from the container in Start. Load_Internal reads its zoom
        /// properties, and the favorite-point case uses its FromLatLngToLocal to turn a
        /// latitude/longitude into a point in the control's coordinates. GoHome and GetHomePosition
        /// go through gmapContainerControl.xGMapControl instead of this field.
        /// </summary>
        private GoogleMapControl gmapControl;
        /// <summary>
        /// Fetched once when the handler is constructed, through the DataCenter singleton accessor.
        /// GetChannel results are cast with "as", so a channel of a different class yields null
        /// rather than an exception, and the per-type cases treat that null as "skip" or "fail"
        /// depending on the case.
        /// </summary>
        CommonLib.Channels.DataCenter m_DataCenter = CommonLib.Channels.DataCenter.GetInstance();

        /// <summary>
        /// Leaves both control fields null, so nothing in this class can load until Start has been
        /// called.
        /// </summary>
        public GMapLoadHandler()
        {

        }

        /// <summary>
        /// Binds the handler to one container and its embedded map control. A second call rebinds
        /// to another container without touching the first. There is no null check: passing null
        /// throws a NullReferenceException when containerControl.xGMapControl is read, before
        /// either field is assigned.
        /// </summary>
        public void Start(GMapContainerControl containerControl)
        {
            gmapContainerControl = containerControl;
            gmapControl = containerControl.xGMapControl;
        }

        /// <summary>
        /// Runs the whole load in a fixed order: Clear, then the layout file, then the notice, then
        /// the home view, then the completion broadcast. The return value reflects only
        /// Load_Internal. Notice and home failures are ignored here, and the broadcast is sent even
        /// when the layout file was missing or invalid. Returns false without doing anything when
        /// Start has not been called.
        /// </summary>
        public bool Load(string filePath)
        {
            if (gmapContainerControl != null)
            {
                // Clearing first means a missing or unreadable layout file still leaves the
                // container empty rather than showing the previous map.
                gmapContainerControl.Clear();

                // The result is held rather than returned immediately so that the notice, home
                // view and broadcast still run after a failed load.
                bool bExecuted = this.Load_Internal(filePath);

                // Runs after the layers are built and reads its own file, so a missing notice file
                // leaves whatever text the cleared container shows.
                this.Load_Notice();

                // Moving to home after loading puts the final camera position from the home file
                // last, so nothing in the layout load can override it.
                this.GoHome();

                // Each layer control is converted into its model with contained objects, and
                // building layers also carry their floors. Both lists are built from the
                // container's current lists, so listeners see exactly what the load produced,
                // including two empty lists when nothing loaded.
                GMapMessenger.Instance.NotifyGMapLoadCompleted(gmapContainerControl.NormalLayerControlList.ConvertAll(x => x.GetGMapNormalLayer_IncludeObjectsInfo()), gmapContainerControl.BuildingLayerControlList.ConvertAll(x => x.GetGMapBuildingLayer_IncludeFloorAndObjectsInfo()));

                return bExecuted;
            }

            return false;
        }

        /// <summary>
        /// Reads the notice banner settings from GMapNoticeFullPath and applies them to the
        /// container's notice text block. A missing file returns false quietly. Any other problem,
        /// such as malformed XML, a root element not named GMapNotice (the node is null and reading
        /// Attributes throws) or a color text the brush converter rejects, ends in the catch with a
        /// message box and false.
        /// </summary>
        public bool Load_Notice()
        {
            try
            {
                if (System.IO.File.Exists(GMapConstSet.GMapNoticeFullPath) == false)
                {
                    return false;
                }

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(GMapConstSet.GMapNoticeFullPath);

                // On an XmlDocument a bare name selects the document's root element only when it
                // has that name, so a file whose root is named anything else yields null here.
                XmlNode noticeNode = xmlDoc.SelectSingleNode("GMapNotice");

                // Each attribute is read with the null-check pattern used throughout this class: a
                // missing attribute becomes an empty string, so later comparisons and TryParse
                // calls never see null.
                String text = noticeNode.Attributes["Text"] == null ? string.Empty : noticeNode.Attributes["Text"].Value;
                String textSize = noticeNode.Attributes["TextSize"] == null ? string.Empty : noticeNode.Attributes["TextSize"].Value;
                String textColor = noticeNode.Attributes["TextColor"] == null ? string.Empty : noticeNode.Attributes["TextColor"].Value;

                double dTextSize = 12;
                Double.TryParse(textSize, out dTextSize);

                // BrushConverter accepts named colors and hex forms such as "#FF00FF00". The
                // result is cast with "as", so only a SolidColorBrush is kept for the text block.
                System.Windows.Media.SolidColorBrush solidColorBrush = new System.Windows.Media.BrushConverter().ConvertFromString(textColor) as System.Windows.Media.SolidColorBrush;


                // All three properties are overwritten on every successful call, so the notice
                // always reflects the latest file rather than accumulating.
                gmapContainerControl.xTextBlockNotice.Text = text;
                gmapContainerControl.xTextBlockNotice.FontSize = dTextSize;
                gmapContainerControl.xTextBlockNotice.Foreground = solidColorBrush;

                xmlDoc = null;
                solidColorBrush = null;

            }
            catch
            {
                // A fixed English text is shown rather than the exception, so the cause of a
                // notice failure is not visible to the user.
                MessageBox.Show("Load Notice Failed !!");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Moves the map to the stored home view and records it as the container's home position.
        /// Zoom, MapCenterLat and MapCenterLng come from the GMapHome root of GMapHomeFullPath.
        /// Returns false without a message when the file is missing or the map is not bound. Any
        /// exception, including a different root name, shows the full exception text and returns
        /// false.
        /// </summary>
        public bool GoHome()
        {
            try
            {
                if (System.IO.File.Exists(GMapConstSet.GMapHomeFullPath) == false)
                {
                    return false;
                }

                // Checked after the file test, so a missing home file returns false even when no
                // container is bound.
                if (gmapContainerControl == null || gmapContainerControl.xGMapControl == null)
                {
                    return false;
                }

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(GMapConstSet.GMapHomeFullPath);

                XmlNode noticeNode = xmlDoc.SelectSingleNode("GMapHome");

                // All three attributes are optional at this step; a missing one becomes an empty
                // string and goes straight to TryParse below.
                String zoom = noticeNode.Attributes["Zoom"] == null ? string.Empty : noticeNode.Attributes["Zoom"].Value;
                String lat = noticeNode.Attributes["MapCenterLat"] == null ? string.Empty : noticeNode.Attributes["MapCenterLat"].Value;
                String lng = noticeNode.Attributes["MapCenterLng"] == null ? string.Empty : noticeNode.Attributes["MapCenterLng"].Value;

                double dZoom = GMapConstSet.DefaultZoom;
                double dLat = GMapConstSet.DefaultCenterLat;
                double dLng = GMapConstSet.DefaultCenterLng;

                Double.TryParse(zoom, out dZoom);
                Double.TryParse(lat, out dLat);
                Double.TryParse(lng, out dLng);

                // Trace level 1 output of the three parsed values, which is the only record of
                // what was actually applied when a file holds unexpected text.
                DebugView.Trace(1, "[traceUser10] zoom = {0}, lat = {1}, lng = {2}", dZoom, dLat, dLng);

                // The cast truncates toward zero, so a stored zoom of 15.7 sets zoom level 15; a
                // fractional zoom in the home file never reaches the map.
                gmapContainerControl.xGMapControl.Zoom = (int)dZoom;
                // Zoom is assigned before the position, and the position is built from the parsed
                // latitude and longitude in that order.
                gmapContainerControl.xGMapControl.Position = new PointLatLng(dLat, dLng);
                // Passes the control's Position as read back after the assignment, not the locally
                // built point, so the remembered home is whatever value the control holds.
                gmapContainerControl.RememberHomePosition(gmapContainerControl.xGMapControl.Position);

                xmlDoc = null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return false;
            }
            return true;
        }


        /// <summary>
        /// Parses the same home file as GoHome but changes nothing on the map and returns only the
        /// latitude/longitude pair. A missing file, an unbound container or any exception all
        /// return new PointLatLng(), so callers cannot tell a failure from a stored point equal to
        /// that default. No message box is shown here, unlike GoHome.
        /// </summary>
        public PointLatLng GetHomePosition()
        {
            try
            {
                if (System.IO.File.Exists(GMapConstSet.GMapHomeFullPath) == false)
                {
                    return new PointLatLng();
                }

                if (gmapContainerControl == null || gmapContainerControl.xGMapControl == null)
                {
                    return new PointLatLng();
                }

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(GMapConstSet.GMapHomeFullPath);

                XmlNode noticeNode = xmlDoc.SelectSingleNode("GMapHome");

                String zoom = noticeNode.Attributes["Zoom"] == null ? string.Empty : noticeNode.Attributes["Zoom"].Value;
                String lat = noticeNode.Attributes["MapCenterLat"] == null ? string.Empty : noticeNode.Attributes["MapCenterLat"].Value;
                String lng = noticeNode.Attributes["MapCenterLng"] == null ? string.Empty : noticeNode.Attributes["MapCenterLng"].Value;

                double dZoom = GMapConstSet.DefaultZoom;
                double dLat = GMapConstSet.DefaultCenterLat;
                double dLng = GMapConstSet.DefaultCenterLng;

                Double.TryParse(zoom, out dZoom);
                Double.TryParse(lat, out dLat);
                Double.TryParse(lng, out dLng);

                // Zoom is parsed and traced alongside the coordinates, but only latitude and
                // longitude make up the result.
                DebugView.Trace(1, "[traceUser10] zoom = {0}, lat = {1}, lng = {2}", dZoom, dLat, dLng);

                xmlDoc = null;

                return new PointLatLng(dLat, dLng);
            }
            catch (Exception)
            {
                // Every exception, including a missing GMapHome root, is swallowed and mapped to
                // the default point.
                return new PointLatLng();
            }
        }


        /// <summary>
        /// Builds every normal layer and its objects from the document. Each
        /// /GMapControl/GMapNormalLayer element with ObjectType NormalLayer and a non-blank ID
        /// becomes a NormalLayerControl. Its GMapObject children are then created by type: icons,
        /// polygons, buildings and favorite points are added through dedicated container methods
        /// and end with continue. Cameras, sensors, alarms and all other types fall through to the
        /// shared AddGMapObject call after the switch. Always returns true; exceptions propagate to
        /// Load_Internal.
        /// </summary>
        private bool Load_Layers(XmlDocument xmlDoc)
        {
            // Start marker at log level 4 for the main control log, paired with the end marker
            // after the loops.
            LogManager.OutputDebugString(4, this, "Gmap Load_Layers 시작 ", SUB_LOG_TYPE.MAIN_LOG_CONTROL);
            // The absolute path matches only layer elements that are direct children of a
            // GMapControl root, so layers nested anywhere else are ignored.
            XmlNodeList layersList = xmlDoc.SelectNodes("/GMapControl/GMapNormalLayer");
            if (layersList != null)
            {
                for (int iLayer = 0; iLayer < layersList.Count; iLayer++)
                {
                    XmlNode layerNode = layersList[iLayer];
                    if (layerNode != null)
                    {
                        String layerID = layerNode.Attributes["ID"] == null ? string.Empty : layerNode.Attributes["ID"].Value;
                        String layerName = layerNode.Attributes["Name"] == null ? string.Empty : layerNode.Attributes["Name"].Value;
                        String objectType = layerNode.Attributes["ObjectType"] == null ? string.Empty : layerNode.Attributes["ObjectType"].Value;

                        // Both sides are upper-cased, so "normallayer" or "NORMALLAYER" match. A
                        // missing ObjectType becomes an empty string and the layer is skipped with
                        // all its objects.
                        if (objectType.ToUpper() != GMapObjectType.NormalLayer.ToString().ToUpper()) continue;
                        if (string.IsNullOrWhiteSpace(layerID) == true) continue;

                        String layerIsVisible = layerNode.Attributes["IsVisible"] == null ? string.Empty : layerNode.Attributes["IsVisible"].Value;
                        bool bLayerIsVisible = false;
                        // Same boolean rule used for every flag in this class: "true" in any
                        // letter case gives true; a missing attribute, "1", "yes" or anything else
                        // gives false.
                        if (layerIsVisible.ToUpper() == "true".ToUpper())
                        {
                            bLayerIsVisible = true;
                        }

                        String layerDescription = layerNode.Attributes["Description"] == null ? string.Empty : layerNode.Attributes["Description"].Value;

                        // The container creates and registers the layer control. Description is
                        // passed in and then assigned again from the same attribute on the
                        // returned control.
                        NormalLayerControl layerControl = gmapContainerControl.AddNormalLayer(layerID, layerName, bLayerIsVisible, layerDescription);
                        layerControl.Description = layerNode.Attributes["Description"] == null ? string.Empty : layerNode.Attributes["Description"].Value;
                        // Set before this layer's objects are read, so while the object loop runs
                        // it names the layer being filled; after the outer loop it holds the ID of
                        // the last layer loaded.
                        gmapContainerControl.CurrentNormalLayerID = layerControl.ID;

                        // A relative name selects only direct GMapObject children of this layer,
                        // in document order.
                        XmlNodeList objectList = layerNode.SelectNodes("GMapObject");
                        if (objectList != null)
                        {
                            for (int iObject = 0; iObject < objectList.Count; iObject++)
                            {
                                XmlNode objectNode = objectList[iObject];
                                if (objectNode != null)
                                {
                                    String objectID = objectNode.Attributes["ID"] == null ? string.Empty : objectNode.Attributes["ID"].Value;
                                    String objectName = objectNode.Attributes["Name"] == null ? string.Empty : objectNode.Attributes["Name"].Value;
                                    String objectParentID = objectNode.Attributes["ParentID"] == null ? string.Empty : objectNode.Attributes["ParentID"].Value;
                                    String objectObjectType = objectNode.Attributes["ObjectType"] == null ? string.Empty : objectNode.Attributes["ObjectType"].Value;

                                    // Objects without an ID or a ParentID are dropped silently,
                                    // before any coordinate parsing.
                                    if (string.IsNullOrWhiteSpace(objectID) == true || string.IsNullOrWhiteSpace(objectParentID) == true) continue;

                                    String objectCenterLat = objectNode.Attributes["CenterLat"] == null ? string.Empty : objectNode.Attributes["CenterLat"].Value;
                                    String objectCenterLng = objectNode.Attributes["CenterLng"] == null ? string.Empty : objectNode.Attributes["CenterLng"].Value;
                                    String objectBoundLat = objectNode.Attributes["BoundLat"] == null ? string.Empty : objectNode.Attributes["BoundLat"].Value;
                                    String objectBoundLng = objectNode.Attributes["BoundLng"] == null ? string.Empty : objectNode.Attributes["BoundLng"].Value;

                                    String objectIsSelected = objectNode.Attributes["IsSelected"] == null ? string.Empty : objectNode.Attributes["IsSelected"].Value;
                                    String objectIsLocked = objectNode.Attributes["IsLocked"] == null ? string.Empty : objectNode.Attributes["IsLocked"].Value;

                                    String objectIsVisible = objectNode.Attributes["IsVisible"] == null ? string.Empty : objectNode.Attributes["IsVisible"].Value;

                                    String objectIsPinned = objectNode.Attributes["IsPinned"] == null ? string.Empty : objectNode.Attributes["IsPinned"].Value;
                                    String objectPinnedWidth = objectNode.Attributes["PinnedWidth"] == null ? string.Empty : objectNode.Attributes["PinnedWidth"].Value;
                                    String objectPinnedHeight = objectNode.Attributes["PinnedHeight"] == null ? string.Empty : objectNode.Attributes["PinnedHeight"].Value;

                                    String objectObjectX = objectNode.Attributes["ObjectX"] == null ? string.Empty : objectNode.Attributes["ObjectX"].Value;
                                    String objectObjectY = objectNode.Attributes["ObjectY"] == null ? string.Empty : objectNode.Attributes["ObjectY"].Value;
                                    String objectObjectWidth = objectNode.Attributes["ObjectWidth"] == null ? string.Empty : objectNode.Attributes["ObjectWidth"].Value;
                                    String objectObjectHeight = objectNode.Attributes["ObjectHeight"] == null ? string.Empty : objectNode.Attributes["ObjectHeight"].Value;

                                    String objectDescription = objectNode.Attributes["Description"] == null ? string.Empty : objectNode.Attributes["Description"].Value;

                                    // The four coordinate attributes are mandatory: if any of
                                    // CenterLat, CenterLng, BoundLat or BoundLng fails to parse,
                                    // the object is skipped without a message. double.TryParse
                                    // without a culture argument uses the current culture's number
                                    // format.
                                    double dCenterLat = 0;
                                    double dCenterLng = 0;
                                    if (double.TryParse(objectCenterLat, out dCenterLat) == false) continue;
                                    if (double.TryParse(objectCenterLng, out dCenterLng) == false) continue;

                                    double dBoundLat = 0;
                                    double dBoundLng = 0;
                                    if (double.TryParse(objectBoundLat, out dBoundLat) == false) continue;
                                    if (double.TryParse(objectBoundLng, out dBoundLng) == false) continue;

                                    PointLatLng centerLatLng = new PointLatLng(dCenterLat, dCenterLng);
                                    PointLatLng boundLatLng = new PointLatLng(dBoundLat, dBoundLng);

                                    // Selection state read from the file is handed to
                                    // AddGMapObject only for objects that reach the shared call
                                    // after the switch; the dedicated icon, polygon, building and
                                    // favorite-point paths do not receive it.
                                    bool bObjectIsSelected = false;
                                    if (objectIsSelected.ToUpper() == "true".ToUpper())
                                    {
                                        bObjectIsSelected = true;
                                    }



                                    // An ObjectType text that fails the EnableParseEnum check
                                    // skips the object before ParseEnum converts it, so ParseEnum
                                    // only sees text that passed the check.
                                    if (EnumUtil.EnableParseEnum<GMapObjectType>(objectObjectType) == false) continue;

                                    GMapObjectType objectType2 = EnumUtil.ParseEnum<GMapObjectType>(objectObjectType);

                                    bool bObjectIsLocked = false;
                                    if (objectIsLocked.ToUpper() == "true".ToUpper())
                                    {
                                        bObjectIsLocked = true;
                                    }

                                    // 기존에 Lock 한 맵 객체는 언로드할 수 없기 때문에 모두 강제 Unlock 한다.
                                    bObjectIsLocked = true;

                                    // Visibility follows the common flag rule and is passed to the
                                    // camera, icon, building and default constructors; sensor,
                                    // alarm, polygon and favorite-point objects are built without
                                    // it.
                                    bool bIsVisible = false;
                                    if (objectIsVisible.ToUpper() == "true".ToUpper())
                                    {
                                        bIsVisible = true;
                                    }

                                    // Pinned state is passed only to buildings and default
                                    // objects; the camera and icon constructors receive the
                                    // literal true in the slot where those two receive this flag.
                                    bool bIsPinned = false;
                                    if (objectIsPinned.ToUpper() == "true".ToUpper())
                                    {
                                        bIsPinned = true;
                                    }

                                    double dPinnedWidth = GMapConstSet.IconObjectDefaultWidth;
                                    double dPinnedHeight = GMapConstSet.IconObjectDefaultHeight;
                                    Double.TryParse(objectPinnedWidth, out dPinnedWidth);
                                    Double.TryParse(objectPinnedHeight, out dPinnedHeight);

                                    double dObjectX = 20;
                                    double dObjectY = 30;
                                    double dObjectWidth = GMapConstSet.IconObjectDefaultWidth;
                                    double dObjectHeight = GMapConstSet.IconObjectDefaultHeight;
                                    Double.TryParse(objectObjectX, out dObjectX);
                                    Double.TryParse(objectObjectY, out dObjectY);
                                    Double.TryParse(objectObjectWidth, out dObjectWidth);
                                    Double.TryParse(objectObjectHeight, out dObjectHeight);

                                    // Stays null unless a case creates an object. The icon,
                                    // polygon, building and favorite-point cases either continue
                                    // or break with it still null; a break lands in the null
                                    // branch below and shows the failure message. Example: a
                                    // Building object with no GMapBuilding child breaks here and
                                    // reports a creation failure.
                                    GMapObject gmapObject = null;

                                    switch (objectType2)
                                    {
                                        // The camera's display name is replaced with the unit
                                        // title of its channel, so the Name attribute is ignored
                                        // for cameras. Guid.Parse throws a FormatException for a
                                        // non-Guid ID; that exception leaves Load_Layers and is
                                        // caught in Load_Internal, which stops loading all
                                        // remaining layers and building layers.
                                        case GMapObjectType.Camera:
                                            {
                                                objectName = GMapCommonUtil.GetUnitTitle(m_DataCenter.GetChannel(Guid.Parse(objectID)));
                                                // The GMapCamera child is optional. Without it the
                                                // view flags stay false, the angle and ellipse
                                                // values stay 0 and the two distances keep the
                                                // GMapConstSet camera defaults, because the parsing
                                                // calls are inside the Count check.
                                                XmlNodeList cameraNodeList = objectNode.SelectNodes("GMapCamera");
                                                bool bIsSetAngleOfView = false;
                                                bool bIsVisibleCameraView = false;
                                                double dAngleEllipseLeft = 0;
                                                double dAngleEllipseTop = 0;
                                                double dAngleOfView = 0;
                                                double dDistanceXFromIcon = GMapConstSet.CameraViewDefaultDistanceXFromIcon;
                                                double dDistanceYFromIcon = GMapConstSet.CameraViewDefaultDistanceYFromIcon;

                                                if (cameraNodeList.Count > 0)
                                                {
                                                    // Only the first GMapCamera child is read; any
                                                    // further ones are ignored.
                                                    XmlNode cameraNode = cameraNodeList[0];
                                                    String sIsSetAngleOfView = cameraNode.Attributes["IsSetAngleOfView"] == null ? string.Empty : cameraNode.Attributes["IsSetAngleOfView"].Value;
                                                    String sAngleOfView = cameraNode.Attributes["AngleOfView"] == null ? string.Empty : cameraNode.Attributes["AngleOfView"].Value;
                                                    String sAngleEllipseLeft = cameraNode.Attributes["AngleEllipseLeft"] == null ? string.Empty : cameraNode.Attributes["AngleEllipseLeft"].Value;
                                                    String sAngleEllipseTop = cameraNode.Attributes["AngleEllipseTop"] == null ? string.Empty : cameraNode.Attributes["AngleEllipseTop"].Value;
                                                    String sDistanceXFromIcon = cameraNode.Attributes["DistanceXFromIcon"] == null ? string.Empty : cameraNode.Attributes["DistanceXFromIcon"].Value;
                                                    String sDistanceYFromIcon = cameraNode.Attributes["DistanceYFromIcon"] == null ? string.Empty : cameraNode.Attributes["DistanceYFromIcon"].Value;
                                                    String sIsVisibleCameraView = cameraNode.Attributes["IsVisibleCameraView"] == null ? string.Empty : cameraNode.Attributes["IsVisibleCameraView"].Value;
                                                    if (sIsVisibleCameraView.ToUpper() == "true".ToUpper())
                                                    {
                                                        bIsVisibleCameraView = true;
                                                    }

                                                    Double.TryParse(sAngleEllipseLeft, out dAngleEllipseLeft);
                                                    Double.TryParse(sAngleEllipseTop, out dAngleEllipseTop);
                                                    Double.TryParse(sAngleOfView, out dAngleOfView);
                                                    Double.TryParse(sDistanceXFromIcon, out dDistanceXFromIcon);
                                                    Double.TryParse(sDistanceYFromIcon, out dDistanceYFromIcon);

                                                    if (sIsSetAngleOfView.ToUpper() == "true".ToUpper())
                                                    {
                                                        bIsSetAngleOfView = true;
                                                    }
                                                }

                                                

                                                Guid cameraUuid = Guid.Empty;

                                                // The ID has already passed Guid.Parse above, so
                                                // this parse succeeds for any camera that reaches
                                                // this line.
                                                if (Guid.TryParse(objectID, out cameraUuid))
                                                {
                                                    CommonLib.Channels.Camera camera = m_DataCenter.GetChannel(cameraUuid) as CommonLib.Channels.Camera;

                                                    // A camera missing from DataCenter or not assigned
                                                    // according to IsUnitAssigned is skipped silently
                                                    // with continue, so no failure message is shown for
                                                    // it.
                                                    if (camera == null || !GMapCommonUtil.IsUnitAssigned(camera.Uuid))
                                                    {
                                                        continue;
                                                    }

                                                    

                                                    // When the looked-up object is a Camera but its
                                                    // ChannelType differs from Camera.CHANNEL_TYPE, no
                                                    // object is created, and the null check after the
                                                    // switch shows the failure message.
                                                    if (camera != null && camera.ChannelType == CommonLib.Channels.Camera.CHANNEL_TYPE)
                                                    {
                                                        // Network address and port come from the channel's
                                                        // NetInfo for the CMS address type, not from the
                                                        // XML; only the view and geometry values come from
                                                        // the file.
                                                        gmapObject = new GMapCamera(objectID, objectName, camera.NetInfo.GetAddress(ADDRESS_TYPE.CMS),
                                                            camera.NetInfo.GetPort(ADDRESS_TYPE.CMS), objectDescription, camera.ChannelSubType, bIsSetAngleOfView,
                                                            dAngleEllipseLeft, dAngleEllipseTop, dAngleOfView, bIsVisible, bIsVisibleCameraView,
                                                            bObjectIsLocked, true, dPinnedWidth, dPinnedHeight, dDistanceXFromIcon, dDistanceYFromIcon,
                                                            dObjectX, dObjectY, dObjectWidth, dObjectHeight);

                                                        gmapObject.ParentID = objectParentID;
                                                        gmapObject.Description = objectDescription;
                                                    }
                                                }
                                            }
                                            break;
                                        // Requires a GMapIcon child. Without one, the break leaves
                                        // the object null and the failure message appears. The
                                        // icon keeps the color as text, and is added through
                                        // AddIcon with its center and bound rather than through
                                        // AddGMapObject.
                                        case GMapObjectType.Icon:
                                            {
                                                XmlNodeList iconContentNodeList = objectNode.SelectNodes("GMapIcon");
                                                if (iconContentNodeList.Count <= 0) break;

                                                XmlNode iconNode = iconContentNodeList[0];
                                                String iconFileNameExt = iconNode.Attributes["FileNameExt"] == null ? string.Empty : iconNode.Attributes["FileNameExt"].Value;
                                                String iconText = iconNode.Attributes["Text"] == null ? string.Empty : iconNode.Attributes["Text"].Value;
                                                String iconTextSize = iconNode.Attributes["TextSize"] == null ? string.Empty : iconNode.Attributes["TextSize"].Value;
                                                String iconTextColor = iconNode.Attributes["TextColor"] == null ? string.Empty : iconNode.Attributes["TextColor"].Value;
                                                String iconIsVisibleText = iconNode.Attributes["IsVisibleText"] == null ? string.Empty : iconNode.Attributes["IsVisibleText"].Value;
                                                String iconTextAlign = iconNode.Attributes["TextAlign"] == null ? string.Empty : iconNode.Attributes["TextAlign"].Value;

                                                // The text size goes through TryParse into
                                                // dIconTextSize and is passed to the icon as is.
                                                double dIconTextSize = 12;
                                                Double.TryParse(iconTextSize, out dIconTextSize);

                                                System.Windows.Media.SolidColorBrush iconTextColorBrush = new System.Windows.Media.BrushConverter().ConvertFromString(iconTextColor) as System.Windows.Media.SolidColorBrush;

                                                bool bIconIsVisibleText = false;
                                                if (iconIsVisibleText.ToUpper() == "True".ToUpper())
                                                {
                                                    bIconIsVisibleText = true;
                                                }

                                                // TextAlign is matched case-insensitively against
                                                // five names and starts as Bottom, so a missing or
                                                // unrecognized value leaves Bottom. Example:
                                                // "center" becomes Center, "middle" stays Bottom.
                                                GMapTextPosition iconTextPosition = GMapTextPosition.Bottom;
                                                if (iconTextAlign.ToUpper() == "Left".ToUpper())
                                                {
                                                    iconTextPosition = GMapTextPosition.Left;
                                                }
                                                else if (iconTextAlign.ToUpper() == "Top".ToUpper())
                                                {
                                                    iconTextPosition = GMapTextPosition.Top;
                                                }
                                                else if (iconTextAlign.ToUpper() == "Right".ToUpper())
                                                {
                                                    iconTextPosition = GMapTextPosition.Right;
                                                }
                                                else if (iconTextAlign.ToUpper() == "Bottom".ToUpper())
                                                {
                                                    iconTextPosition = GMapTextPosition.Bottom;
                                                }
                                                else if (iconTextAlign.ToUpper() == "Center".ToUpper())
                                                {
                                                    iconTextPosition = GMapTextPosition.Center;
                                                }


                                                
                                                // The constructor receives the raw TextColor string
                                                // and the parsed size, alignment and visibility,
                                                // plus the object's parent ID as its last argument.
                                                GMapIcon icon = new GMapIcon(objectID, objectName, centerLatLng, iconText, dIconTextSize, iconTextColor,
                                                    bIconIsVisibleText, iconTextPosition, iconFileNameExt, objectDescription,
                                                    bIsVisible, bObjectIsLocked, true, dPinnedWidth, dPinnedHeight, dObjectX, dObjectY, dObjectWidth, dObjectHeight, objectParentID);

                                                icon.Description = objectDescription;

                                                gmapContainerControl.AddIcon(icon, centerLatLng, boundLatLng);
                                            }
                                            // continue skips the shared AddGMapObject and failure
                                            // check, since AddIcon already placed the icon.
                                            continue;
                                        // Requires a GMapPolygon child and a parseable
                                        // LineThicknessMiter. A bad thickness shows a message and
                                        // skips the whole polygon. The polygon is added empty, its
                                        // points are then fed one by one to the container's
                                        // CurrentPolygonControl, and LoadPolygonFinished is called
                                        // once all of them are in, so that order must be kept.
                                        case GMapObjectType.Polygon:
                                            {
                                                XmlNodeList polygonContentNodeList = objectNode.SelectNodes("GMapPolygon");
                                                if (polygonContentNodeList.Count <= 0) break;

                                                XmlNode polygonNode = polygonContentNodeList[0];
                                                String polygonLineThicknessMiter = polygonNode.Attributes["LineThicknessMiter"] == null ? string.Empty : polygonNode.Attributes["LineThicknessMiter"].Value;
                                                String polygonLineColor = polygonNode.Attributes["LineColor"] == null ? string.Empty : polygonNode.Attributes["LineColor"].Value;

                                                double dPolygonLineThicknessMiter = 10;
                                                if (Double.TryParse(polygonLineThicknessMiter, out dPolygonLineThicknessMiter) == false)
                                                {
                                                    MessageBox.Show("Error : Wrong Value - Polygon LineThicknessMiter");
                                                    continue;
                                                }

                                                System.Windows.Media.SolidColorBrush polygonLineColorBrush = new System.Windows.Media.BrushConverter().ConvertFromString(polygonLineColor) as System.Windows.Media.SolidColorBrush;

                                                // Constructed with an empty point list; the points
                                                // are not passed here but added to the control
                                                // afterwards.
                                                GMapPolygon newPolygon = new GMapPolygon(objectID, objectName, polygonLineColor, dPolygonLineThicknessMiter, new List<PointLatLng>(),
                                                    objectParentID, true);

                                                newPolygon.Description = objectDescription;

                                                // CurrentPolygonControl is read after this call for
                                                // every point below.
                                                gmapContainerControl.AddPolygon(newPolygon);

                                                List<PointLatLng> currentPointList = new List<PointLatLng>();

                                                // Points are taken in document order, and that order
                                                // is the order in which AddPoint receives them.
                                                XmlNodeList polygonPointNodeList = polygonNode.SelectNodes("Point");

                                                for (int iPolygonPoint = 0; iPolygonPoint < polygonPointNodeList.Count; iPolygonPoint++)
                                                {
                                                    XmlNode polygonPointNode = polygonPointNodeList[iPolygonPoint];

                                                    String polygonPointLat = polygonPointNode.Attributes["Lat"] == null ? string.Empty : polygonPointNode.Attributes["Lat"].Value;
                                                    String polygonPointLng = polygonPointNode.Attributes["Lng"] == null ? string.Empty : polygonPointNode.Attributes["Lng"].Value;

                                                    double dPolygonPointLat = 0;
                                                    double dPolygonPointLng = 0;
                                                    // A bad point shows a message and skips only that
                                                    // point. Example: four Point elements with one
                                                    // unparseable Lat give a polygon of three points and
                                                    // one message box.
                                                    if (double.TryParse(polygonPointLat, out dPolygonPointLat) == false)
                                                    {
                                                        MessageBox.Show("Error : Wrong Value - Polygon Lat");
                                                        continue;
                                                    }
                                                    if (double.TryParse(polygonPointLng, out dPolygonPointLng) == false)
                                                    {
                                                        MessageBox.Show("Error : Wrong Value - Polygon Lng");
                                                        continue;
                                                    }

                                                    gmapContainerControl.CurrentPolygonControl.AddPoint(new PointLatLng(dPolygonPointLat, dPolygonPointLng));
                                                    currentPointList.Add(new PointLatLng(dPolygonPointLat, dPolygonPointLng));
                                                }

                                                // Called once after the point loop, even when every
                                                // point was rejected.
                                                gmapContainerControl.LoadPolygonFinished(newPolygon);
                                            }
                                            continue;
                                        // Requires a GMapBuilding child. The building is placed
                                        // through AddGMapObject with type Building and selection
                                        // true, regardless of IsSelected, and the returned control
                                        // is then registered through AddBuilding. Load_Buildings
                                        // runs after this method and only updates building layer
                                        // controls that are already in the container's list by ID.
                                        case GMapObjectType.Building:
                                            {
                                                XmlNodeList buildingContentNodeList = objectNode.SelectNodes("GMapBuilding");
                                                if (buildingContentNodeList.Count <= 0) break;

                                                XmlNode buildingNode = buildingContentNodeList[0];
                                                String linkedBuildingLayerControlID = buildingNode.Attributes["LinkedBuildingLayerControlID"] == null ? string.Empty : buildingNode.Attributes["LinkedBuildingLayerControlID"].Value;
                                                String buildingRotateAngle = buildingNode.Attributes["RotateAngle"] == null ? string.Empty : buildingNode.Attributes["RotateAngle"].Value;
                                                String buildingFileNameExt = buildingNode.Attributes["FileNameExt"] == null ? string.Empty : buildingNode.Attributes["FileNameExt"].Value;
                                                String buildingPredefinedIconFileNameExtOnly = buildingNode.Attributes["PredefinedIconFileNameExtOnly"] == null ? string.Empty : buildingNode.Attributes["PredefinedIconFileNameExtOnly"].Value;
                                                String buildingIsUsePredefinedIconFile = buildingNode.Attributes["IsUsePredefinedIconFile"] == null ? string.Empty : buildingNode.Attributes["IsUsePredefinedIconFile"].Value;
                                                String buildingTextSize = buildingNode.Attributes["TextSize"] == null ? string.Empty : buildingNode.Attributes["TextSize"].Value;
                                                String buildingTextColor = buildingNode.Attributes["TextColor"] == null ? string.Empty : buildingNode.Attributes["TextColor"].Value;
                                                String buildingIsVisibleText = buildingNode.Attributes["IsVisibleText"] == null ? string.Empty : buildingNode.Attributes["IsVisibleText"].Value;
                                                String buildingTextAlign = buildingNode.Attributes["TextAlign"] == null ? string.Empty : buildingNode.Attributes["TextAlign"].Value;
                                                String buildingDescription = buildingNode.Attributes["Description"] == null ? string.Empty : buildingNode.Attributes["Description"].Value;

                                                // Text size and rotation both go through TryParse
                                                // before reaching the building constructor.
                                                double dBuildingTextSize = 12;
                                                Double.TryParse(buildingTextSize, out dBuildingTextSize);

                                                double dBuildingRotateAngle = 0;
                                                Double.TryParse(buildingRotateAngle, out dBuildingRotateAngle);

                                                System.Windows.Media.SolidColorBrush buildingTextColorBrush = new System.Windows.Media.BrushConverter().ConvertFromString(buildingTextColor) as System.Windows.Media.SolidColorBrush;

                                                bool bBuildingIsVisibleText = false;
                                                if (buildingIsVisibleText.ToUpper() == "True".ToUpper())
                                                {
                                                    bBuildingIsVisibleText = true;
                                                }

                                                // Same five-way alignment mapping as for icons,
                                                // starting from Bottom.
                                                GMapTextPosition buildingTextPosition = GMapTextPosition.Bottom;
                                                if (buildingTextAlign.ToUpper() == "Left".ToUpper())
                                                {
                                                    buildingTextPosition = GMapTextPosition.Left;
                                                }
                                                else if (buildingTextAlign.ToUpper() == "Top".ToUpper())
                                                {
                                                    buildingTextPosition = GMapTextPosition.Top;
                                                }
                                                else if (buildingTextAlign.ToUpper() == "Right".ToUpper())
                                                {
                                                    buildingTextPosition = GMapTextPosition.Right;
                                                }
                                                else if (buildingTextAlign.ToUpper() == "Bottom".ToUpper())
                                                {
                                                    buildingTextPosition = GMapTextPosition.Bottom;
                                                }
                                                else if (buildingTextAlign.ToUpper() == "Center".ToUpper())
                                                {
                                                    buildingTextPosition = GMapTextPosition.Center;
                                                }

                                                // Chooses between the predefined icon file name and
                                                // the FileNameExt file, following the common flag
                                                // rule.
                                                bool bBuildingIsUsePredefinedFile = false;
                                                if (buildingIsUsePredefinedIconFile.ToUpper() == "True".ToUpper())
                                                {
                                                    bBuildingIsUsePredefinedFile = true;
                                                }


                                                

                                                gmapObject = new GMapBuilding(objectID, objectName, linkedBuildingLayerControlID, dBuildingRotateAngle, dBuildingTextSize,
                                                    buildingTextColor, bBuildingIsVisibleText, buildingTextPosition, buildingFileNameExt,
                                                    buildingPredefinedIconFileNameExtOnly, bBuildingIsUsePredefinedFile, objectDescription,
                                                    bIsVisible, bObjectIsLocked, bIsPinned, dPinnedWidth, dPinnedHeight,
                                                    dObjectX, dObjectY, dObjectWidth, dObjectHeight, objectParentID);

                                                // The "as" cast means a control of another class
                                                // yields null here.
                                                BuildingControl buildingControl = gmapContainerControl.AddGMapObject(gmapObject, centerLatLng, boundLatLng,
                                                    GMapObjectType.Building, true) as BuildingControl;

                                                gmapObject.Description = objectDescription;
                                                gmapContainerControl.AddBuilding(buildingControl, false);
                                            }
                                            // continue skips the shared add below, since the
                                            // building was already added twice-step through
                                            // AddGMapObject and AddBuilding.
                                            continue;
                                        // Requires a GMapFavoritePoint child and uses only its
                                        // Text. Size 12, color "#FF000000" and visible text are
                                        // passed as literals. The center is converted to a local
                                        // point with the map's current view, so the result depends
                                        // on the zoom and position the map has at this moment of
                                        // the load.
                                        case GMapObjectType.FavoritePoint:
                                            {
                                                XmlNodeList ffavoritepointContentNodeList = objectNode.SelectNodes("GMapFavoritePoint");
                                                if (ffavoritepointContentNodeList.Count <= 0) break;

                                                XmlNode favoritepointNode = ffavoritepointContentNodeList[0];
                                                String favoritepointText = favoritepointNode.Attributes["Text"] == null ? string.Empty : favoritepointNode.Attributes["Text"].Value;
                                                String favoritepointTextSize = favoritepointNode.Attributes["TextSize"] == null ? string.Empty : favoritepointNode.Attributes["TextSize"].Value;
                                                String favoritepointTextColor = favoritepointNode.Attributes["TextColor"] == null ? string.Empty : favoritepointNode.Attributes["TextColor"].Value;
                                                String favoritepointIsVisibleText = favoritepointNode.Attributes["IsVisibleText"] == null ? string.Empty : favoritepointNode.Attributes["IsVisibleText"].Value;

                                                // The conversion uses the map as it is during
                                                // loading, before GoHome moves it.
                                                Point point = gmapControl.FromLatLngToLocal(centerLatLng);

                                                GMapFavoritePoint newFavioritePoint = new GMapFavoritePoint(objectID, objectName, centerLatLng, favoritepointText, 12, "#FF000000", true);
                                                newFavioritePoint.Description = objectDescription;
                                                gmapContainerControl.AddFavoritePoint(newFavioritePoint, new Point(point.X, point.Y));
                                            }
                                            continue;
                                        // The ID must parse as a Guid and name a Sensor channel
                                        // that is assigned. A non-Guid ID or a wrong ChannelType
                                        // leaves the object null and shows the failure message; a
                                        // missing or unassigned sensor is skipped silently. Unlike
                                        // cameras, the Name attribute is kept.
                                        case GMapObjectType.Sensor:
                                            {
                                                Guid sensorUuid = Guid.Empty;

                                                if (Guid.TryParse(objectID, out sensorUuid))
                                                {
                                                    CommonLib.Channels.Sensor sensor = m_DataCenter.GetChannel(sensorUuid) as CommonLib.Channels.Sensor;

                                                    if (sensor == null || !GMapCommonUtil.IsUnitAssigned(sensor.Uuid))
                                                    {
                                                        continue;
                                                    }

                                                    if (sensor != null && sensor.ChannelType == CommonLib.Channels.Sensor.CHANNEL_TYPE)
                                                    {
                                                        // Only ID, name, type, description and channel
                                                        // sub-type are passed; geometry comes from the
                                                        // shared AddGMapObject call below.
                                                        gmapObject = new GMapAlarmIn(objectID, objectName, objectType2, objectDescription, sensor.ChannelSubType);
                                                        gmapObject.ParentID = objectParentID;
                                                    }
                                                }
                                            }
                                            break;
                                        // Same rules as sensors but for Relay channels, producing
                                        // a GMapAlarmOut: a non-Guid ID or wrong type fails with a
                                        // message, a missing or unassigned relay is skipped
                                        // silently.
                                        case GMapObjectType.Alarm:
                                            {
                                                Guid alarmUuid = Guid.Empty;

                                                if (Guid.TryParse(objectID, out alarmUuid))
                                                {
                                                    CommonLib.Channels.Relay relay = m_DataCenter.GetChannel(alarmUuid) as CommonLib.Channels.Relay;

                                                    if (relay == null || !GMapCommonUtil.IsUnitAssigned(relay.Uuid))
                                                    {
                                                        continue;
                                                    }

                                                    if (relay != null && relay.ChannelType == CommonLib.Channels.Relay.CHANNEL_TYPE)
                                                    {
                                                        gmapObject = new GMapAlarmOut(objectID, objectName, objectType2, objectDescription, relay.ChannelSubType);
                                                        gmapObject.ParentID = objectParentID;
                                                    }
                                                }
                                            }
                                            break;
                                        // Every parsed type without its own case becomes a generic
                                        // GMapUIObject carrying visibility, pin and size values
                                        // from the file.
                                        default:
                                            gmapObject = new GMapUIObject(objectID, objectName, objectType2, objectDescription, objectParentID,
                                                bIsVisible, bObjectIsLocked, bIsPinned, dPinnedWidth, dPinnedHeight,
                                                dObjectX, dObjectY, dObjectWidth, dObjectHeight);

                                            gmapObject.ParentID = objectParentID;
                                            gmapObject.Description = objectDescription;
                                            break;
                                    }

                                    // Reached only by cases that break. AddGMapObject places the
                                    // object at its center and bound with the file's selection
                                    // state.
                                    if (gmapObject != null)
                                    {
                                        GMapObjectControl control = gmapContainerControl.AddGMapObject(gmapObject, centerLatLng, boundLatLng, objectType2, bObjectIsSelected);
                                        // GetType() == typeof is an exact match, so a subclass of
                                        // CameraIconControl would not start its view. The cast to
                                        // GMapCamera holds because only the camera case produces a
                                        // CameraIconControl-bearing object here.
                                        if (control.GetType() == typeof(CameraIconControl) && ((GMapCamera)gmapObject).IsVisibleCameraView)
                                        {
                                            ((CameraIconControl)control).InitializeCameraViewMediaOpen();
                                        }
                                    }
                                    else
                                    {
                                        // The failure text comes from the language table by key,
                                        // so it follows the current UI language, unlike the
                                        // literal English message in Load_Buildings.
                                        MessageBox.Show(CommonLib.Language.GetInstance().GetText("IDS_CMS_FAIL_CREATE_OBJECT"));
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Reached after all layers; returns true whether or not any layer or object was
            // loaded.
            LogManager.OutputDebugString(4, this, "Gmap Load_Layers 종료 ", SUB_LOG_TYPE.MAIN_LOG_CONTROL);
            return true;
        }


        /// <summary>
        /// Fills building layer controls that already exist in the container with the geometry,
        /// floors and floor objects stored in the file. A GMapBuildingLayer needs ObjectType
        /// BuildingLayer, a non-blank ID and four parseable coordinates. A layer whose ID matches
        /// no existing control is ignored together with its floors. Always returns true; exceptions
        /// propagate to Load_Internal.
        /// </summary>
        private bool Load_Buildings(XmlDocument xmlDoc)
        {
            // Only direct children of the GMapControl root are considered, matching the path used
            // for normal layers.
            XmlNodeList buildingLayerList = xmlDoc.SelectNodes("/GMapControl/GMapBuildingLayer");
            if (buildingLayerList != null)
            {
                for (int iLayer = 0; iLayer < buildingLayerList.Count; iLayer++)
                {
                    XmlNode layerNode = buildingLayerList[iLayer];
                    if (layerNode != null)
                    {
                        String layerID = layerNode.Attributes["ID"] == null ? string.Empty : layerNode.Attributes["ID"].Value;
                        String layerName = layerNode.Attributes["Name"] == null ? string.Empty : layerNode.Attributes["Name"].Value;
                        String layerParentID = layerNode.Attributes["ParentID"] == null ? string.Empty : layerNode.Attributes["ParentID"].Value;
                        String layerObjectType = layerNode.Attributes["ObjectType"] == null ? string.Empty : layerNode.Attributes["ObjectType"].Value;
                        String layerCenterLat = layerNode.Attributes["CenterLat"] == null ? string.Empty : layerNode.Attributes["CenterLat"].Value;
                        String layerCenterLng = layerNode.Attributes["CenterLng"] == null ? string.Empty : layerNode.Attributes["CenterLng"].Value;
                        String layerBoundLat = layerNode.Attributes["BoundLat"] == null ? string.Empty : layerNode.Attributes["BoundLat"].Value;
                        String layerBoundLng = layerNode.Attributes["BoundLng"] == null ? string.Empty : layerNode.Attributes["BoundLng"].Value;
                        String layerLinkedBuildingControlID = layerNode.Attributes["LinkedBuildingControlID"] == null ? string.Empty : layerNode.Attributes["LinkedBuildingControlID"].Value;
                        String layerRotateAngle = layerNode.Attributes["RotateAngle"] == null ? string.Empty : layerNode.Attributes["RotateAngle"].Value;
                        String layerIsVisible = layerNode.Attributes["IsVisible"] == null ? string.Empty : layerNode.Attributes["IsVisible"].Value;
                        String layerDescription = layerNode.Attributes["Description"] == null ? string.Empty : layerNode.Attributes["Description"].Value;

                        bool bAdded = false;
                        if (layerIsVisible.ToUpper() == "true".ToUpper())
                        {
                            bAdded = true;
                        }

                        // Type and ID are checked after the attributes are read, so a non-building
                        // element is only skipped at this point.
                        if (layerObjectType.ToUpper() != GMapObjectType.BuildingLayer.ToString().ToUpper()) continue;
                        if (string.IsNullOrWhiteSpace(layerID) == true) continue;

                        // RotateAngle goes through TryParse without a skip, unlike the four
                        // coordinates below, which skip the layer when they fail.
                        double dRotateAngle = 0;
                        Double.TryParse(layerRotateAngle, out dRotateAngle);

                        double dCenterLat = 0;
                        double dCenterLng = 0;
                        if (double.TryParse(layerCenterLat, out dCenterLat) == false) continue;
                        if (double.TryParse(layerCenterLng, out dCenterLng) == false) continue;

                        double dBoundLat = 0;
                        double dBoundLng = 0;
                        if (double.TryParse(layerBoundLat, out dBoundLat) == false) continue;
                        if (double.TryParse(layerBoundLng, out dBoundLng) == false) continue;

                        PointLatLng centerLatLng = new PointLatLng(dCenterLat, dCenterLng);
                        PointLatLng boundLatLng = new PointLatLng(dBoundLat, dBoundLng);

                        BuildingLayerControl curBuildingLayerControl = null;
                        List<BuildingLayerControl> buildingLayerControlList = gmapContainerControl.BuildingLayerControlList;
                        // Linear search with a case-insensitive ID comparison; the first match
                        // wins. Example: file ID "b1" matches a control whose ID is "B1".
                        for (int iBuildingLayerControl = 0; iBuildingLayerControl < buildingLayerControlList.Count; iBuildingLayerControl++)
                        {
                            if (buildingLayerControlList[iBuildingLayerControl].ID.ToUpper() == layerID.ToUpper())
                            {
                                curBuildingLayerControl = buildingLayerControlList[iBuildingLayerControl];
                                break;
                            }
                        }

                        if (curBuildingLayerControl != null)
                        {
                            // Existing floors are cleared before the new geometry is set, so
                            // floors from the file replace rather than add to what the control
                            // held.
                            curBuildingLayerControl.ClearFloor();

                            curBuildingLayerControl.CenterLatLng = centerLatLng;
                            curBuildingLayerControl.BoundLatLng = boundLatLng;
                            curBuildingLayerControl.RotateAngle = dRotateAngle;

                            // Called after center, bound and angle are all assigned, so the
                            // recomputed rectangle uses the values from the file.
                            curBuildingLayerControl.UpdateGMapObjectRect();

                            curBuildingLayerControl.Description = layerDescription;

                            // AddFloor and the floor objects' AddGMapObject calls below receive no
                            // layer reference, so this call must come before the floor loop and
                            // keep its place when editing.
                            gmapContainerControl.ChangeBuildingLayerEditMode(curBuildingLayerControl.ID, "");

                            XmlNodeList floorLayerList = layerNode.SelectNodes("GMapFloorLayer");

                            // Only direct GMapFloorLayer children are loaded, in document order.
                            for (int iFloor = 0; iFloor < floorLayerList.Count; iFloor++)
                            {
                                XmlNode floorNode = floorLayerList[iFloor];
                                if (floorNode != null)
                                {
                                    String floorID = floorNode.Attributes["ID"] == null ? string.Empty : floorNode.Attributes["ID"].Value;
                                    String floorName = floorNode.Attributes["Name"] == null ? string.Empty : floorNode.Attributes["Name"].Value;
                                    String floorParentID = floorNode.Attributes["ParentID"] == null ? string.Empty : floorNode.Attributes["ParentID"].Value;
                                    String floorObjectType = floorNode.Attributes["ObjectType"] == null ? string.Empty : floorNode.Attributes["ObjectType"].Value;
                                    String floorCenterLat = floorNode.Attributes["CenterLat"] == null ? string.Empty : floorNode.Attributes["CenterLat"].Value;
                                    String floorCenterLng = floorNode.Attributes["CenterLng"] == null ? string.Empty : floorNode.Attributes["CenterLng"].Value;
                                    String floorBoundLat = floorNode.Attributes["BoundLat"] == null ? string.Empty : floorNode.Attributes["BoundLat"].Value;
                                    String floorBoundLng = floorNode.Attributes["BoundLng"] == null ? string.Empty : floorNode.Attributes["BoundLng"].Value;
                                    String floorBackImageFileNameExtOnly = floorNode.Attributes["BackImageFileNameExtOnly"] == null ? string.Empty : floorNode.Attributes["BackImageFileNameExtOnly"].Value;
                                    String floorBackImageRotateAngle = floorNode.Attributes["BackImageRotateAngle"] == null ? string.Empty : floorNode.Attributes["BackImageRotateAngle"].Value;
                                    String floorDescription = floorNode.Attributes["Description"] == null ? string.Empty : floorNode.Attributes["Description"].Value;

                                    bool isDefaultFloor = false;
                                    String floorIsDefaultFloor = floorNode.Attributes["IsDefaultFloor"] == null ? String.Empty : floorNode.Attributes["IsDefaultFloor"].Value;
                                    // Equivalent to the common flag rule: any letter case of
                                    // "true" makes this the default floor.
                                    if (floorIsDefaultFloor.ToUpper() == "TRUE")
                                    {
                                        isDefaultFloor = true;
                                    }

                                    String floorIsVisible = floorNode.Attributes["IsVisible"] == null ? string.Empty : floorNode.Attributes["IsVisible"].Value;
                                    bool bFloorIsVisible = false;
                                    if (floorIsVisible.ToUpper() == "true".ToUpper())
                                    {
                                        bFloorIsVisible = true;
                                    }

                                    double dFloorCenterLat = 0;
                                    double dFloorCenterLng = 0;
                                    // A floor needs all four coordinates and a parseable
                                    // BackImageRotateAngle. Example: a floor whose
                                    // BackImageRotateAngle attribute is missing is skipped
                                    // together with all of its objects, with no message.
                                    if (double.TryParse(floorCenterLat, out dFloorCenterLat) == false) continue;
                                    if (double.TryParse(floorCenterLng, out dFloorCenterLng) == false) continue;

                                    double dFloorBoundLat = 0;
                                    double dFloorBoundLng = 0;
                                    if (double.TryParse(floorBoundLat, out dFloorBoundLat) == false) continue;
                                    if (double.TryParse(floorBoundLng, out dFloorBoundLng) == false) continue;

                                    PointLatLng floorCenterLatLng = new PointLatLng(dFloorCenterLat, dFloorCenterLng);
                                    PointLatLng floorBoundLatLng = new PointLatLng(dFloorBoundLat, dFloorBoundLng);

                                    double dFloorBackImageRotateAngle = 0;
                                    if (double.TryParse(floorBackImageRotateAngle, out dFloorBackImageRotateAngle) == false) continue;

                                    // The floor is typed as FloorLayer and carries its parent ID,
                                    // back image file name and rotation.
                                    GMapFloorLayer newGmapFloor = new GMapFloorLayer(floorID, floorName, floorCenterLatLng, floorBoundLatLng, floorDescription, 
                                        floorBackImageFileNameExtOnly, dFloorBackImageRotateAngle, GMapObjectType.FloorLayer, floorParentID, bFloorIsVisible);

                                    newGmapFloor.Description = floorDescription;
                                    // The default-floor flag is written straight to the field
                                    // after construction rather than through the constructor.
                                    newGmapFloor.m_bIsDefaultFloor = isDefaultFloor;

                                    // Added before its objects are read, so the floor exists in
                                    // the container when its objects are placed.
                                    gmapContainerControl.AddFloor(newGmapFloor);


                                    // Direct GMapObject children of the floor only; objects nested
                                    // deeper are ignored.
                                    XmlNodeList objectList = floorNode.SelectNodes("GMapObject");
                                    if (objectList != null)
                                    {
                                        for (int iObject = 0; iObject < objectList.Count; iObject++)
                                        {
                                            XmlNode objectNode = objectList[iObject];
                                            if (objectNode != null)
                                            {
                                                String objectID = objectNode.Attributes["ID"] == null ? string.Empty : objectNode.Attributes["ID"].Value;
                                                String objectName = objectNode.Attributes["Name"] == null ? string.Empty : objectNode.Attributes["Name"].Value;
                                                String objectParentID = objectNode.Attributes["ParentID"] == null ? string.Empty : objectNode.Attributes["ParentID"].Value;
                                                String objectObjectType = objectNode.Attributes["ObjectType"] == null ? string.Empty : objectNode.Attributes["ObjectType"].Value;

                                                if (string.IsNullOrWhiteSpace(objectID) == true || string.IsNullOrWhiteSpace(objectParentID) == true) continue;

                                                String objectCenterLat = objectNode.Attributes["CenterLat"] == null ? string.Empty : objectNode.Attributes["CenterLat"].Value;
                                                String objectCenterLng = objectNode.Attributes["CenterLng"] == null ? string.Empty : objectNode.Attributes["CenterLng"].Value;
                                                String objectBoundLat = objectNode.Attributes["BoundLat"] == null ? string.Empty : objectNode.Attributes["BoundLat"].Value;
                                                String objectBoundLng = objectNode.Attributes["BoundLng"] == null ? string.Empty : objectNode.Attributes["BoundLng"].Value;

                                                String objectIsSelected = objectNode.Attributes["IsSelected"] == null ? string.Empty : objectNode.Attributes["IsSelected"].Value;
                                                String objectIsLocked = objectNode.Attributes["IsLocked"] == null ? string.Empty : objectNode.Attributes["IsLocked"].Value;
                                                String objectIsVisible = objectNode.Attributes["IsVisible"] == null ? string.Empty : objectNode.Attributes["IsVisible"].Value;

                                                String objectIsPinned = objectNode.Attributes["IsPinned"] == null ? string.Empty : objectNode.Attributes["IsPinned"].Value;
                                                String objectPinnedWidth = objectNode.Attributes["PinnedWidth"] == null ? string.Empty : objectNode.Attributes["PinnedWidth"].Value;
                                                String objectPinnedHeight = objectNode.Attributes["PinnedHeight"] == null ? string.Empty : objectNode.Attributes["PinnedHeight"].Value;

                                                String objectObjectX = objectNode.Attributes["ObjectX"] == null ? string.Empty : objectNode.Attributes["ObjectX"].Value;
                                                String objectObjectY = objectNode.Attributes["ObjectY"] == null ? string.Empty : objectNode.Attributes["ObjectY"].Value;
                                                String objectObjectWidth = objectNode.Attributes["ObjectWidth"] == null ? string.Empty : objectNode.Attributes["ObjectWidth"].Value;
                                                String objectObjectHeight = objectNode.Attributes["ObjectHeight"] == null ? string.Empty : objectNode.Attributes["ObjectHeight"].Value;

                                                String objectDescription = objectNode.Attributes["Description"] == null ? string.Empty : objectNode.Attributes["Description"].Value;

                                                // These assignments reuse the layer-level coordinate
                                                // variables. The layer's values have already been
                                                // applied to its control, so overwriting them per
                                                // object does not change the layer.
                                                dCenterLat = 0;
                                                dCenterLng = 0;
                                                if (double.TryParse(objectCenterLat, out dCenterLat) == false) continue;
                                                if (double.TryParse(objectCenterLng, out dCenterLng) == false) continue;

                                                dBoundLat = 0;
                                                dBoundLng = 0;
                                                if (double.TryParse(objectBoundLat, out dBoundLat) == false) continue;
                                                if (double.TryParse(objectBoundLng, out dBoundLng) == false) continue;

                                                centerLatLng = new PointLatLng(dCenterLat, dCenterLng);
                                                boundLatLng = new PointLatLng(dBoundLat, dBoundLng);

                                                bool bObjectIsSelected = false;
                                                if (objectIsSelected.ToUpper() == "true".ToUpper())
                                                {
                                                    bObjectIsSelected = true;
                                                }

                                                // Same type check as for normal-layer objects: an
                                                // ObjectType failing EnableParseEnum skips the
                                                // object silently.
                                                if (EnumUtil.EnableParseEnum<GMapObjectType>(objectObjectType) == false) continue;

                                                GMapObjectType objectType2 = EnumUtil.ParseEnum<GMapObjectType>(objectObjectType);

                                                bool bObjectIsLocked = false;
                                                if (objectIsLocked.ToUpper() == "true".ToUpper())
                                                {
                                                    bObjectIsLocked = true;
                                                }

                                                // 기존에 Lock 한 맵 객체는 언로드할 수 없기 때문에 모두 강제 Unlock 한다.
                                                bObjectIsLocked = true;

                                                bool bIsVisible = false;
                                                if (objectIsVisible.ToUpper() == "true".ToUpper())
                                                {
                                                    bIsVisible = true;
                                                }

                                                bool bIsPinned = false;
                                                if (objectIsPinned.ToUpper() == "true".ToUpper())
                                                {
                                                    bIsPinned = true;
                                                }

                                                double dPinnedWidth = GMapConstSet.IconObjectDefaultWidth;
                                                double dPinnedHeight = GMapConstSet.IconObjectDefaultHeight;
                                                Double.TryParse(objectPinnedWidth, out dPinnedWidth);
                                                Double.TryParse(objectPinnedHeight, out dPinnedHeight);

                                                double dObjectX = 20;
                                                double dObjectY = 30;
                                                double dObjectWidth = GMapConstSet.IconObjectDefaultWidth;
                                                double dObjectHeight = GMapConstSet.IconObjectDefaultHeight;
                                                Double.TryParse(objectObjectX, out dObjectX);
                                                Double.TryParse(objectObjectY, out dObjectY);
                                                Double.TryParse(objectObjectWidth, out dObjectWidth);
                                                Double.TryParse(objectObjectHeight, out dObjectHeight);

                                                // Starts null, and the null branch after the switch
                                                // reports a failure; cases that continue never reach
                                                // that branch.
                                                GMapObject object2 = null;

                                                switch (objectType2)
                                                {
                                                    // Differs from the normal-layer camera case: the
                                                    // Name attribute is kept, no IsUnitAssigned check is
                                                    // made and a non-Guid ID does not throw. When no
                                                    // matching Camera channel is found, a camera is
                                                    // still built with an empty address, port 5600 and
                                                    // sub-type 0, so every floor camera with parseable
                                                    // coordinates is created.
                                                    case GMapObjectType.Camera:
                                                        {
                                                            XmlNodeList cameraNodeList = objectNode.SelectNodes("GMapCamera");
                                                            bool bIsSetAngleOfView = false;
                                                            bool bIsVisibleCameraView = false;
                                                            double dAngleEllipseLeft = 0;
                                                            double dAngleEllipseTop = 0;
                                                            double dAngleOfView = 0;
                                                            double dDistanceXFromIcon = GMapConstSet.CameraViewDefaultDistanceXFromIcon;
                                                            double dDistanceYFromIcon = GMapConstSet.CameraViewDefaultDistanceYFromIcon;

                                                            // As for normal-layer cameras, the GMapCamera child
                                                            // is optional and only its first occurrence is read.
                                                            if (cameraNodeList.Count > 0)
                                                            {
                                                                XmlNode cameraNode = cameraNodeList[0];
                                                                String sIsSetAngleOfView = cameraNode.Attributes["IsSetAngleOfView"] == null ? string.Empty : cameraNode.Attributes["IsSetAngleOfView"].Value;
                                                                String sAngleOfView = cameraNode.Attributes["AngleOfView"] == null ? string.Empty : cameraNode.Attributes["AngleOfView"].Value;
                                                                String sAngleEllipseLeft = cameraNode.Attributes["AngleEllipseLeft"] == null ? string.Empty : cameraNode.Attributes["AngleEllipseLeft"].Value;
                                                                String sAngleEllipseTop = cameraNode.Attributes["AngleEllipseTop"] == null ? string.Empty : cameraNode.Attributes["AngleEllipseTop"].Value;
                                                                String sDistanceXFromIcon = cameraNode.Attributes["DistanceXFromIcon"] == null ? string.Empty : cameraNode.Attributes["DistanceXFromIcon"].Value;
                                                                String sDistanceYFromIcon = cameraNode.Attributes["DistanceYFromIcon"] == null ? string.Empty : cameraNode.Attributes["DistanceYFromIcon"].Value;
                                                                String sIsVisibleCameraView = cameraNode.Attributes["IsVisibleCameraView"] == null ? string.Empty : cameraNode.Attributes["IsVisibleCameraView"].Value;
                                                                if (sIsVisibleCameraView.ToUpper() == "true".ToUpper())
                                                                {
                                                                    bIsVisibleCameraView = true;
                                                                }

                                                                Double.TryParse(sAngleEllipseLeft, out dAngleEllipseLeft);
                                                                Double.TryParse(sAngleEllipseTop, out dAngleEllipseTop);
                                                                Double.TryParse(sAngleOfView, out dAngleOfView);
                                                                Double.TryParse(sDistanceXFromIcon, out dDistanceXFromIcon);
                                                                Double.TryParse(sDistanceYFromIcon, out dDistanceYFromIcon);

                                                                if (sIsSetAngleOfView.ToUpper() == "true".ToUpper())
                                                                {
                                                                    bIsSetAngleOfView = true;
                                                                }
                                                            }

                                                            // Set only when a Camera channel of the expected
                                                            // type is found; otherwise the fallback below runs.
                                                            bool bCameraAdded = false;
                                                            Guid cameraUuid = Guid.Empty;

                                                            if (Guid.TryParse(objectID, out cameraUuid))
                                                            {
                                                                CommonLib.Channels.Camera camera = m_DataCenter.GetChannel(cameraUuid) as CommonLib.Channels.Camera;



                                                                if (camera != null && camera.ChannelType == CommonLib.Channels.Camera.CHANNEL_TYPE)
                                                                {
                                                                    object2 = new GMapCamera(objectID, objectName, camera.NetInfo.GetAddress(ADDRESS_TYPE.CMS),
                                                                        camera.NetInfo.GetPort(ADDRESS_TYPE.CMS), objectDescription, camera.ChannelSubType, bIsSetAngleOfView,
                                                                        dAngleEllipseLeft, dAngleEllipseTop, dAngleOfView, bIsVisible, bIsVisibleCameraView,
                                                                        bObjectIsLocked, true, dPinnedWidth, dPinnedHeight, dDistanceXFromIcon, dDistanceYFromIcon,
                                                                        dObjectX, dObjectY, dObjectWidth, dObjectHeight);

                                                                    object2.ParentID = objectParentID;
                                                                    object2.Description = objectDescription;

                                                                    bCameraAdded = true;
                                                                }
                                                            }

                                                            // Fallback for a non-Guid ID, a missing channel or a
                                                            // channel of another type, so object2 is never null
                                                            // after this case.
                                                            if (bCameraAdded == false)
                                                            {
                                                                object2 = new GMapCamera(objectID, objectName, "", 5600, objectDescription, 0, bIsSetAngleOfView,
                                                                    dAngleEllipseLeft, dAngleEllipseTop, dAngleOfView, bIsVisible, bIsVisibleCameraView,
                                                                    bObjectIsLocked, true, dPinnedWidth, dPinnedHeight, dDistanceXFromIcon, dDistanceYFromIcon,
                                                                    dObjectX, dObjectY, dObjectWidth, dObjectHeight);

                                                                object2.ParentID = objectParentID;
                                                                object2.Description = objectDescription;
                                                            }
                                                        }
                                                        break;
                                                    // Same icon handling as on normal layers, including
                                                    // the Bottom starting alignment and the direct
                                                    // AddIcon call that bypasses the shared add.
                                                    case GMapObjectType.Icon:
                                                        {
                                                            XmlNodeList iconContentNodeList = objectNode.SelectNodes("GMapIcon");
                                                            if (iconContentNodeList.Count <= 0) break;

                                                            XmlNode iconNode = iconContentNodeList[0];
                                                            String iconFileNameExt = iconNode.Attributes["FileNameExt"] == null ? string.Empty : iconNode.Attributes["FileNameExt"].Value;
                                                            String iconText = iconNode.Attributes["Text"] == null ? string.Empty : iconNode.Attributes["Text"].Value;
                                                            String iconTextSize = iconNode.Attributes["TextSize"] == null ? string.Empty : iconNode.Attributes["TextSize"].Value;
                                                            String iconTextColor = iconNode.Attributes["TextColor"] == null ? string.Empty : iconNode.Attributes["TextColor"].Value;
                                                            String iconIsVisibleText = iconNode.Attributes["IsVisibleText"] == null ? string.Empty : iconNode.Attributes["IsVisibleText"].Value;
                                                            String iconTextAlign = iconNode.Attributes["TextAlign"] == null ? string.Empty : iconNode.Attributes["TextAlign"].Value;

                                                            double dIconTextSize = 12;
                                                            Double.TryParse(iconTextSize, out dIconTextSize);

                                                            System.Windows.Media.SolidColorBrush iconTextColorBrush = new System.Windows.Media.BrushConverter().ConvertFromString(iconTextColor) as System.Windows.Media.SolidColorBrush;

                                                            bool bIconIsVisibleText = false;
                                                            if (iconIsVisibleText.ToUpper() == "True".ToUpper())
                                                            {
                                                                bIconIsVisibleText = true;
                                                            }

                                                            GMapTextPosition iconTextPosition = GMapTextPosition.Bottom;
                                                            if (iconTextAlign.ToUpper() == "Left".ToUpper())
                                                            {
                                                                iconTextPosition = GMapTextPosition.Left;
                                                            }
                                                            else if (iconTextAlign.ToUpper() == "Top".ToUpper())
                                                            {
                                                                iconTextPosition = GMapTextPosition.Top;
                                                            }
                                                            else if (iconTextAlign.ToUpper() == "Right".ToUpper())
                                                            {
                                                                iconTextPosition = GMapTextPosition.Right;
                                                            }
                                                            else if (iconTextAlign.ToUpper() == "Bottom".ToUpper())
                                                            {
                                                                iconTextPosition = GMapTextPosition.Bottom;
                                                            }
                                                            else if (iconTextAlign.ToUpper() == "Center".ToUpper())
                                                            {
                                                                iconTextPosition = GMapTextPosition.Center;
                                                            }

                                                            GMapIcon icon = new GMapIcon(objectID, objectName, centerLatLng, iconText, dIconTextSize, iconTextColor,
                                                                bIconIsVisibleText, iconTextPosition, iconFileNameExt, objectDescription,
                                                                bIsVisible, bObjectIsLocked, true, dPinnedWidth, dPinnedHeight,
                                                                dObjectX, dObjectY, dObjectWidth, dObjectHeight, objectParentID);

                                                            icon.Description = objectDescription;

                                                            gmapContainerControl.AddIcon(icon, centerLatLng, boundLatLng);
                                                        }
                                                        continue;
                                                    // Same polygon handling as on normal layers: a bad
                                                    // thickness skips the polygon with a message, a bad
                                                    // point skips only that point, and points go to the
                                                    // container's CurrentPolygonControl after
                                                    // AddPolygon.
                                                    case GMapObjectType.Polygon:
                                                        {
                                                            XmlNodeList polygonContentNodeList = objectNode.SelectNodes("GMapPolygon");
                                                            if (polygonContentNodeList.Count <= 0) break;

                                                            XmlNode polygonNode = polygonContentNodeList[0];
                                                            String polygonLineThicknessMiter = polygonNode.Attributes["LineThicknessMiter"] == null ? string.Empty : polygonNode.Attributes["LineThicknessMiter"].Value;
                                                            String polygonLineColor = polygonNode.Attributes["LineColor"] == null ? string.Empty : polygonNode.Attributes["LineColor"].Value;

                                                            double dPolygonLineThicknessMiter = 10;
                                                            if (Double.TryParse(polygonLineThicknessMiter, out dPolygonLineThicknessMiter) == false)
                                                            {
                                                                MessageBox.Show("Error : Wrong Value - Polygon LineThicknessMiter");
                                                                continue;
                                                            }

                                                            System.Windows.Media.SolidColorBrush polygonLineColorBrush = new System.Windows.Media.BrushConverter().ConvertFromString(polygonLineColor) as System.Windows.Media.SolidColorBrush;

                                                            GMapPolygon newPolygon = new GMapPolygon(objectID, objectName, polygonLineColor, dPolygonLineThicknessMiter, new List<PointLatLng>(),
                                                                objectParentID, true);
                                                            newPolygon.Description = objectDescription;
                                                            gmapContainerControl.AddPolygon(newPolygon);

                                                            List<PointLatLng> currentPointList = new List<PointLatLng>();

                                                            XmlNodeList polygonPointNodeList = polygonNode.SelectNodes("Point");

                                                            for (int iPolygonPoint = 0; iPolygonPoint < polygonPointNodeList.Count; iPolygonPoint++)
                                                            {
                                                                XmlNode polygonPointNode = polygonPointNodeList[iPolygonPoint];

                                                                String polygonPointLat = polygonPointNode.Attributes["Lat"] == null ? string.Empty : polygonPointNode.Attributes["Lat"].Value;
                                                                String polygonPointLng = polygonPointNode.Attributes["Lng"] == null ? string.Empty : polygonPointNode.Attributes["Lng"].Value;

                                                                double dPolygonPointLat = 0;
                                                                double dPolygonPointLng = 0;
                                                                if (double.TryParse(polygonPointLat, out dPolygonPointLat) == false)
                                                                {
                                                                    MessageBox.Show("Error : Wrong Value - Polygon Lat");
                                                                    continue;
                                                                }
                                                                if (double.TryParse(polygonPointLng, out dPolygonPointLng) == false)
                                                                {
                                                                    MessageBox.Show("Error : Wrong Value - Polygon Lng");
                                                                    continue;
                                                                }

                                                                gmapContainerControl.CurrentPolygonControl.AddPoint(new PointLatLng(dPolygonPointLat, dPolygonPointLng));
                                                                currentPointList.Add(new PointLatLng(dPolygonPointLat, dPolygonPointLng));
                                                            }
                                                        }
                                                        continue;
                                                    // Unlike the normal-layer case there is no
                                                    // IsUnitAssigned check: any Sensor channel of the
                                                    // expected type is placed, and a non-Guid ID,
                                                    // missing channel or wrong type leaves object2 null
                                                    // and shows the failure message.
                                                    case GMapObjectType.Sensor:
                                                        {
                                                            Guid sensorUuid = Guid.Empty;

                                                            if (Guid.TryParse(objectID, out sensorUuid))
                                                            {
                                                                CommonLib.Channels.Sensor sensor = m_DataCenter.GetChannel(sensorUuid) as CommonLib.Channels.Sensor;

                                                                if (sensor != null && sensor.ChannelType == CommonLib.Channels.Sensor.CHANNEL_TYPE)
                                                                {
                                                                    object2 = new GMapAlarmIn(objectID, objectName, objectType2, objectDescription, sensor.ChannelSubType);
                                                                    object2.ParentID = objectParentID;
                                                                }
                                                            }
                                                        }
                                                        break;
                                                    // Builds a GMapAlarmOut when the ID parses as a Guid
                                                    // and names a Relay channel; otherwise object2 stays
                                                    // null and the failure message appears.
                                                    case GMapObjectType.Alarm:
                                                        {
                                                            Guid alarmUuid = Guid.Empty;

                                                            if (Guid.TryParse(objectID, out alarmUuid))
                                                            {
                                                                CommonLib.Channels.Relay relay = m_DataCenter.GetChannel(alarmUuid) as CommonLib.Channels.Relay;

                                                                if (relay != null && relay != null)
                                                                {
                                                                    object2 = new GMapAlarmOut(objectID, objectName, objectType2, objectDescription, relay.ChannelSubType);
                                                                    object2.ParentID = objectParentID;
                                                                }
                                                            }
                                                        }
                                                        break;
                                                    // Any other parsed type becomes a generic
                                                    // GMapUIObject, as on normal layers.
                                                    default:
                                                        object2 = new GMapUIObject(objectID, objectName, objectType2, objectDescription, objectParentID,
                                                            bIsVisible, bObjectIsLocked, bIsPinned, dPinnedWidth, dPinnedHeight,
                                                            dObjectX, dObjectY, dObjectWidth, dObjectHeight);

                                                        object2.ParentID = objectParentID;
                                                        object2.Description = objectDescription;
                                                        break;
                                                }

                                                // Only cases that break reach here; the floor object
                                                // is placed with the file's selection state.
                                                if (object2 != null)
                                                {
                                                    gmapContainerControl.AddGMapObject(object2, centerLatLng, boundLatLng, objectType2, bObjectIsSelected);
                                                }
                                                else
                                                {
                                                    // A fixed English message, unlike the localized text
                                                    // used for normal-layer objects.
                                                    MessageBox.Show("Error : Failed to create object");
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
            }

            // Returns true even when no building layer matched an existing control.
            return true;
        }

        /// <summary>
        /// Reads the layout file and runs the two layer loaders. A missing file returns false with
        /// no message. The root must be GMapControl, and its GMapCenterLat, GMapCenterLng, MinZoom,
        /// MaxZoom and Zoom attributes must parse, or the method returns false before any layer is
        /// built. Any exception, including one thrown by a loader, shows a localized message with
        /// the exception text and returns false.
        /// </summary>
        private bool Load_Internal(string filePath)
        {
            try
            {
                if (File.Exists(filePath) == false)
                {
                    return false;
                }

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(filePath);

                // A root with another name gives null, and the Attributes access below throws into
                // the catch.
                XmlNode gmapControlNode = xmlDoc.SelectSingleNode("GMapControl");

                String gmapCenterLat = gmapControlNode.Attributes["GMapCenterLat"] == null ? string.Empty : gmapControlNode.Attributes["GMapCenterLat"].Value;
                String gmapCenterLng = gmapControlNode.Attributes["GMapCenterLng"] == null ? string.Empty : gmapControlNode.Attributes["GMapCenterLng"].Value;
                String maxZoom = gmapControlNode.Attributes["MaxZoom"] == null ? string.Empty : gmapControlNode.Attributes["MaxZoom"].Value;
                String minZoom = gmapControlNode.Attributes["MinZoom"] == null ? string.Empty : gmapControlNode.Attributes["MinZoom"].Value;
                String zoom = gmapControlNode.Attributes["Zoom"] == null ? string.Empty : gmapControlNode.Attributes["Zoom"].Value;

                double dGMapCenterLat = 0;
                double dGMapCenterLng = 0;

                // Both centre coordinates are mandatory; a missing or unparseable value stops the
                // load with no message and an empty container.
                if (double.TryParse(gmapCenterLat, out dGMapCenterLat) == false)
                {
                    return false;
                }
                if (double.TryParse(gmapCenterLng, out dGMapCenterLng) == false)
                {
                    return false;
                }

                int iMinZoom = gmapControl.MinZoom;
                int iMaxZoom = gmapControl.MaxZoom;
                double dZoom = gmapControl.Zoom;

                // MinZoom and MaxZoom must be integers, while Zoom may be fractional. Example:
                // MaxZoom "18.0" fails int.TryParse and stops the load, but Zoom "15.5" is
                // accepted.
                if (int.TryParse(minZoom, out iMinZoom) == false)
                {
                    return false;
                }

                if (int.TryParse(maxZoom, out iMaxZoom) == false)
                {
                    return false;
                }

                if (double.TryParse(zoom, out dZoom) == false)
                {
                    return false;
                }

                // Normal layers go first because Load_Buildings only updates building layer
                // controls already present in the container, and building objects in normal layers
                // are added during Load_Layers.
                Load_Layers(xmlDoc);
                Load_Buildings(xmlDoc);
                
                xmlDoc = null;
            }
            catch (Exception ex)
            {
                // The localized prefix is followed by the full exception text, so the stack trace
                // is shown to the user.
                MessageBox.Show(CommonLib.Language.GetInstance().GetText("IDS_CMS_FAIL_LOAD") + ex.ToString());
                return false;
            }

            // Outside the try, so it runs only on success: after an early return or a caught
            // exception the normal-layer edit mode is left as the loaders set it, including any
            // building layer edit mode chosen in Load_Buildings.
            gmapContainerControl.ChangeNormalLayerEditMode();

            return true;
        }
    }
}
