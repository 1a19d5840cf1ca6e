/*
 * Event data carrying the normal layer that was added, kept by reference in AddedLayer.
 */
using DllGoogleMapViewerMan.Model.Layers;
using System;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapNormalLayerAddedEventArgs : EventArgs
    {
        public GMapNormalLayer AddedLayer;



        public GMapNormalLayerAddedEventArgs(GMapNormalLayer addedLayer)
        {
            this.AddedLayer = addedLayer;
        }
    }
}
