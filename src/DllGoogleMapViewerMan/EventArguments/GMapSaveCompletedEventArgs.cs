/*
 * Event payload carrying only a boolean that tells whether a save completed successfully.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapSaveCompletedEventArgs : EventArgs
    {
        public bool IsSuccess;

        public GMapSaveCompletedEventArgs(bool isSuccess)
        {
            this.IsSuccess = isSuccess;
        }
    }
}
