using System;
using System.Collections.Generic;
using System.Globalization;
using DllGoogleMapViewerMan.Common;

namespace DllGoogleMapViewerMan.Util
{
    public enum PointType
    {
        Lat = 0,
        Lon,
    }

    public static class GMapJavaScriptResultParser
    {
        // "lat,lng" / "x,y" : JavaScript numbers ('.' decimal separator)
        public static List<double> ParseDouble(string text, char separator)
        {
            List<double> list = new List<double>();

            if (string.IsNullOrEmpty(text))
            {
                return list;
            }

            foreach (string token in text.Split(separator))
            {
                double value;
                // InvariantCulture keeps '.' as the decimal separator whatever the machine
                // culture. Tokens that fail to parse are dropped, so the list can be shorter than
                // the token count and callers must check Count.
                if (double.TryParse(token.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                {
                    list.Add(value);
                }
            }

            return list;
        }

        // Format sent by the GoogleMap page's CallForm_GeocodingResult(result):
        //   one record per geocoder result, records separated by '\n';
        //   each record is  name|lat|lng
        //     name : results[i].formatted_address, with any '|', '\r' or '\n' replaced by ' '
        //     lat, lng : results[i].geometry.location.lat() / .lng() as JavaScript numbers ('.' decimal separator)
        //   e.g. "Seoul, South Korea|37.566535|126.9779692\nSeoul Station, Seoul|37.5546788|126.9706069"
        //   no result or a geocoder error : "" (empty string)
        // Records that do not have three fields or valid numbers are skipped.
        public static List<GMapGeocoderResultItem> ParseGeocoderResult(string text)
        {
            List<GMapGeocoderResultItem> list = new List<GMapGeocoderResultItem>();

            if (string.IsNullOrEmpty(text))
            {
                return list;
            }

            // RemoveEmptyEntries skips blank records, such as the one a trailing '\n' leaves.
            foreach (string record in text.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // TrimEnd drops the '\r' of a "\r\n" line ending. Fields beyond the third are
                // ignored.
                string[] fields = record.TrimEnd('\r').Split('|');
                if (fields.Length < 3)
                {
                    continue;
                }

                double lat, lng;
                // A record is kept only if both lat and lng parse.
                if (!double.TryParse(fields[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out lat) ||
                    !double.TryParse(fields[2].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out lng))
                {
                    continue;
                }

                list.Add(new GMapGeocoderResultItem(fields[0].Trim(), new PointLatLng(lat, lng)));
            }

            return list;
        }
    }
}
