/*
 * Carries a list of GMapObject instances. The list is stored by reference, so the sender and the
 * handlers share it.
 */
using DllGoogleMapViewerMan.Model;
using System;
using System.Collections.Generic;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapObjectListEventArgs: EventArgs
    {
        public List<GMapObject> GMapObjectList;

        public GMapObjectListEventArgs(List<GMapObject> gmapObjectList)
        {
            this.GMapObjectList = gmapObjectList;
        }
    }
}
