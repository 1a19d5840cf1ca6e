/*
 * Event data carrying the map object that was modified, kept by reference in ModifiedObject.
 */
using DllGoogleMapViewerMan.Model;
using System;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapObjectModifiedEventArgs: EventArgs
    {
        public GMapObject ModifiedObject;



        public GMapObjectModifiedEventArgs(GMapObject modifiedObject)
        {
            this.ModifiedObject = modifiedObject;
        }
    }
}
