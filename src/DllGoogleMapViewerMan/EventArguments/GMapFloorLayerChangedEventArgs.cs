/*
 * Event payload carrying the ID string of the floor layer that is now selected, kept in a public
 * field.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapFloorLayerChangedEventArgs : EventArgs
    {
        public string SelectedFloorLayerID;

        public GMapFloorLayerChangedEventArgs(string selectedFloorLayerID)
        {
            this.SelectedFloorLayerID = selectedFloorLayerID;
        }
    }
}
