/*
 * An immutable pairing of a place name with its coordinates, set once in the constructor and
 * read-only outside the class.
 */
namespace DllGoogleMapViewerMan.Common
{
    public class GMapGeocoderResultItem
    {
        public string Name { get; private set; }
        public PointLatLng PointLatLng { get; private set; }

        public GMapGeocoderResultItem(string name, PointLatLng pointLatLng)
        {
            this.Name = name;
            this.PointLatLng = pointLatLng;
        }
    }
}
