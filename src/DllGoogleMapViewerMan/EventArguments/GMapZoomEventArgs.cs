/*
 * Event payload carrying a GoogleMapZoomType. ZoomIn is only the initialiser and is always
 * replaced by the constructor.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapZoomEventArgs : EventArgs
    {
        public GoogleMapZoomType ZoomType = GoogleMapZoomType.ZoomIn;

        public GMapZoomEventArgs(GoogleMapZoomType zoomType)
        {
            this.ZoomType = zoomType;
        }
    }
}
