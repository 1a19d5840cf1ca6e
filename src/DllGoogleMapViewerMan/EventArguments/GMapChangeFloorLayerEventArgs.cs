/*
 * Event payload pairing a building layer ID with a floor layer ID. The constructor overwrites the
 * empty-string initialisers, so null arguments are stored as null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DllGoogleMapViewerMan.Model;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapChangeFloorLayerEventArgs : EventArgs
    {
        public string SelectedBuildingLayerID = string.Empty;
        public string SelectedFloorLayerID = string.Empty;

        public GMapChangeFloorLayerEventArgs(string selectedBuildingLayerID, string selectedFloorLayerID)
        {
            this.SelectedBuildingLayerID = selectedBuildingLayerID;
            this.SelectedFloorLayerID = selectedFloorLayerID;
        }
    }
}
