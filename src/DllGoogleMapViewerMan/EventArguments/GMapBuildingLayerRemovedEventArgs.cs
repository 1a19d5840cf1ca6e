/*
 * Event data carrying the building layer that was removed, stored by reference in the public
 * RemovedBuildingLayer field.
 */
using DllGoogleMapViewerMan.Model.Layers;
using System;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapBuildingLayerRemovedEventArgs: EventArgs
    {
        public GMapBuildingLayer RemovedBuildingLayer;

        public GMapBuildingLayerRemovedEventArgs(GMapBuildingLayer removedBuildingLayer)
        {
            this.RemovedBuildingLayer = removedBuildingLayer;
        }
    }
}
