/*
 * Wraps a single Log, stored in the public eventLog field.
 */
using CommonLib.Control;
using System;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapLogEventArgs: EventArgs
    {
        public Log eventLog;



        public GMapLogEventArgs(Log eventLog)
        {
            this.eventLog = eventLog;
        }
    }
}
