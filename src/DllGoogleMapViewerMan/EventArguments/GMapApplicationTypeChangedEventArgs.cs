/*
 * Event data that carries a GMapApplicationType value to handlers; the constructor stores it in
 * the public ApplicationType field.
 */
using DllGoogleMapViewerMan.Common;
using System;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapApplicationTypeChangedEventArgs: EventArgs
    {
        public GMapApplicationType ApplicationType;



        public GMapApplicationTypeChangedEventArgs(GMapApplicationType applicationType)
        {
            this.ApplicationType = applicationType;
        }
    }
}
