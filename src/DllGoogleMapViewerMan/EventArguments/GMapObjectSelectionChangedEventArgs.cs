/*
 * Event payload holding the list of selected GMapObject items. The property has a private setter,
 * so only the constructor assigns it, but the list itself stays mutable.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DllGoogleMapViewerMan.Model;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapObjectSelectionChangedEventArgs : EventArgs
    {
        public List<GMapObject> SelectedObjectList { get; private set; }

        public GMapObjectSelectionChangedEventArgs(List<GMapObject> selectedObjectList)
        {
            this.SelectedObjectList = selectedObjectList;
        }
    }
}
