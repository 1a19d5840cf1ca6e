/*
 * Event payload holding the X and Y offsets of a moving map object, kept as doubles in public
 * fields.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapObjectMovingEventArgs : EventArgs
    {
        public double GapX;
        public double GapY;
        
        public GMapObjectMovingEventArgs(double gapX, double gapY)
        {
            this.GapX = gapX;
            this.GapY = gapY;
        }
    }
}
