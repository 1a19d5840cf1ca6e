using DllGoogleMapViewerMan.Common;

namespace DllGoogleMapViewerMan.Util
{
    public enum PointType
    {
        Lat = 0,
        Lon,
    }
}
