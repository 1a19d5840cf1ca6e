/*
 * Event payload carrying geocoder result items. The field starts as an empty list, but the
 * constructor replaces it with the argument, so passing null leaves Result null.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DllGoogleMapViewerMan.Model;
using DllGoogleMapViewerMan.Common;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapGeocoderResultReceivedEventArgs : EventArgs
    {
        public List<GMapGeocoderResultItem> Result = new List<GMapGeocoderResultItem>();

        public GMapGeocoderResultReceivedEventArgs(List<GMapGeocoderResultItem> result)
        {
            this.Result = result;
        }
    }
}
