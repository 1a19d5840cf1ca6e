/*
 * Map model for a camera icon that keeps its network endpoint, channel subtype and angle-of-view
 * settings on top of the shared UI-object geometry. The constructor hands the icon geometry to the
 * base class with the Camera object type and an empty parent ID, then stores the camera-specific
 * values. Clone builds a new instance by passing every current value back through that same
 * constructor.
 */
using CommonLib;
using CommonLib.Channels;
using DllGoogleMapViewerMan.Common;

namespace DllGoogleMapViewerMan.Model
{    
    public class GMapCamera : GMapUIObject
    {
        /// <summary>
        /// IP and Port have private setters, so only the constructor assigns them; Clone carries
        /// them over by passing them back in.
        /// </summary>
        public string IP
        {
            get;
            private set;
        }

        public int Port
        {
            get;
            private set;
        }

        public bool IsSetAngleOfView
        {
            get;
            set;
        }

        /// <summary>
        /// AngleEllipseLeft and AngleEllipseTop can only be set through the constructor, unlike
        /// AngleOfView, which has a public setter.
        /// </summary>
        public double AngleEllipseLeft
        {
            get;
            private set;
        }

        public double AngleEllipseTop
        {
            get;
            private set;
        }

        public double AngleOfView
        {
            get;
            set;
        }

        /// <summary>
        /// Defaults to 150 in the constructor, while DistanceYFromIcon defaults to -150.
        /// </summary>
        public double DistanceXFromIcon
        {
            get;
            set;
        }

        public double DistanceYFromIcon
        {
            get;
            set;
        }

        public bool IsVisibleCameraView
        {
            get;
            set;
        }

        public CHANNEL_SUB_TYPE CameraSubType
        {
            get;
            set;
        }

        /// <summary>
        /// A camera is always created without a parent, because parentID is fixed to an empty
        /// string here. The angle defaults are written as 0L, which converts to 0.0 for the double
        /// parameters.
        /// </summary>
        public GMapCamera(string id, string name, string ip, int port, string strDes, CHANNEL_SUB_TYPE cameraSubType = CHANNEL_SUB_TYPE.NONE, bool isSetAngleOfView = false, double angleEllipseLeft = 0L, double angleEllipseTop = 0L, double angleOfView = 0L,
            bool isVisible = true, bool isVisibleCameraView = false, 
            bool isLocked = true, bool isPinned = true, double pinnedWidth = 36, double pinnedHeight = 36, 
            double distanceXFromIcon = 150, double distanceYFromIcon = -150,
            double objectX = 20, double objectY = 30, double objectWidth = 36, double objectHeight = 36)
            : base(id, name, GMapObjectType.Camera, strDes, parentID: string.Empty, isVisible: isVisible, isLocked: isLocked, isPinned: isPinned, pinnedWidth: pinnedWidth, pinnedHeight: pinnedHeight, 
                  objectX: objectX, objectY: objectY, objectWidth: objectWidth, objectHeight: objectHeight)
        {
            this.IP = ip;
            this.Port = port;
            this.IsSetAngleOfView = isSetAngleOfView;
            this.AngleEllipseLeft = angleEllipseLeft;
            this.AngleEllipseTop = angleEllipseTop;
            this.AngleOfView = angleOfView;
            this.DistanceXFromIcon = distanceXFromIcon;
            this.DistanceYFromIcon = distanceYFromIcon;
            this.IsVisibleCameraView = isVisibleCameraView;
            this.CameraSubType = cameraSubType;
        }

        public override GMapObject Clone()
        {
            // Arguments are positional and follow the constructor's parameter order exactly, so a
            // new property must be added to both. The copy keeps the same ID.
            return new GMapCamera(this.ID, this.Name, this.IP, this.Port, this.Description, this.CameraSubType, this.IsSetAngleOfView, this.AngleEllipseLeft, this.AngleEllipseTop, this.AngleOfView, 
                this.IsVisible, this.IsVisibleCameraView, this.IsLocked, this.IsPinned, this.PinnedWidth, this.PinnedHeight, this.DistanceXFromIcon, this.DistanceYFromIcon, this.ObjectX, this.ObjectY, this.ObjectWidth, this.ObjectHeight);
        }
    }
}
