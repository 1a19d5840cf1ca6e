using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.Util;
using Xunit;
using WPoint = System.Windows.Point;

namespace DllGoogleMapViewerMan.Tests
{
    public class MapMathTests
    {
        // The page answers positions as JavaScript numbers ("lat,lng", '.' decimals), whatever the console's culture.
        [Theory]
        [InlineData("37.402893,127.110494", new[] { 37.402893, 127.110494 })]
        [InlineData("-33.5,1e-3", new[] { -33.5, 0.001 })]
        [InlineData("", new double[0])]
        public void PagePositionIsParsedInAnyCulture(string answer, double[] expected)
        {
            CultureInfo previous = Thread.CurrentThread.CurrentCulture;
            // de-DE uses ',' as its decimal separator, so a culture-bound parse would misread
            // "37.402893".
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(expected, GMapJavaScriptResultParser.ParseDouble(answer, ',').ToArray());
            }
            finally
            {
                // The thread culture is restored so that it does not leak into later tests on this
                // thread.
                Thread.CurrentThread.CurrentCulture = previous;
            }
        }

        // Address search: the page sends one "name|lat|lng" line per result; a line it can't read is left out.
        [Fact]
        public void GeocoderAnswerGivesOneItemPerReadableLine()
        {
            // The second line has no fields and the third has an unreadable longitude, so both are
            // dropped. "\r\n" endings and the trailing newline are accepted.
            var items = GMapJavaScriptResultParser.ParseGeocoderResult(
                "Seoul, South Korea|37.566535|126.9779692\nno coordinates\nSeoul Station|37.5546788|x\r\nCity Hall|37.5663|126.9779\r\n");

            Assert.Equal(new[] { "Seoul, South Korea", "City Hall" }, items.Select(i => i.Name));
            Assert.Equal(37.566535, items[0].PointLatLng.Lat);
            Assert.Equal(126.9779, items[1].PointLatLng.Lng);
            Assert.Empty(GMapJavaScriptResultParser.ParseGeocoderResult(""));
        }

        // Measured distance (DistanceControl, route width, polygon sides): great-circle kilometres.
        [Theory]
        [InlineData(60, 0, 60, 1, 55.5969)]
        [InlineData(37.5665, 126.978, 35.1796, 129.0756, 325.111)]
        [InlineData(10, 179.5, 10, -179.5, 109.5056)]
        public void DistanceIsMeasuredOnTheEarth(double lat1, double lng1, double lat2, double lng2, double km)
        {
            // This allows a band of ±0.05% around the reference distance. At 60°N one degree of
            // longitude is about half its length at the equator, about 55.6 km.
            Assert.InRange(GMapMath.GetDistance(lat1, lng1, lat2, lng2, GMapMath.MeasureUnits.Kilometers), km * 0.9995, km * 1.0005);
        }

        // Whether a map object lies inside a building's outline (GMapObjectControl); no outline takes everything.
        [Theory]
        [InlineData("square", 5, 5, true)]
        [InlineData("square", 15, 5, false)]
        [InlineData("L", 2, 8, true)]
        [InlineData("L", 8, 8, false)]
        [InlineData("none", 100, 100, true)]
        public void PointInPolygon(string outline, double x, double y, bool inside)
        {
            WPoint[] points =
                outline == "square" ? new[] { new WPoint(0, 0), new WPoint(10, 0), new WPoint(10, 10), new WPoint(0, 10) } :
                outline == "L" ? new[] { new WPoint(0, 0), new WPoint(10, 0), new WPoint(10, 5), new WPoint(5, 5), new WPoint(5, 10), new WPoint(0, 10) } :
                null;

            Assert.Equal(inside, GMapCommonUtil.PointInPolygon(x, y, points));
        }

        // Loading the saved map skips an object whose type it does not know (GMapLoadHandler, the models).
        [Theory]
        [InlineData("FavoriteRegion", true)]
        [InlineData("Bogus", false)]
        [InlineData("99", false)]
        public void OnlyKnownObjectTypesAreRead(string saved, bool known)
        {
            Assert.Equal(known, EnumUtil.EnableParseEnum<GMapObjectType>(saved));
            if (known)
            {
                Assert.Equal(GMapObjectType.FavoriteRegion, EnumUtil.ParseEnum<GMapObjectType>(saved));
            }
        }
    }
}
