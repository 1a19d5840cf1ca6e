using System;
using System.Collections.Generic;
using DllGoogleMapViewerMan.Model;
using DllGoogleMapViewerMan.Controls;
using DllGoogleMapViewerMan.Model.Layers;
using CommonLib.Control;
using DllGoogleMapViewerMan.EventArguments;

namespace DllGoogleMapViewerMan.Common
{
    /// <summary>
    /// 구글 지도 Event Messaging 용 Class
    /// </summary>    
    public class GMapMessenger
    {
        #region Messaging Event
        /// <summary>
        /// GMapObject Added Event Handler
        /// </summary>
        public event EventHandler<GMapObjectAddedEventArgs> eGMapObjectAdded;

        /// <summary>
        /// GMapObject Removed Event Handler
        /// </summary>
        public event EventHandler<GMapObjectRemovedEventArgs> eGMapObjectRemoved;

        /// <summary>
        /// GMapObject Modified Event Handler
        /// </summary>
        public event EventHandler<GMapObjectModifiedEventArgs> eGMapObjectModified;

        /// <summary>
        /// GMapBuildingControlRemoved Event Handler
        /// </summary>
        public event EventHandler<GMapBuildingControlRemovedEventArgs> eGMapBuildingControlRemoved;

        /// <summary>
        /// GMapNormalLayer Added Event Handler
        /// </summary>
        public event EventHandler<GMapNormalLayerAddedEventArgs> eGMapNormalLayerAdded;

        /// <summary>
        /// GMapNormalLayer Removed Event Handler
        /// </summary>
        public event EventHandler<GMapNormalLayerRemovedEventArgs> eGMapNormalLayerRemoved;

        /// <summary>
        /// GMapBuildingLayer Added Event Handler
        /// </summary>
        public event EventHandler<GMapBuildingLayerAddedEventArgs> eGMapBuildingLayerAdded;

        /// <summary>
        /// GMapBuildingLayer Removed Event Handler
        /// </summary>
        public event EventHandler<GMapBuildingLayerRemovedEventArgs> eGMapBuildingLayerRemoved;

        /// <summary>
        /// GMapFloorLayer Added Event Handler
        /// </summary>
        public event EventHandler<GMapFloorLayerAddedEventArgs> eGMapFloorLayerAdded;

        /// <summary>
        /// GMapFloorLayer Removed Event Handler
        /// </summary>
        public event EventHandler<GMapFloorLayerRemovedEventArgs> eGMapFloorLayerRemoved;

        /// <summary>
        /// GMap Data Load Completed Event Handler
        /// </summary>
        public event EventHandler<GMapLoadCompletedEventArgs> eGMapLoadCompleted;

        /// <summary>
        /// GMap Data Cleared Event Handler
        /// </summary>
        public event EventHandler<EventArgs> eGMapObjectCleared;
        
        /// <summary>
        /// Favorite 추가 완료 Event Handler
        /// </summary>
        public event EventHandler<GMapAddFavoriteCompletedEventArgs> eGMapAddFavoriteCompleted;

        /// <summary>
        /// Favorite 수정 완료 Event Handler
        /// </summary>
        public event EventHandler<GMapModifyFavoriteCompletedEventArgs> eGMapModifyFavoriteCompleted;

        /// <summary>
        /// GMapFavorite Removed Event Handler
        /// </summary>
        public event EventHandler<GMapFavoriteRemovedEventArgs> eGMapFavoriteRemoved;

        /// <summary>
        /// GMapObject Selection Changed Event Handler
        /// </summary>
        public event EventHandler<GMapObjectSelectionChangedEventArgs> eGMapObjectSelectionChanged;

        /// <summary>
        /// GMapObject Visible Changed Event Handler
        /// </summary>
        public event EventHandler<GMapObjectVisibleChangedEventArgs> eGMapObjectVisibleChanged;

        /// <summary>
        /// GMap Saved Event Handler
        /// </summary>
        public event EventHandler<GMapSaveCompletedEventArgs> eGMapSaveCompleted;

        /// <summary>
        /// GMap Edit Mode Changed Event Handler
        /// </summary>
        public event EventHandler<GMapEditModeChangedEventArgs> eGMapEditModeChanged;

        /// <summary>
        /// GMap Floor Layer Changed Event Handler
        /// </summary>
        public event EventHandler<GMapFloorLayerChangedEventArgs> eGMapFloorLayerChanged;

        /// <summary>
        /// GMap Route Control Management Command Event Handler
        /// </summary>
        public event EventHandler<GMapRouteControlManagementEventArgs> eGMapRouteControlCommand;

        /// <summary>
        /// CommandRemoveGMapRoute Command Event Handler
        /// </summary>
        public event EventHandler<GMapObjectControlEventArgs> eCommandRemoveGMapRoute;

        /// <summary>
        /// Route Completed Event Handler
        /// </summary>
        public event EventHandler<GMapModifyRouteCompletedEventArgs> eGMapRouteCompleted;

        /// <summary>
        /// GMap Point Control Management Command Event Handler
        /// </summary>
        public event EventHandler<GMapFavoritePointManagementEventArgs> eGMapPointControlCommand;

        /// <summary>
        /// GMap Object Selection Changed Event Handler
        /// </summary>
        public event EventHandler<EventArgs> eGMapObjectSelectionChanged2;

        /// <summary>
        /// GMap Object Selection Clear Event Handler
        /// </summary>
        public event EventHandler<EventArgs> eClearGMapObjectSelection;

        /// <summary>
        /// GMapObject Start Move Event Handler
        /// </summary>
        public event EventHandler<EventArgs> eGMapObjectStartMove;

        /// <summary>
        /// GMapObject Moving Event Handler
        /// </summary>
        public event EventHandler<GMapObjectMovingEventArgs> eGMapObjectMoving;

        /// <summary>
        /// GMapObject End Move Event Handler
        /// </summary>
        public event EventHandler<EventArgs> eGMapObjectEndMove;

        /// <summary>
        /// GMapObject Start Resize Event Handler
        /// </summary>
        public event EventHandler<EventArgs> eGMapObjectStartResize;

        /// <summary>
        /// GMapObject Resizing Event Handler
        /// </summary>
        public event EventHandler<GMapObjectResizingEventArgs> eGMapObjectResizing;

        /// <summary>
        /// GMapObject End Resize Event Handler
        /// </summary>
        public event EventHandler<EventArgs> eGMapObjectEndResize;

        /// <summary>
        /// GMap Mouse Handle Event Handler
        /// </summary>
        public event EventHandler<EventArgs> eGMapMouseHandle;

        /// <summary>
        /// GMap CommandGMapGoHome Event Handler
        /// </summary>
        public event EventHandler<EventArgs> eCommandGMapGoHome;

        /// <summary>
        /// GMap Pan Event Handler
        /// </summary>
        public event EventHandler<GMapPanEventArgs> eGMapPan;

        /// <summary>
        /// GMap Zoom Event Handler
        /// </summary>
        public event EventHandler<GMapZoomEventArgs> eGMapZoom;

        /// <summary>
        /// GMap Zoom Level Event Handler
        /// </summary>
        public event EventHandler<GMapZoomLevelEventArgs> eGMapZoomLevel;

        /// <summary>
        /// GMap Geocoder ResultReceied Event Handler
        /// </summary>
        public event EventHandler<GMapGeocoderResultReceivedEventArgs> eGMapGeocoderResultReceived;

        /// <summary>
        /// GMapObjectControl Favorite Region Changed Event Handler
        /// </summary>
        public event EventHandler<GMapObjectControlEventArgs> eGMapFavoriteRegionChanged;

        /// <summary>
        /// GMap LayerTreeCheckBox StatusChanged Event Handler
        /// </summary>
        public event EventHandler<GMapModelEventArgs> eGMapLayerTreeCheckBoxStatusChanged;

        /// <summary>
        /// GMap LicenseKeyChanged Event Handler
        /// </summary>
        public event EventHandler<GMapLicenseKeyChangedEventArgs> eGMapLicenseKeyChanged;

        /// <summary>
        /// GMapObject Set Distance Completed Event Handler
        /// </summary>
        public event EventHandler<EventArgs> eGMapSetDistanceCompleted;

        /// <summary>
        /// GMapObject Visible Changed Event Handler
        /// </summary>
        public event EventHandler<GMapObjectVisibleChangedEventArgs> eCommandChangeGMapObjectVisible;

        /// <summary>
        /// CommandGMapShowCamera Event Handler
        /// </summary>
        public event EventHandler<GMapShowCameraEventArgs> eCommandGMapShowCamera;

        /// <summary>
        /// eCommandGMapModifyFloorLayer Event Handler
        /// </summary>
        public event EventHandler<GMapObjectEventArgs> eCommandGMapModifyFloorLayer;

        /// <summary>
        /// eCommandGMapRemoveFloorLayer Event Handler
        /// </summary>
        public event EventHandler<GMapObjectEventArgs> eCommandGMapRemoveFloorLayer;

        /// <summary>
        /// eCommandChangeFloorLayer Event Handler
        /// </summary>
        public event EventHandler<GMapChangeFloorLayerEventArgs> eCommandChangeFloorLayer;

        /// <summary>
        /// eCommandGMapRegionShowCamera Event Handler
        /// </summary>
        public event EventHandler<EventArgs> eCommandGMapRegionShowCamera;

        /// <summary>
        /// eCommandSaveGMapRegion Event Handler
        /// </summary>
        public event EventHandler<GMapObjectControlEventArgs> eCommandSaveGMapRegion;

        /// <summary>
        /// eCommandRemoveGMapRegion Event Handler
        /// </summary>
        public event EventHandler<GMapObjectControlEventArgs> eCommandRemoveGMapRegion;

        /// <summary>
        /// eCommandModifyFinishedGMapRegion Event Handler
        /// </summary>
        public event EventHandler<GMapObjectControlEventArgs> eCommandModifyFinishedGMapRegion;

        /// <summary>
        /// eCommandModifyCanceledGMapRegion Event Handler
        /// </summary>
        public event EventHandler<GMapObjectControlEventArgs> eCommandModifyCanceledGMapRegion;

        /// <summary>
        /// eCommandModifyGMapRegion Event Handler
        /// </summary>
        public event EventHandler<GMapObjectControlEventArgs> eCommandModifyGMapRegion;

        /// <summary>
        /// eCommandModifyConfirmGMapRegion Event Handler
        /// </summary>
        public event EventHandler<GMapObjectControlEventArgs> eCommandModifyConfirmGMapRegion;

        /// <summary>
        /// CommandShowInstantPlayer Event Handler
        /// </summary>
        public event EventHandler<GMapLogEventArgs> eCommandShowInstantPlayer;

        /// <summary>
        /// CommandShowInstantViewer Event Handler
        /// </summary>
        public event EventHandler<GMapLogEventArgs> eCommandShowInstantViewer;        

        /// <summary>
        /// eCommandGMapControlClicked Event Handler
        /// </summary>
        public event EventHandler<EventArgs> eCommandGMapControlClicked;

        /// <summary>
        /// CommandRemoveSelectedFavorite Event Handler
        /// </summary>
        public event EventHandler<GMapFavoriteListEventArgs> eCommandRemoveSelectedFavorite;

        /// <summary>
        /// Alarm Out On Command Event Handler
        /// </summary>
        public event EventHandler<GMapAlarmOutOnOffEventArgs> eCommandAlarmOutOn;

        /// <summary>
        /// Alarm Out Off Command Event Handler
        /// </summary>
        public event EventHandler<GMapAlarmOutOnOffEventArgs> eCommandAlarmOutOff;

        /// <summary>
        /// eCommandModifyHomePosition Event Handler
        /// </summary>
        public event EventHandler<EventArgs> eCommandModifyHomePosition;

        /// <summary>
        /// eCommandRemoveHomePosition Event Handler
        /// </summary>
        public event EventHandler<EventArgs> eCommandRemoveHomePosition;

        /// <summary>
        /// eCommandUpdateGMapFloorListSelection Event Handler
        /// </summary>
        public event EventHandler<GMapStringEventArgs> eCommandUpdateGMapFloorListSelection;

        /// <summary>
        /// GMapObjectControl 이 지도 선택 모드로 변경되었음을 Notify 하기 위한 Event Handler
        /// </summary>
        public event EventHandler<EventArgs> eNotifyGMapToggledGMapSelectMode;

        /// <summary>
        /// GMapObjectControl 이 Spot 추가 모드로 변경되었음을 Notify 하기 위한 Event Handler
        /// </summary>
        public event EventHandler<EventArgs> eNotifyGMapToggledGMapAddSpotMode;

        /// <summary>
        /// GMapObjectControl 이 거리 측정 모드로 변경되었음을 Notify 하기 위한 Event Handler
        /// </summary>
        public event EventHandler<EventArgs> eNotifyGMapToggledMeasureDistance;

        /// <summary>
        /// GMapObjectControl 의 Alarm Tracking 상태 변경을 Notify 하기 위한 Event Handler
        /// </summary>
        public event EventHandler<EventArgs> eNotifyGMapToggledAlarmTracking;

        /// <summary>
        /// GMap에서 발생한 Event Clear
        /// </summary>
        public event EventHandler<EventArgs> eNotifyGMapEventClear;

        /// <summary>
        /// GMap Refresh Map
        /// </summary>
        public event EventHandler<EventArgs> eNotifyGMapRefreshMap;

        /// <summary>
        /// GMap - Screen Shot
        /// </summary>
        public event EventHandler<EventArgs> eNotifyGMapScreenShot;

        /// <summary>
        /// GMap - Capture
        /// </summary>
        public event EventHandler<EventArgs> eNotifyGMapCapture;

        /// <summary>
        /// GMap - Print
        /// </summary>
        public event EventHandler<EventArgs> eNotifyGMapPrint;

        /// <summary>
        /// GMap - Go Home
        /// </summary>
        public event EventHandler<EventArgs> eNotifyGMapGoHome;
        #endregion

        #region Public Method
        /// <summary>
        /// GMapObject Added Notify Message 를 보냄
        /// </summary>
        /// <param name="gmapObject"></param>
        public void NotifyGMapObjectAdded(GMapObject gmapObject)
        {
            // The event is copied to a local first so that the null check and the call see the
            // same delegate. If the last handler unsubscribes in between, this cannot throw. Every
            // notify method below uses this pattern. Handlers run synchronously on the caller's
            // thread. An exception from one handler reaches the caller and skips the handlers
            // after it.
            EventHandler<GMapObjectAddedEventArgs> RestGMapID = eGMapObjectAdded;
            if (RestGMapID != null)
            {
                RestGMapID(this, new GMapObjectAddedEventArgs(gmapObject));
            }
        }

        /// <summary>
        /// GMapObject Removed Notify Message 를 보냄
        /// </summary>
        /// <param name="gmapObjectList"></param>
        public void NotifyGMapObjectRemoved(List<GMapObject> gmapObjectList)
        {
            // The list is passed as given. Null or empty is not checked here.
            EventHandler<GMapObjectRemovedEventArgs> RestGMapID = eGMapObjectRemoved;
            if (RestGMapID != null)
            {
                RestGMapID(this, new GMapObjectRemovedEventArgs(gmapObjectList));
            }
        }

        /// <summary>
        /// GMapBuildingControlRemoved Notify Message 를 보냄
        /// </summary>
        /// <param name="buildingControlID"></param>
        /// <param name="linkedBuildingLayerControlID"></param>
        public void NotifyGMapBuildingControlRemoved(string buildingControlID, string linkedBuildingLayerControlID)
        {
            // Both IDs are passed as given. Null or empty strings are not checked here.
            EventHandler<GMapBuildingControlRemovedEventArgs> RestGMapID = eGMapBuildingControlRemoved;
            if (RestGMapID != null)
            {
                RestGMapID(this, new GMapBuildingControlRemovedEventArgs(buildingControlID, linkedBuildingLayerControlID));
            }
        }

        /// <summary>
        /// GMapObject Modified Notify Message 를 보냄
        /// </summary>
        /// <param name="gmapObject"></param>
        public void NotifyGMapObjectModified(GMapObject gmapObject)
        {
            EventHandler<GMapObjectModifiedEventArgs> RestGMapID = eGMapObjectModified;
            if (RestGMapID != null)
            {
                RestGMapID(this, new GMapObjectModifiedEventArgs(gmapObject));
            }
        }

        /// <summary>
        /// GMapNormalLayer Added Notify Message 를 보냄
        /// </summary>
        /// <param name="gmapLayer"></param>
        public void NotifyGMapNormalLayerAdded(GMapNormalLayer gmapLayer)
        {
            EventHandler<GMapNormalLayerAddedEventArgs> RestGMapID = eGMapNormalLayerAdded;
            if (RestGMapID != null)
            {
                RestGMapID(this, new GMapNormalLayerAddedEventArgs(gmapLayer));
            }
        }

        /// <summary>
        /// GMapNormalLayer Removed Notify Message 를 보냄
        /// </summary>
        /// <param name="gmapLayer"></param>
        public void NotifyGMapNormalLayerRemoved(GMapNormalLayer gmapLayer)
        {
            EventHandler<GMapNormalLayerRemovedEventArgs> RestGMapID = eGMapNormalLayerRemoved;
            if (RestGMapID != null)
            {
                RestGMapID(this, new GMapNormalLayerRemovedEventArgs(gmapLayer));
            }
        }

        /// <summary>
        /// GMapBuildingLayer Added Notify Message 를 보냄
        /// </summary>
        /// <param name="gmapBuildingLayer"></param>
        public void NotifyGMapBuildingLayerAdded(GMapBuildingLayer gmapBuildingLayer)
        {
            EventHandler<GMapBuildingLayerAddedEventArgs> RestGMapID = eGMapBuildingLayerAdded;
            if (RestGMapID != null)
            {
                RestGMapID(this, new GMapBuildingLayerAddedEventArgs(gmapBuildingLayer));
            }
        }

        /// <summary>
        /// GMapBuildingLayer Removed Notify Message 를 보냄
        /// </summary>
        /// <param name="gmapBuildingLayer"></param>
        public void NotifyGMapBuildingLayerRemoved(GMapBuildingLayer gmapBuildingLayer)
        {
            EventHandler<GMapBuildingLayerRemovedEventArgs> RestGMapID = eGMapBuildingLayerRemoved;
            if (RestGMapID != null)
            {
                RestGMapID(this, new GMapBuildingLayerRemovedEventArgs(gmapBuildingLayer));
            }
        }

        /// <summary>
        /// GMapFloorLayer Added Notify Message 를 보냄
        /// </summary>
        /// <param name="gmapFloorLayer"></param>
        public void NotifyGMapFloorLayerAdded(GMapFloorLayer gmapFloorLayer)
        {
            EventHandler<GMapFloorLayerAddedEventArgs> RestGMapID = eGMapFloorLayerAdded;
            if (RestGMapID != null)
            {
                RestGMapID(this, new GMapFloorLayerAddedEventArgs(gmapFloorLayer));
            }
        }

        /// <summary>
        /// GMapFloorLayer Removed Notify Message 를 보냄
        /// </summary>
        /// <param name="gmapFloorLayer"></param>
        public void NotifyGMapFloorLayerRemoved(GMapFloorLayer gmapFloorLayer)
        {
            EventHandler<GMapFloorLayerRemovedEventArgs> RestGMapID = eGMapFloorLayerRemoved;
            if (RestGMapID != null)
            {
                RestGMapID(this, new GMapFloorLayerRemovedEventArgs(gmapFloorLayer));
            }
        }

        /// <summary>
        /// GMap Loaded Notify Message 를 보냄
        /// </summary>
        public void NotifyGMapLoadCompleted(List<GMapNormalLayer> gmapNormalLayerList, List<GMapBuildingLayer> gmapBuildingLayerList)
        {
            // Both layer lists are passed as given, without checks.
            EventHandler<GMapLoadCompletedEventArgs> RestGMapID = eGMapLoadCompleted;
            if (RestGMapID != null)
            {
                RestGMapID(this, new GMapLoadCompletedEventArgs(gmapNormalLayerList, gmapBuildingLayerList));
            }
        }
        
        /// <summary>
        /// GMapObject Cleared Notify Message 를 보냄
        /// </summary>
        public void NotifyGMapObjectCleared()
        {
            // A new EventArgs is created on every call. It carries no data.
            EventHandler<EventArgs> RestGMapID = eGMapObjectCleared;
            if (RestGMapID != null)
            {
                RestGMapID(this, new EventArgs());
            }
        }

        /// <summary>
        /// GMapModify Route Completed Notify Message 를 보냄
        /// </summary>
        public void NotifyGMapModifyRouteCompleted(RouteControl gmapRoute, bool isSuccess = true)
        {
            // The success flag defaults to true when the caller omits it.
            EventHandler<GMapModifyRouteCompletedEventArgs> updatingGMapID = eGMapRouteCompleted;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapModifyRouteCompletedEventArgs(gmapRoute, isSuccess));
            }
        }

        /// <summary>
        /// GMapRouteControl Management Notify Message 를 보냄
        /// </summary>
        public void NotifyGMapRouteManagement(RouteControl gmapRoute, GMapRouteControlManagementEventArgs.RouteControlType nType, bool isSuccess = true)
        {
            // The control type and success flag travel with the route. The success flag defaults
            // to true.
            EventHandler<GMapRouteControlManagementEventArgs> updatingGMapID = eGMapRouteControlCommand;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapRouteControlManagementEventArgs(gmapRoute, nType, isSuccess));
            }
        }

        /// <summary>
        /// CommandRemoveGMapRoute Notify Message 를 보냄
        /// </summary>
        public void CommandRemoveGMapRoute(GMapObjectControl gmapObjectControl)
        {
            EventHandler<GMapObjectControlEventArgs> updatingGMapID = eCommandRemoveGMapRoute;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapObjectControlEventArgs(gmapObjectControl));
            }
        }

        /// <summary>
        /// GMap Point Control Management Notify Message 를 보냄
        /// </summary>
        public void NotifyGMapFavoritePointManagement(FavoritePointControl gmapPoint, GMapFavoritePointManagementEventArgs.PointControlType nType)
        {
            EventHandler<GMapFavoritePointManagementEventArgs> updatingGMapID = eGMapPointControlCommand;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapFavoritePointManagementEventArgs(gmapPoint, nType));
            }
        }

        /// <summary>
        /// GMapModify Favorite Completed Notify Message 를 보냄
        /// </summary>
        public void NotifyGMapModifyFavoriteCompleted(GMapFavorite gmapFavorite, bool isSuccess = true)
        {
            // The success flag defaults to true when omitted.
            EventHandler<GMapModifyFavoriteCompletedEventArgs> updatingGMapID = eGMapModifyFavoriteCompleted;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapModifyFavoriteCompletedEventArgs(gmapFavorite, isSuccess));
            }
        }

        /// <summary>
        /// GMapAdd Favorite Completed Notify Message 를 보냄
        /// </summary>
        public void NotifyGMapAddFavoriteCompleted(GMapFavorite gmapFavorite, bool isSuccess = true)
        {
            // The success flag defaults to true when omitted.
            EventHandler<GMapAddFavoriteCompletedEventArgs> updatingGMapID = eGMapAddFavoriteCompleted;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapAddFavoriteCompletedEventArgs(gmapFavorite, isSuccess));
            }
        }

        /// <summary>
        /// GMapFavorite Removed Notify Message 를 보냄
        /// </summary>
        /// <param name="gmapObjectList"></param>
        public void NotifyGMapFavoriteRemoved(List<GMapObject> gmapObjectList)
        {
            // The list is passed as given, without a null or empty check. This raises
            // eGMapFavoriteRemoved, not eGMapObjectRemoved.
            EventHandler<GMapFavoriteRemovedEventArgs> updatingGMapID = eGMapFavoriteRemoved;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapFavoriteRemovedEventArgs(gmapObjectList));
            }
        }

        /// <summary>
        /// GMapObject Selection Changed Notify Message 를 보냄
        /// </summary>
        public void NotifyGMapObjectSelectionChanged(List<GMapObject> gmapObjectList)
        {
            // The list is passed as given, without checks.
            EventHandler<GMapObjectSelectionChangedEventArgs> updatingGMapID = eGMapObjectSelectionChanged;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapObjectSelectionChangedEventArgs(gmapObjectList));
            }
        }

        /// <summary>
        /// GMapObject Visible Changes 를 보냄
        /// </summary>
        public void NotifyGMapObjectVisibleChanged(string parentID, string objectID, bool isVisible)
        {
            // This raises eGMapObjectVisibleChanged. Handlers of eCommandChangeGMapObjectVisible
            // are not called from here.
            EventHandler<GMapObjectVisibleChangedEventArgs> updatingGMapID = eGMapObjectVisibleChanged;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapObjectVisibleChangedEventArgs(parentID, objectID, isVisible));
            }
        }

        /// <summary>
        /// CommandGMapShowCamera 를 보냄
        /// </summary>
        public void CommandGMapShowCamera(List<GMapObject> gmapObjectList)
        {
            // The list is passed as given, without checks.
            EventHandler<GMapShowCameraEventArgs> updatingGMapID = eCommandGMapShowCamera;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapShowCameraEventArgs(gmapObjectList));
            }
        }

        /// <summary>
        /// GMap Saved Notify Message 를 보냄
        /// </summary>
        public void NotifyGMapSaveCompleted(bool isSuccess)
        {
            EventHandler<GMapSaveCompletedEventArgs> RestGMapID = eGMapSaveCompleted;
            if (RestGMapID != null)
            {
                // The success flag is passed through as given, with no default.
                RestGMapID(this, new GMapSaveCompletedEventArgs(isSuccess));
            }
        }

        /// <summary>
        /// GMapObjectControl Edit Mode Changed Notify Message 를 보냄
        /// </summary>
        public void NotifyGMapEditModeChanged(GMapEditMode gmapEditMode)
        {
            EventHandler<GMapEditModeChangedEventArgs> RestGMapID = eGMapEditModeChanged;
            if (RestGMapID != null)
            {
                RestGMapID(this, new GMapEditModeChangedEventArgs(gmapEditMode));
            }
        }

        /// <summary>
        /// FloorLayer Changed Notify Message 를 보냄
        /// </summary>
        public void NotifyGMapFloorLayerChanged(string selectedFloorLayerID)
        {
            // The selected floor ID is passed unchecked.
            EventHandler<GMapFloorLayerChangedEventArgs> updatingGMapID = eGMapFloorLayerChanged;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapFloorLayerChangedEventArgs(selectedFloorLayerID));
            }
        }

        /// <summary>
        /// GMapObject Selection Changed Notify Message 를 보냄
        /// </summary>
        public void NotifyGMapObjectSelectionChanged(string id)
        {
            // This raises eGMapObjectSelectionChanged2 with empty EventArgs. The id parameter is
            // not passed to handlers. It is a separate event from the list-based
            // eGMapObjectSelectionChanged.
            EventHandler<EventArgs> updatingGMapID = eGMapObjectSelectionChanged2;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new EventArgs());
            }
        }

        /// <summary>
        /// GMapObject Selection Clear 를 보냄
        /// </summary>
        public void ClearGMapObjectSelection()
        {
            EventHandler<EventArgs> updatingGMapID = eClearGMapObjectSelection;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new EventArgs());
            }
        }

        /// <summary>
        /// GMapObject Start Move Notify Message 를 보냄
        /// </summary>
        public void NotifyGMapObjectStartMove()
        {
            // The start, moving and end notifications are separate events, so each subscriber has
            // to listen to all three to follow a whole move.
            EventHandler<EventArgs> updatingGMapID = eGMapObjectStartMove;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new EventArgs());
            }
        }

        /// <summary>
        /// GMapObject Moving Notify Message 를 보냄
        /// </summary>
        public void NotifyGMapObjectMoving(double gapX, double gapY)
        {
            // The gaps are passed unchanged, and no threshold is applied.
            EventHandler<GMapObjectMovingEventArgs> updatingGMapID = eGMapObjectMoving;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapObjectMovingEventArgs(gapX, gapY));
            }
        }

        /// <summary>
        /// GMapObject End Move Notify Message 를 보냄
        /// </summary>
        public void NotifyGMapObjectEndMove()
        {
            EventHandler<EventArgs> updatingGMapID = eGMapObjectEndMove;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new EventArgs());
            }
        }

        /// <summary>
        /// GMapObject StartResize Notify Message 를 보냄
        /// </summary>
        public void NotifyGMapObjectStartResize()
        {
            // The start, resizing and end notifications are separate events.
            EventHandler<EventArgs> updatingGMapID = eGMapObjectStartResize;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new EventArgs());
            }
        }

        /// <summary>
        /// GMapObject Resizing Notify Message 를 보냄
        /// </summary>
        public void NotifyGMapObjectResizing(double gapX, double gapY, GMapResizeType resizeType)
        {
            // The gaps and resize type are passed unchanged.
            EventHandler<GMapObjectResizingEventArgs> updatingGMapID = eGMapObjectResizing;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapObjectResizingEventArgs(gapX, gapY, resizeType));
            }
        }

        /// <summary>
        /// GMapObject End Resize Notify Message 를 보냄
        /// </summary>
        public void NotifyGMapObjectEndResize()
        {
            EventHandler<EventArgs> updatingGMapID = eGMapObjectEndResize;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new EventArgs());
            }
        }

        /// <summary>
        /// GMap Mouse Handle Notify Message 를 보냄
        /// </summary>
        public void NotifyGMapMouseHandle()
        {
            EventHandler<EventArgs> updatingGMapID = eGMapMouseHandle;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new EventArgs());
            }
        }

        /// <summary>
        /// GMap Set Distance Completed Notify Message 를 보냄
        /// </summary>
        public void NotifyGMapSetDistanceCompleted()
        {
            EventHandler<EventArgs> updatingGMapID = eGMapSetDistanceCompleted;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new EventArgs());
            }
        }

        /// <summary>
        /// CommandGMapGoHome Notify Message 를 보냄
        /// </summary>
        public void CommandGMapGoHome()
        {
            // This raises eCommandGMapGoHome. NotifyGMapGoHome raises the separate
            // eNotifyGMapGoHome event.
            EventHandler<EventArgs> updatingGMapID = eCommandGMapGoHome;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new EventArgs());
            }
        }

        /// <summary>
        /// GMap Pan Notify Message 를 보냄
        /// </summary>
        public void NotifyGMapPan(GoogleMapPanType panType, double distanceLat, double distanceLng)
        {
            // The pan type and the two distances are passed unchanged.
            EventHandler<GMapPanEventArgs> updatingGMapID = eGMapPan;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapPanEventArgs(panType, distanceLat, distanceLng));
            }
        }

        /// <summary>
        /// GMap Zoom Notify Message 를 보냄
        /// </summary>
        public void NotifyGMapZoom(GoogleMapZoomType zoomType)
        {
            // This overload raises eGMapZoom with a zoom type. The int overload raises the
            // separate eGMapZoomLevel event, so a handler on one never sees calls to the other.
            EventHandler<GMapZoomEventArgs> updatingGMapID = eGMapZoom;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapZoomEventArgs(zoomType));
            }
        }

        /// <summary>
        /// GMap Zoom Notify Message 를 보냄
        /// </summary>
        public void NotifyGMapZoom(int zoomLevel)
        {
            // This raises eGMapZoomLevel, not eGMapZoom.
            EventHandler<GMapZoomLevelEventArgs> updatingGMapID = eGMapZoomLevel;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapZoomLevelEventArgs(zoomLevel));
            }
        }

        /// <summary>
        /// CommandChangeFloorLayer 를 보냄
        /// </summary>
        public void CommandChangeFloorLayer(string selectedBuildingLayerID, string selectedFloorLayerID)
        {
            // The building ID is sent first and the floor ID second. Both are passed unchecked.
            EventHandler<GMapChangeFloorLayerEventArgs> updatingGMapID = eCommandChangeFloorLayer;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapChangeFloorLayerEventArgs(selectedBuildingLayerID, selectedFloorLayerID));
            }
        }

        /// <summary>
        /// GMap Geocoder ResultReceived Notify Message 를 보냄
        /// </summary>
        public void NotifyGMapGeocoderResultReceived(List<GMapGeocoderResultItem> result)
        {
            // The result list is passed as given. Empty or null lists are not filtered.
            EventHandler<GMapGeocoderResultReceivedEventArgs> updatingGMapID = eGMapGeocoderResultReceived;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapGeocoderResultReceivedEventArgs(result));
            }
        }

        /// <summary>
        /// GMapObjectControl Favorite Region Changed Event Notify Message 를 보냄
        /// </summary>
        public void NotifyGMapFavoriteRegionChanged(GMapObjectControl control)
        {
            EventHandler<GMapObjectControlEventArgs> updatingGMapID = eGMapFavoriteRegionChanged;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapObjectControlEventArgs(control));
            }
        }

        /// <summary>
        /// GMap Layer Tree CheckBox StatusChanged Notify Message 를 보냄
        /// </summary>
        public void NotifyGMapLayerTreeCheckBoxStatusChanged(string parentID, string id, bool isChecked)
        {
            // The parent ID, ID and checked state are sent in that order.
            EventHandler<GMapModelEventArgs> updatingGMapID = eGMapLayerTreeCheckBoxStatusChanged;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapModelEventArgs(parentID, id, isChecked));
            }
        }

        /// <summary>
        /// GMap LicenseKey Changed Notify Message 를 보냄
        /// </summary>
        public void NotifyGMapLicenseKeyChanged(string licenseKey)
        {
            // The key string is passed as given, without checks.
            EventHandler<GMapLicenseKeyChangedEventArgs> updatingGMapID = eGMapLicenseKeyChanged;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapLicenseKeyChangedEventArgs(licenseKey));
            }
        }

        /// <summary>
        /// GMapControl Clicked Notify Message 를 보냄
        /// </summary>
        public void NotifyGMapClicked()
        {
            // This raises eCommandGMapControlClicked with empty EventArgs.
            EventHandler<EventArgs> updatingGMapID = eCommandGMapControlClicked;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new EventArgs());
            }
        }

        /// <summary>
        /// GMapObjectvisible 을 보냄
        /// </summary>
        public void CommandChangeGMapObjectVisible(string parentID, string objectID, bool isVisible)
        {
            // This uses the same argument type as NotifyGMapObjectVisibleChanged but raises
            // eCommandChangeGMapObjectVisible, so the two reach different subscribers.
            EventHandler<GMapObjectVisibleChangedEventArgs> updatingGMapID = eCommandChangeGMapObjectVisible;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapObjectVisibleChangedEventArgs(parentID, objectID, isVisible));
            }
        }

        /// <summary>
        /// CommandGMapModifyFloorLayer 를 보냄
        /// </summary>
        public void CommandGMapModifyFloorLayer(GMapObject gmapObject)
        {
            EventHandler<GMapObjectEventArgs> updatingGMapID = eCommandGMapModifyFloorLayer;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapObjectEventArgs(gmapObject));
            }
        }

        /// <summary>
        /// CommandGMapRemoveFloorLayer 를 보냄
        /// </summary>
        public void CommandGMapRemoveFloorLayer(GMapObject gmapObject)
        {
            EventHandler<GMapObjectEventArgs> updatingGMapID = eCommandGMapRemoveFloorLayer;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapObjectEventArgs(gmapObject));
            }
        }

        /// <summary>
        /// CommandGMapRegionShowCamera 를 보냄
        /// </summary>
        public void CommandGMapRegionShowCamera()
        {
            EventHandler<EventArgs> updatingGMapID = eCommandGMapRegionShowCamera;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new EventArgs());
            }
        }

        /// <summary>
        /// CommandSaveGMapRegion 을 보냄
        /// </summary>
        public void CommandSaveGMapRegion(GMapObjectControl gmapObjectControl)
        {
            // The control is passed as given. The save, remove, modify, finished and canceled
            // region commands each raise their own event.
            EventHandler<GMapObjectControlEventArgs> updatingGMapID = eCommandSaveGMapRegion;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapObjectControlEventArgs(gmapObjectControl));
            }
        }

        /// <summary>
        /// CommandRemoveGMapRegion 을 보냄
        /// </summary>
        public void CommandRemoveGMapRegion(GMapObjectControl gmapObjectControl)
        {
            EventHandler<GMapObjectControlEventArgs> updatingGMapID = eCommandRemoveGMapRegion;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapObjectControlEventArgs(gmapObjectControl));
            }
        }

        /// <summary>
        /// CommandModifiedFinishedGMapRegion 을 보냄
        /// </summary>
        public void CommandModifiedFinishedGMapRegion(GMapObjectControl gmapObjectControl)
        {
            EventHandler<GMapObjectControlEventArgs> updatingGMapID = eCommandModifyFinishedGMapRegion;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapObjectControlEventArgs(gmapObjectControl));
            }
        }

        /// <summary>
        /// CommandModifiedCanceledGMapRegion 을 보냄
        /// </summary>
        public void CommandModifiedCanceledGMapRegion(GMapObjectControl gmapObjectControl)
        {
            EventHandler<GMapObjectControlEventArgs> updatingGMapID = eCommandModifyCanceledGMapRegion;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapObjectControlEventArgs(gmapObjectControl));
            }
        }

        /// <summary>
        /// CommandModifyGMapRegion 을 보냄
        /// </summary>
        public void CommandModifyGMapRegion(GMapObjectControl gmapObjectControl)
        {
            EventHandler<GMapObjectControlEventArgs> updatingGMapID = eCommandModifyGMapRegion;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapObjectControlEventArgs(gmapObjectControl));
            }
        }

        /// <summary>
        /// CommandModifyConfirmGMapRegion 을 보냄
        /// </summary>
        public bool CommandModifyConfirmGMapRegion(GMapObjectControl gmapObjectControl)
        {
            // The result is false whether or not a handler ran, so the return value carries no
            // outcome from the handlers.
            EventHandler<GMapObjectControlEventArgs> updatingGMapID = eCommandModifyConfirmGMapRegion;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapObjectControlEventArgs(gmapObjectControl));
            }
            return false;
        }

        /// <summary>
        /// CommandShowInstantPlayer 을 보냄
        /// </summary>
        public void CommandShowInstantPlayer( Log eventLog )
        {
            // The log is passed as given. This raises eCommandShowInstantPlayer, not the viewer
            // event.
            EventHandler<GMapLogEventArgs> updatingGMapID = eCommandShowInstantPlayer;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapLogEventArgs(eventLog));
            }
        }
        
        /// <summary>
        /// CommandShowInstantViewer 을 보냄
        /// </summary>
        public void CommandShowInstantViewer( Log eventLog )
        {
            // The log is passed as given. This raises eCommandShowInstantViewer, not the player
            // event.
            EventHandler<GMapLogEventArgs> updatingGMapID = eCommandShowInstantViewer;

            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapLogEventArgs(eventLog));
            }
        }        

        /// <summary>
        /// CommandRemoveSelectedFavorite 을 보냄
        /// </summary>
        public void CommandRemoveSelectedFavorite(List<GMapObject> favoriteList)
        {
            // The favorite list is passed as given, without checks.
            EventHandler<GMapFavoriteListEventArgs> updatingGMapID = eCommandRemoveSelectedFavorite;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapFavoriteListEventArgs(favoriteList));
            }
        }

        /// <summary>
        /// AlarmOut On 을 보냄
        /// </summary>
        public void CommandAlarmOutOn(Guid uid)
        {
            // The Guid is passed unchecked, so Guid.Empty reaches handlers as well.
            EventHandler<GMapAlarmOutOnOffEventArgs> updatingGMapID = eCommandAlarmOutOn;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapAlarmOutOnOffEventArgs(uid));
            }
        }

        /// <summary>
        /// AlarmOut Off 을 보냄
        /// </summary>
        public void CommandAlarmOutOff(Guid uid)
        {
            // The Guid is passed unchecked, so Guid.Empty reaches handlers as well.
            EventHandler<GMapAlarmOutOnOffEventArgs> updatingGMapID = eCommandAlarmOutOff;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapAlarmOutOnOffEventArgs(uid));
            }
        }

        /// <summary>
        /// CommandModifyHomePosition 을 보냄
        /// </summary>
        public void CommandModifyHomePosition()
        {
            EventHandler<EventArgs> updatingGMapID = eCommandModifyHomePosition;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new EventArgs());
            }
        }

        /// <summary>
        /// CommandRemoveHomePosition 을 보냄
        /// </summary>
        public void CommandRemoveHomePosition()
        {
            EventHandler<EventArgs> updatingGMapID = eCommandRemoveHomePosition;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new EventArgs());
            }
        }

        /// <summary>
        /// CommandUpdateGMapFloorListSelection 을 보냄
        /// </summary>
        public void CommandUpdateGMapFloorListSelection(string floorLayerID)
        {
            // The floor ID is passed unchecked.
            EventHandler<GMapStringEventArgs> updatingGMapID = eCommandUpdateGMapFloorListSelection;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new GMapStringEventArgs(floorLayerID));
            }
        }

        /// <summary>
        /// ToggledGMapSelectMode 를 보냄
        /// </summary>
        public void NotifyGMapToggledSelectMode()
        {
            EventHandler<EventArgs> updatingGMapID = eNotifyGMapToggledGMapSelectMode;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new EventArgs());
            }
        }

        /// <summary>
        /// ToggledGMapAddSpotMode 를 보냄
        /// </summary>
        public void NotifyGMapToggledAddSpotMode()
        {
            EventHandler<EventArgs> updatingGMapID = eNotifyGMapToggledGMapAddSpotMode;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new EventArgs());
            }
        }

        /// <summary>
        /// ToggledMeasureDistance 를 보냄
        /// </summary>
        public void NotifyGMapToggledMesureDistance()
        {
            // This raises eNotifyGMapToggledMeasureDistance.
            EventHandler<EventArgs> updatingGMapID = eNotifyGMapToggledMeasureDistance;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new EventArgs());
            }
        }

        /// <summary>
        /// ToggledAlarmTracking 를 보냄
        /// </summary>
        public void NotifyGMapToggledAlarmTracking()
        {
            EventHandler<EventArgs> updatingGMapID = eNotifyGMapToggledAlarmTracking;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new EventArgs());
            }
        }

        /// <summary>
        /// GMapEventClear 를 보냄
        /// </summary>
        public void NotifyGMapEventClear()
        {
            EventHandler<EventArgs> updatingGMapID = eNotifyGMapEventClear;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new EventArgs());
            }
        }

        /// <summary>
        /// GMapRefreshMap 를 보냄
        /// </summary>
        public void NotifyGMapRefreshMap()
        {
            EventHandler<EventArgs> updatingGMapID = eNotifyGMapRefreshMap;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new EventArgs());
            }
        }

        /// <summary>
        /// GMapScreenShot 를 보냄
        /// </summary>
        public void NotifyGMapScreenShot()
        {
            EventHandler<EventArgs> updatingGMapID = eNotifyGMapScreenShot;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new EventArgs());
            }
        }
        /// <summary>
        /// GMapCapture 를 보냄
        /// </summary>
        public void NotifyGMapCapture()
        {
            EventHandler<EventArgs> updatingGMapID = eNotifyGMapCapture;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new EventArgs());
            }
        }
        /// <summary>
        /// GMapPrint 를 보냄
        /// </summary>
        public void NotifyGMapPrint()
        {
            EventHandler<EventArgs> updatingGMapID = eNotifyGMapPrint;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new EventArgs());
            }
        }
        /// <summary>
        /// GMapGoHome 를 보냄
        /// </summary>
        public void NotifyGMapGoHome()
        {
            // This raises eNotifyGMapGoHome, not eCommandGMapGoHome.
            EventHandler<EventArgs> updatingGMapID = eNotifyGMapGoHome;
            if (updatingGMapID != null)
            {
                updatingGMapID(this, new EventArgs());
            }
        }
        #endregion

        /// <summary>
        /// This is static, so it is shared by both messenger instances rather than held per
        /// instance.
        /// </summary>
        public static int m_nCurrentBuildingZoomLevel = 0;

        #region Singleton Martial(Multi Thread 적용)
        // 단일화된 Nested 리소스에 대한 인스턴스
        private class Nested
        {
            // 외부 클래스의 인스턴스를 생성한 후 해당 인스턴스를 반환한다.
            internal static readonly GMapMessenger instance = new GMapMessenger();
        }
        /// <summary>
        /// This is a second, independent messenger with its own events and instance fields such as
        /// m_strModifiedAreaID, m_bIsModifiedArea and m_CurrentModifiedType.
        /// </summary>
        private class NestedEventViewer
        {
            // 외부 클래스의 인스턴스를 생성한 후 해당 인스턴스를 반환한다.
            internal static readonly GMapMessenger instance = new GMapMessenger();
        }

        /// <summary>
        /// This is static and defaults to NEVER_MIND, so Instance returns the first messenger until
        /// it is changed.
        /// </summary>
        public static GMapViewerType m_vieweType = GMapViewerType.NEVER_MIND;

        /// <summary>
        /// Reads m_vieweType on every call. NEVER_MIND returns one messenger and any other value
        /// returns a second one. Handlers subscribed on one instance never see notifications raised
        /// on the other. Set m_vieweType before subscribing or raising, because changing it later
        /// makes Instance return a different object.
        /// </summary>
        public static GMapMessenger Instance
        {
            get
            {
                if (m_vieweType == GMapViewerType.NEVER_MIND)
                {
                    return Nested.instance;
                }
                else
                {
                    return NestedEventViewer.instance;
                }
            }
        }
        #endregion

        /// <summary>
        /// 수정 중인 Polygon ID
        /// </summary>
        public string m_strModifiedAreaID = "";

        /// <summary>
        /// NONE is the first member and the default for m_CurrentModifiedType, meaning nothing is
        /// being modified.
        /// </summary>
        public enum MODIFY_TYPE
        {
            NONE,
            SPOT,
            AREA,
            ROUTE
        }

        /// <summary>
        /// Modify된 Area가 있는지 여부값(false : 없음, true : 있음)
        /// </summary>
        public bool m_bIsModifiedArea = false;

        /// <summary>
        /// 수정된 Area가 있을경우 종료 시 메시지 표시할 객체타입 지정
        /// </summary>
        public MODIFY_TYPE m_CurrentModifiedType = MODIFY_TYPE.NONE;

        /// <summary>
        /// This is static, so it is shared by both messenger instances.
        /// </summary>
        public static bool m_bMoveBuildingControls = false;
    }
}
