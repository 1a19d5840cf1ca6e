/*
 * Event data carrying the normal layer that was removed, kept by reference in RemovedLayer.
 */
using DllGoogleMapViewerMan.Model.Layers;
using System;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapNormalLayerRemovedEventArgs : EventArgs
    {
        public GMapNormalLayer RemovedLayer;



        public GMapNormalLayerRemovedEventArgs(GMapNormalLayer removedLayer)
        {
            this.RemovedLayer = removedLayer;
        }
    }
}
