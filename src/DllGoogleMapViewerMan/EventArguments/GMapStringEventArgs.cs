/*
 * Wraps one string value in the public StringValue field.
 */
using System;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapStringEventArgs: EventArgs
    {
        public string StringValue;



        public GMapStringEventArgs(string stringValue)
        {
            this.StringValue = stringValue;
        }
    }
}
