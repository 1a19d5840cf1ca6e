/*
 * Event data carrying the floor layer that was removed, kept by reference in RemovedFloor.
 */
using DllGoogleMapViewerMan.Model.Layers;
using System;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapFloorLayerRemovedEventArgs: EventArgs
    {
        public GMapFloorLayer RemovedFloor;



        public GMapFloorLayerRemovedEventArgs(GMapFloorLayer removedFloor)
        {
            this.RemovedFloor = removedFloor;
        }
    }
}
