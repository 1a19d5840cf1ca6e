/*
 * Holds a latitude and longitude pair; Empty is the default value with both coordinates zero, so a
 * real point at 0,0 equals it.
 */
namespace DllGoogleMapViewerMan.Common
{
    public struct PointLatLng
    {
        public static readonly PointLatLng Empty = new PointLatLng();

        public double Lat { get; set; }
        public double Lng { get; set; }

        public PointLatLng(double lat, double lng)
            : this()
        {
            this.Lat = lat;
            this.Lng = lng;
        }
    }
}
