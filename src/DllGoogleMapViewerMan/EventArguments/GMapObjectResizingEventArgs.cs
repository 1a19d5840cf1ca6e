/*
 * Event payload for a resize: X and Y offsets plus a GMapResizeType value. The constructor always
 * replaces the LT initialiser with its argument.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapObjectResizingEventArgs : EventArgs
    {
        public double GapX;
        public double GapY;
        public GMapResizeType ResizeType = GMapResizeType.LT;

        public GMapObjectResizingEventArgs(double gapX, double gapY, GMapResizeType resizeType)
        {
            this.GapX = gapX;
            this.GapY = gapY;
            this.ResizeType = resizeType;
        }
    }
}
