/*
 * Event data carrying a single GMapObjectControl, the control on the map rather than its model
 * object.
 */
using DllGoogleMapViewerMan.Controls;
using System;

namespace DllGoogleMapViewerMan.EventArguments
{ 
    public class GMapObjectControlEventArgs : EventArgs
    {
        public GMapObjectControl GMapObjectControl;



        public GMapObjectControlEventArgs(GMapObjectControl gmapObjectControl)
        {
            this.GMapObjectControl = gmapObjectControl;
        }
    }
}
