/*
 * Event payload reporting a GMapEditMode value, which the constructor stores in a public field
 * that handlers can overwrite.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DllGoogleMapViewerMan.Common;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapEditModeChangedEventArgs : EventArgs
    {
        public GMapEditMode EditMode;

        public GMapEditModeChangedEventArgs(GMapEditMode editMode)
        {
            this.EditMode = editMode;
        }
    }
}
