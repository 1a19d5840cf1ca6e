/*
 * Event payload wrapping a list of GMapObject favorites. The constructor stores the caller's list
 * reference itself, not a copy.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DllGoogleMapViewerMan.Model;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapFavoriteListEventArgs : EventArgs
    {
        public List<GMapObject> FavoriteList;

        public GMapFavoriteListEventArgs(List<GMapObject> favoriteList)
        {
            this.FavoriteList = favoriteList;
        }
    }
}
