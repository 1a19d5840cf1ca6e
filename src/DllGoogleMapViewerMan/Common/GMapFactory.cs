/*
 * Builds map object controls from GMapObject models. The CreateGMapObject overloads take a screen
 * center point, a screen rect, a screen center with a size, or a lat/lng center with a lat/lng
 * size. Each converts its input step by step until it reaches the final overload, which takes a
 * lat/lng center and a bound point. That overload looks up the device channel in DataCenter by the
 * object's ID parsed as a Guid. It then picks the control class by GMapObjectType, sets connection
 * and alarm state from the channel, and places the control. For cameras it also builds a pinned
 * CameraViewControl, and XScreen requests from that view pass through MyRequest to the delegate
 * given to SetRequestForXScreen.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using CommonLib;
using CommonLib.Channels;
using DllGoogleMapViewerMan.Controls;
using DllGoogleMapViewerMan.Model;

namespace DllGoogleMapViewerMan.Common
{
    public class GMapFactory
    {
        public delegate void Dele_Request(RequestObj reqObj);

        /// <summary>
        /// Stays null until SetRequestForXScreen is called; until then MyRequest silently drops
        /// requests.
        /// </summary>
        public GMapFactory.Dele_Request RequestForXScreen = null;

        GoogleMapControl xGMapControl = null;
        GMapContainerControl gmapContainerControl = null;
        DataCenter m_DataCenter = DataCenter.GetInstance();
        public GMapFactory(GMapContainerControl gmapContainerControl)
        {
            this.xGMapControl = gmapContainerControl.xGMapControl;
            this.gmapContainerControl = gmapContainerControl;
        }

        public GMapObjectControl CreateGMapObject(GMapObject gmapObject, System.Windows.Point centerPoint, GMapObjectType gmapObjectType)
        {
            // Builds a fixed 200 by 200 box around the point; for example, center (300, 200)
            // becomes a rect at (200, 100) with size 200 by 200.
            return CreateGMapObject(gmapObject, new System.Windows.Rect(new System.Windows.Point(centerPoint.X - 100, centerPoint.Y - 100), new System.Windows.Size( 200,  200)), gmapObjectType );
        }

        public GMapObjectControl CreateGMapObject(GMapObject gmapObject, System.Windows.Rect rect, GMapObjectType gmapObjectType)
        {
            // Recovers the rect's center; the rect (200, 100, 200, 200) gives (300, 200) again.
            Point centerPoint = new Point( rect.X + (rect.Width / 2.0), rect.Y + (rect.Height / 2.0));
            return CreateGMapObject(gmapObject, centerPoint, new Size(rect.Width, rect.Height), gmapObjectType);
        }

        public GMapObjectControl CreateGMapObject(GMapObject gmapObject, System.Windows.Point center, System.Windows.Size size, GMapObjectType gmapObjectType)
        {
            // Screen coordinates are truncated to int before conversion, so any fractional pixel
            // is lost.
            PointLatLng centerLatLng = xGMapControl.FromLocalToLatLng((int)center.X, (int)center.Y);

            // Converts the corner half a width and half a height away from the center. Its
            // distance from the center in lat and lng gives the half-spans.
            PointLatLng rightTopLatLng = xGMapControl.FromLocalToLatLng(
                (int)(center.X + (size.Width/2.0)),
                (int)(center.Y + (size.Height/2.0))
                );

            // Doubles the absolute half-spans, so the corner's direction does not matter. Width
            // holds the latitude span and Height the longitude span; a center latitude of 37.50
            // and a corner latitude of 37.49 give a Width of 0.02.
            return CreateGMapObject( gmapObject, centerLatLng, new Size( Math.Abs( (rightTopLatLng.Lat - centerLatLng.Lat) * 2.0 ), Math.Abs( (rightTopLatLng.Lng - centerLatLng.Lng) * 2.0 )), gmapObjectType);
        }

        public GMapObjectControl CreateGMapObject(GMapObject gmapObject, PointLatLng centerLatLng, Size sizeLatLng, GMapObjectType gmapObjectType, bool isSelected = true)
        {
            // Keeps the same convention, adding half of Width to Lat and half of Height to Lng.
            // Center (37.5, 127.0) with size (0.02, 0.04) gives a bound of (37.51, 127.02).
            PointLatLng rightTopLatLng = new PointLatLng( centerLatLng.Lat + (sizeLatLng.Width / 2.0), centerLatLng.Lng + (sizeLatLng.Height / 2.0));
            return CreateGMapObject( gmapObject, centerLatLng, rightTopLatLng, gmapObjectType, isSelected );
        }
        public GMapObjectControl CreateGMapObject(GMapObject gmapObject, PointLatLng centerLatLng, PointLatLng boundLatLng, GMapObjectType gmapObjectType, bool isSelected = true)
        {
            GMapObjectControl retGmapObjectControl;

            BaseUnit Unit = null;
            Guid UnitID = Guid.Empty;
            // An ID that does not parse as a Guid leaves Unit null. Camera, Sensor and Alarm then
            // return null, while the other types continue and end up marked Removed.
            if (Guid.TryParse(gmapObject.ID, out UnitID))
            {
                Unit = m_DataCenter.GetChannel(UnitID);
            }

            if (gmapObjectType == GMapObjectType.Camera)
            {
                if (null == Unit)
                    return null;

                retGmapObjectControl = new CameraIconControl(xGMapControl, gmapObject);
                // The view control gets the result of Clone, pinned at the default camera view
                // size, while the icon keeps gmapObject itself.
                GMapCamera copyGMapObject = (gmapObject as GMapCamera).Clone() as GMapCamera;
                if (copyGMapObject == null)
                {
                    return null;
                }
                copyGMapObject.IsPinned = true;
                copyGMapObject.PinnedWidth = GMapConstSet.CameraViewDefaultWidth;
                copyGMapObject.PinnedHeight = GMapConstSet.CameraViewDefaultHeight;

                CameraViewControl cameraViewControl = new CameraViewControl(xGMapControl, copyGMapObject);
                cameraViewControl.CameraIconControl = retGmapObjectControl as CameraIconControl;
                // The view is wired to MyRequest rather than to the current delegate, so a
                // delegate set later through SetRequestForXScreen still receives its requests.
                cameraViewControl.SetRequestForXScreen(MyRequest);
                cameraViewControl.Width = copyGMapObject.PinnedWidth;
                cameraViewControl.Height = copyGMapObject.PinnedHeight;

                (retGmapObjectControl as CameraIconControl).CameraViewControl = cameraViewControl;
            }
            else if (gmapObjectType == GMapObjectType.Sensor)
            {
                if (null == Unit)
                    return null;

                retGmapObjectControl = new SensorControl(xGMapControl, gmapObject);

            }

            else if (gmapObjectType == GMapObjectType.Alarm)
            {
                if (null == Unit)
                    return null;
                retGmapObjectControl = new AlarmControl(xGMapControl, gmapObject);
            }

            else if (gmapObjectType == GMapObjectType.Icon)
            {
                retGmapObjectControl = new IconControl(xGMapControl, gmapObject);
            }
            else if (gmapObjectType == GMapObjectType.Polygon)
            {
                retGmapObjectControl = new PolygonControl(xGMapControl, gmapObject);
            }
            else if (gmapObjectType == GMapObjectType.FavoritePoint)
            {
                retGmapObjectControl = new FavoritePointControl(xGMapControl, gmapObject);
            }
            else if (gmapObjectType == GMapObjectType.Building)
            {
                retGmapObjectControl = new BuildingControl(xGMapControl, gmapObject);
            }
            else
            {
                // Any type not handled above yields null instead of a control.
                return null;
            }

            // isSelected defaults to true, so controls are selected on creation unless the caller
            // opts out.
            if (isSelected)
            {
                retGmapObjectControl.Select();
            }

            #region 디바이스 상태 설정

            // Unit can only be null here for Icon, Polygon, FavoritePoint and Building, because
            // the device types have already returned. A Status of 0 or a disabled unit counts as
            // Disconnected; any other status counts as Connected.
            if (null == Unit)
            {
                retGmapObjectControl.DeviceStatus = GMapDeviceStatus.Removed;
            }
            else
            {
                if (Unit.Status == 0 || Unit.Status == 0 || Unit.Disable)
                {
                    retGmapObjectControl.DeviceStatus = GMapDeviceStatus.Disconnected;
                }
                else
                {
                    retGmapObjectControl.DeviceStatus = GMapDeviceStatus.Connected;
                }

                // 알람인 경우 알람 색상 표시
                if (gmapObjectType == GMapObjectType.Alarm)
                {
                    // The alarm is on only when the FAENTITY_HAS_ALARM bit is set in Status,
                    // whatever the other bits are.
                    retGmapObjectControl.AlarmStatusOn = ((long)Unit.Status & (long)ENTITY_STATUS.FAENTITY_HAS_ALARM) == (long)ENTITY_STATUS.FAENTITY_HAS_ALARM;
                }
                // 센서인 경우 인터폰 상태 초기화
                if (gmapObjectType == GMapObjectType.Sensor)
                {
                    retGmapObjectControl.IntercomStatus = GMapObjectControl.INTERCOM_STATUS.NORMAL;
                }
            }



            #endregion


            // The center and bound are set before UpdateGMapObjectRect is called on the control.
            retGmapObjectControl.CenterLatLng = centerLatLng;
            retGmapObjectControl.BoundLatLng = boundLatLng;
            retGmapObjectControl.UpdateGMapObjectRect();
            retGmapObjectControl.Description = gmapObject.Description;

            if (gmapObjectType == GMapObjectType.Camera)
            {
                // GetLocalRect is called on the icon before the view is positioned; its return
                // value is not kept here.
                retGmapObjectControl.GetLocalRect();

                GMapCamera iconCamera = gmapObject as GMapCamera;
                if (iconCamera == null)
                {
                    return null;
                }
                // The offsets are read from the original model and written into the view's own
                // model, so the view is placed at the stored distance from the icon. The view's
                // rect and connecting line are then refreshed.
                double distanceXFromIcon = iconCamera.DistanceXFromIcon;
                double distanceYFromIcon = iconCamera.DistanceYFromIcon;

                CameraIconControl cameraIconControl = retGmapObjectControl as CameraIconControl;
                if (cameraIconControl == null)
                {
                    return null;
                }
                CameraViewControl cameraViewControl = cameraIconControl.CameraViewControl;

                GMapCamera cameraViewCamera = cameraViewControl.GMapObject as GMapCamera;
                if (cameraViewCamera != null)
                {
                    cameraViewCamera.DistanceXFromIcon = distanceXFromIcon;
                    cameraViewCamera.DistanceYFromIcon = distanceYFromIcon;
                }

                cameraViewControl.UpdateGMapObjectRect();
                cameraViewControl.UpdateConnectLinePosition();
            }

            return retGmapObjectControl;
        }

        public void SetRequestForXScreen(GMapFactory.Dele_Request requestForXScreen)
        {
            this.RequestForXScreen = requestForXScreen;
        }


        /// <summary>
        /// Forwards the request when a delegate is set; otherwise the request is dropped.
        /// </summary>
        public void MyRequest(RequestObj reqObj)
        {
            if (this.RequestForXScreen != null)
                this.RequestForXScreen(reqObj);
        }
    }
}
