/*
 * Event payload for a pan request: a GoogleMapPanType direction plus latitude and longitude
 * distances. The constructor sets all three, replacing the Left and 0.0 defaults.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapPanEventArgs : EventArgs
    {
        public GoogleMapPanType PanType = GoogleMapPanType.Left;
        public double DistanceLat = 0.0;
        public double DistanceLng = 0.0;

        public GMapPanEventArgs(GoogleMapPanType panType, double distanceLat, double distanceLng)
        {
            this.PanType = panType;
            this.DistanceLat = distanceLat;
            this.DistanceLng = distanceLng;
        }
    }
}
