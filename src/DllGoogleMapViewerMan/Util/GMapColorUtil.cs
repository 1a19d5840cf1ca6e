/*
 * Parses a color string through WPF's BrushConverter; any result that is not a SolidColorBrush
 * comes back null.
 */
using System.Windows.Media;

namespace DllGoogleMapViewerMan.Util
{
    public static class GMapColorUtil
    {
        // "#AARRGGBB", "#RRGGBB" 또는 색 이름
        public static SolidColorBrush ConvertFromString(string color)
        {
            return new BrushConverter().ConvertFromString(color) as SolidColorBrush;
        }
    }
}
