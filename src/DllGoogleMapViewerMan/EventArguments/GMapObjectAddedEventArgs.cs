/*
 * Event data carrying the map object that was added, kept in AddedObject.
 */
using DllGoogleMapViewerMan.Model;
using System;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapObjectAddedEventArgs: EventArgs
    {
        public GMapObject AddedObject;



        public GMapObjectAddedEventArgs(GMapObject addedObject)
        {
            this.AddedObject = addedObject;
        }
    }
}
