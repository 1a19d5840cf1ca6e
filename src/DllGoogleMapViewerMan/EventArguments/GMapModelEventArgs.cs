/*
 * Event payload identifying a model object by parent ID and ID, together with a visibility flag.
 * The constructor overwrites all three default initialisers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DllGoogleMapViewerMan.Model;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapModelEventArgs : EventArgs
    {
        public bool IsVisible = false;
        public string ParentID = string.Empty;
        public string ID = string.Empty;

        public GMapModelEventArgs(string parentID, string id, bool isVisible)
        {
            this.ParentID = parentID;
            this.ID = id;
            this.IsVisible = isVisible;
        }
    }
}
