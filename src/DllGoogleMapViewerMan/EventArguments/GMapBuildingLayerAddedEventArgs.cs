/*
 * Event data carrying the building layer that was added; the constructor stores the given
 * reference in AddedBuildingLayer.
 */
using DllGoogleMapViewerMan.Model.Layers;
using System;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapBuildingLayerAddedEventArgs: EventArgs
    {
        public GMapBuildingLayer AddedBuildingLayer;



        public GMapBuildingLayerAddedEventArgs(GMapBuildingLayer addedBuildingLayer)
        {
            this.AddedBuildingLayer = addedBuildingLayer;
        }
    }
}
