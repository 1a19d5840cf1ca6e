/*
 * Event payload reporting a GMapEnvironmentType value. The field is public and writable, so
 * handlers can change it after construction.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapEnvironmentChangedEventArgs : EventArgs
    {
        public GMapEnvironmentType EnvironmentType;

        public GMapEnvironmentChangedEventArgs(GMapEnvironmentType environmentType)
        {
            this.EnvironmentType = environmentType;
        }
    }
}
