/*
 * Converts a coordinate pair between decimal degrees and degree/minute/second form in both
 * directions. Each Convert overload passes the values to or from a GoogleMapCommonLib.GoogleDMS,
 * lets GoogleMapCommonLib do the arithmetic, and maps its hemisphere values to and from signs.
 * DmsLocation and DecimalLocation are the holders that go in and come back.
 */
namespace DllGoogleMapViewerMan.Util
{
    // 남위/서경은 Degrees가 음수 (Degrees가 0이면 IsNegative로 표시)
    public class DmsPoint
    {
        public int Degrees { get; set; }
        /// <summary>
        /// An int has no negative zero, so when Degrees is 0 this flag alone shows the southern or
        /// western side; it is also set when Degrees is negative.
        /// </summary>
        public bool IsNegative { get; set; }
        public int Minutes { get; set; }
        public double Seconds { get; set; }
    }

    public class DmsLocation
    {
        public DmsPoint Latitude { get; set; }
        public DmsPoint Longitude { get; set; }

        /// <summary>
        /// Both points are created here, so Convert and callers can set their fields straight away.
        /// </summary>
        public DmsLocation()
        {
            Latitude = new DmsPoint();
            Longitude = new DmsPoint();
        }
    }

    public class DecimalLocation
    {
        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }
    }

    // 도/분/초 <-> 십진 도 변환 (계산은 GoogleMapCommonLib의 ConvertDDDToDMS / ConvertDMSToDDD)
    public static class GMapDMSDDDConverter
    {
        public static DmsLocation Convert(DecimalLocation decimalLocation)
        {
            GoogleMapCommonLib.GoogleDMS googleDMS;
            // The decimal values are cast to double for the library, so any precision beyond
            // double is lost.
            GoogleMapCommonLib.ConvertDDDToDMS((double)decimalLocation.Latitude, (double)decimalLocation.Longitude, out googleDMS);

            DmsLocation dmsLocation = new DmsLocation();
            // South gives a negative Degrees, so 37 degrees south is stored as -37 with IsNegative
            // true.
            dmsLocation.Latitude.Degrees = (googleDMS.m_lat == GoogleMapCommonLib.GoogleDMS.GOOGLE_LAT.SOUTH) ? -googleDMS.m_nlatD : googleDMS.m_nlatD;
            dmsLocation.Latitude.IsNegative = (googleDMS.m_lat == GoogleMapCommonLib.GoogleDMS.GOOGLE_LAT.SOUTH);
            dmsLocation.Latitude.Minutes = googleDMS.m_nlatM;
            dmsLocation.Latitude.Seconds = googleDMS.m_dlatS;
            dmsLocation.Longitude.Degrees = (googleDMS.m_lon == GoogleMapCommonLib.GoogleDMS.GOOGLE_LON.WEST) ? -googleDMS.m_nlonD : googleDMS.m_nlonD;
            dmsLocation.Longitude.IsNegative = (googleDMS.m_lon == GoogleMapCommonLib.GoogleDMS.GOOGLE_LON.WEST);
            dmsLocation.Longitude.Minutes = googleDMS.m_nlonM;
            dmsLocation.Longitude.Seconds = googleDMS.m_dlonS;

            return dmsLocation;
        }

        public static DecimalLocation Convert(DmsLocation dmsLocation)
        {
            // Either a negative Degrees or IsNegative selects SOUTH or WEST, and the library gets
            // only the absolute degrees. So -37, and 37 with IsNegative set, both become 37 SOUTH.
            GoogleMapCommonLib.GoogleDMS googleDMS = new GoogleMapCommonLib.GoogleDMS(
                (dmsLocation.Latitude.Degrees < 0 || dmsLocation.Latitude.IsNegative) ? GoogleMapCommonLib.GoogleDMS.GOOGLE_LAT.SOUTH : GoogleMapCommonLib.GoogleDMS.GOOGLE_LAT.NORTH,
                System.Math.Abs(dmsLocation.Latitude.Degrees), dmsLocation.Latitude.Minutes, dmsLocation.Latitude.Seconds,
                (dmsLocation.Longitude.Degrees < 0 || dmsLocation.Longitude.IsNegative) ? GoogleMapCommonLib.GoogleDMS.GOOGLE_LON.WEST : GoogleMapCommonLib.GoogleDMS.GOOGLE_LON.EAST,
                System.Math.Abs(dmsLocation.Longitude.Degrees), dmsLocation.Longitude.Minutes, dmsLocation.Longitude.Seconds);

            double dLat;
            double dLon;
            GoogleMapCommonLib.ConvertDMSToDDD(googleDMS, out dLat, out dLon);

            DecimalLocation decimalLocation = new DecimalLocation();
            decimalLocation.Latitude = (decimal)dLat;
            decimalLocation.Longitude = (decimal)dLon;

            return decimalLocation;
        }
    }
}
