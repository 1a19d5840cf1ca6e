/*
 * Carries the outcome of adding a favorite: the GMapFavorite involved and a success flag. The flag
 * defaults to true when the caller omits it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DllGoogleMapViewerMan.Model;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapAddFavoriteCompletedEventArgs : EventArgs
    {
        public bool IsSuccess { get; private set; }

        public GMapFavorite GMapFavorite { get; private set; }

        public GMapAddFavoriteCompletedEventArgs(GMapFavorite gmapFavorite, bool isSuccess = true)
        {
            this.GMapFavorite = gmapFavorite;
            this.IsSuccess = isSuccess;
        }
    }
}
