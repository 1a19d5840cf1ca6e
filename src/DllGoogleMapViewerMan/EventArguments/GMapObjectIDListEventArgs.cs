/*
 * Carries a list of object ID strings, stored by reference without copying.
 */
using System;
using System.Collections.Generic;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapObjectIDListEventArgs: EventArgs
    {
        public List<string> IDList;



        public GMapObjectIDListEventArgs(List<string> idList)
        {
            this.IDList = idList;
        }
    }
}
