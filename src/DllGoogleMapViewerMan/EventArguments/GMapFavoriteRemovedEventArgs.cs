/*
 * Event payload listing the GMapObject items removed from favorites. The list reference given to
 * the constructor is stored directly, not copied.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DllGoogleMapViewerMan.Model;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapFavoriteRemovedEventArgs : EventArgs
    {
        public List<GMapObject> RemovedFavoriteList;

        public GMapFavoriteRemovedEventArgs(List<GMapObject> removedFavoriteList)
        {
            this.RemovedFavoriteList = removedFavoriteList;
        }
    }
}
