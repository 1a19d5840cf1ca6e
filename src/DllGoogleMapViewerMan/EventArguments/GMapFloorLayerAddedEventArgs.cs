/*
 * Event data carrying the floor layer that was added, kept by reference in AddedFloor.
 */
using DllGoogleMapViewerMan.Model.Layers;
using System;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapFloorLayerAddedEventArgs: EventArgs
    {
        public GMapFloorLayer AddedFloor;



        public GMapFloorLayerAddedEventArgs(GMapFloorLayer addedFloor)
        {
            this.AddedFloor = addedFloor;
        }
    }
}
