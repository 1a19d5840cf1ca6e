/*
 * Event payload carrying the GMapObject items chosen as cameras to show. The caller's list
 * reference is kept as is.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DllGoogleMapViewerMan.Model;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapShowCameraEventArgs : EventArgs
    {
        public List<GMapObject> SelectedCameraList;

        public GMapShowCameraEventArgs(List<GMapObject> selectedCameraList)
        {
            this.SelectedCameraList = selectedCameraList;
        }
    }
}
