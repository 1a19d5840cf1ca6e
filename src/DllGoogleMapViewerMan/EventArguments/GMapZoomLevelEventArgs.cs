/*
 * Event payload carrying an integer zoom level. The constructor replaces the initial 1 and checks
 * no range.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapZoomLevelEventArgs : EventArgs
    {
        public int ZoomLevel = 1;

        public GMapZoomLevelEventArgs(int zoomLevel)
        {
            this.ZoomLevel = zoomLevel;
        }
    }
}
