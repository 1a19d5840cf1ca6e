/*
 * Event payload reporting a visibility change for the object identified by parent ID and object
 * ID. All three properties have public setters, so handlers can alter them.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapObjectVisibleChangedEventArgs : EventArgs
    {
        public string ParentID { get; set; }
        public string ObjectID { get; set; }
        public bool IsVisible { get; set; }

        public GMapObjectVisibleChangedEventArgs(string parentID, string objectID, bool isVisible)
        {
            this.ParentID = parentID;
            this.ObjectID = objectID;
            this.IsVisible = isVisible;
        }
    }
}
