/*
 * Lists the removed map objects so that several removals can travel in one event; the list is kept
 * by reference.
 */
using DllGoogleMapViewerMan.Model;
using System;
using System.Collections.Generic;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapObjectRemovedEventArgs: EventArgs
    {
        public List<GMapObject> RemovedObjectList;



        public GMapObjectRemovedEventArgs(List<GMapObject> removedObjectList)
        {
            this.RemovedObjectList = removedObjectList;
        }
    }
}
