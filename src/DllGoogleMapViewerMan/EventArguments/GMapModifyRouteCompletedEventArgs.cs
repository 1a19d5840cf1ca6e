/*
 * Reports that a route modification ended, with a success flag that defaults to true. The
 * RouteControl is exposed through a property named GMapFavorite.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DllGoogleMapViewerMan.Model;
using DllGoogleMapViewerMan.Controls;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapModifyRouteCompletedEventArgs : EventArgs
    {
        public bool IsSuccess { get; private set; }

        public RouteControl GMapFavorite { get; private set; }

        public GMapModifyRouteCompletedEventArgs(RouteControl gmapFavoriteRoute, bool isSuccess = true)
        {
            this.GMapFavorite = gmapFavoriteRoute;
            this.IsSuccess = isSuccess;
        }
    }
}
