/*
 * Carries one GMapObject model instance in the public GMapObject field.
 */
using DllGoogleMapViewerMan.Model;
using System;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapObjectEventArgs: EventArgs
    {
        public GMapObject GMapObject;

        public GMapObjectEventArgs(GMapObject gmapObject)
        {
            this.GMapObject = gmapObject;
        }
    }
}
