/*
 * Moves or resizes groups of map controls in response to start, progress and end events raised by
 * the GMapMessenger singleton. A start event snapshots the affected controls and each one's
 * rectangle. Each progress event reapplies the received gaps to those snapshot rectangles. An end
 * event drops the snapshot. When nothing is selected, a move acts on every favorite point and a
 * resize acts on the view control of every camera icon. All handlers share the list fields and the
 * rectangle list, so a start must come before its progress events.
 */
using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.Controls;
using DllGoogleMapViewerMan.EventArguments;
using System;
using System.Collections.Generic;
using System.Windows;

namespace DllGoogleMapViewerMan.Handler
{
    public class GMapMoveResizeHandler
    {
        /// <summary>
        /// Container queried at each start for the selected controls and for the full control
        /// lists.
        /// </summary>
        private GMapContainerControl gmapContainerControl;
        /// <summary>
        /// Selected controls captured at the last move or resize start; null between an end and the
        /// next start, which makes the progress handlers return at once.
        /// </summary>
        private List<GMapObjectControl> controlList = new List<GMapObjectControl>();
        private List<CameraViewControl> controlList2 = new List<CameraViewControl>();
        private List<FavoritePointControl> controlList3 = new List<FavoritePointControl>();
        /// <summary>
        /// Rectangles captured at start, index-aligned with whichever list is active: controlList
        /// normally, controlList3 or controlList2 in the fallback case.
        /// </summary>
        private List<Rect> controlMouseDownRectList = new List<Rect>();

        /// <summary>
        /// Subscribes to the singleton's events, so this instance stays reachable through them
        /// until Release detaches it.
        /// </summary>
        public GMapMoveResizeHandler(GMapContainerControl gmapContainerControl)
        {
            this.gmapContainerControl = gmapContainerControl;

            GMapMessenger.Instance.eGMapObjectStartMove += new EventHandler<EventArgs>(Instance_eGMapObjectStartMove);
            GMapMessenger.Instance.eGMapObjectMoving += new EventHandler<GMapObjectMovingEventArgs>(Instance_eGMapObjectMoving);
            GMapMessenger.Instance.eGMapObjectEndMove += new EventHandler<EventArgs>(Instance_eGMapObjectEndMove);
            GMapMessenger.Instance.eGMapObjectStartResize += new EventHandler<EventArgs>(Instance_eGMapObjectStartResize);
            GMapMessenger.Instance.eGMapObjectResizing += new EventHandler<GMapObjectResizingEventArgs>(Instance_eGMapObjectResizing);
            GMapMessenger.Instance.eGMapObjectEndResize += new EventHandler<EventArgs>(Instance_eGMapObjectEndResize);
        }
        public void Release()
        {
            // Removing a newly built delegate detaches the earlier one, because delegate equality
            // compares the target and the method.
            GMapMessenger.Instance.eGMapObjectStartMove -= new EventHandler<EventArgs>(Instance_eGMapObjectStartMove);
            GMapMessenger.Instance.eGMapObjectMoving -= new EventHandler<GMapObjectMovingEventArgs>(Instance_eGMapObjectMoving);
            GMapMessenger.Instance.eGMapObjectEndMove -= new EventHandler<EventArgs>(Instance_eGMapObjectEndMove);
            GMapMessenger.Instance.eGMapObjectStartResize -= new EventHandler<EventArgs>(Instance_eGMapObjectStartResize);
            GMapMessenger.Instance.eGMapObjectResizing -= new EventHandler<GMapObjectResizingEventArgs>(Instance_eGMapObjectResizing);
            GMapMessenger.Instance.eGMapObjectEndResize -= new EventHandler<EventArgs>(Instance_eGMapObjectEndResize);

            if (controlList != null)
            {
                for (int i = 0; i < controlList.Count; i++)
                {
                     // Each tracked control gets its own Release call before the list is dropped.
                     controlList[i].Release();

                    controlList[i] = null;
                }
                controlList.Clear();
                controlList = null;
            }
            if (controlList2 != null)
            {
                for (int i = 0; i < controlList2.Count; i++)
                {
                    controlList2[i].Release();
                    controlList2[i] = null;
                }
                controlList2.Clear();
                controlList2 = null;
            }
            if (controlList3 != null)
            {
                for (int i = 0; i < controlList3.Count; i++)
                {
                    controlList3[i].Release();
                    controlList3[i] = null;
                }
                controlList3.Clear();
                controlList3 = null;
            }
        }

        void Instance_eGMapObjectStartMove(object sender, EventArgs e)
        {
            // Rectangles are read now so that every later Moving event works from the same
            // starting geometry.
            controlList = gmapContainerControl.GetSelectedGMapObjectControlList();

            controlMouseDownRectList = new List<Rect>();
            for (int i = 0; i < controlList.Count; i++)
            {
                controlMouseDownRectList.Add(controlList[i].GetLocalRect());
            }

            // Fallback with no selection: e.g. with three favorite points, controlList is empty,
            // controlList3 holds three entries and the rectangle list is rebuilt with their three
            // rectangles.
            if (controlList.Count == 0)
            {
                List<FavoritePointControl> controlList3 = new List<FavoritePointControl>();
                List<GMapObjectControl> gmapObjectControlList = gmapContainerControl.TotalFavoritePointControlList;
                for (int i = 0; i < gmapObjectControlList.Count; i++)
                {
                    // Only entries that really are FavoritePointControl are kept, so the rectangle
                    // indices match controlList3.
                    if (gmapObjectControlList[i] is FavoritePointControl)
                    {
                        controlList3.Add(gmapObjectControlList[i] as FavoritePointControl);
                    }
                }
                this.controlList3 = controlList3;

                controlMouseDownRectList = new List<Rect>();
                for (int i = 0; i < controlList3.Count; i++)
                {
                    controlMouseDownRectList.Add(controlList3[i].GetLocalRect());
                }
            }
        }
        void Instance_eGMapObjectMoving(object sender, GMapObjectMovingEventArgs e)
        {
            // Guards against Moving events that arrive without a preceding start or after an end.
            if (controlList == null) return;

            double gapX = e.GapX;
            double gapY = e.GapY;

            for (int i = 0; i < controlList.Count; i++)
            {
                GMapObjectControl control = controlList[i];

                // The start rectangle is passed, not the current one, so each call places the
                // control from its original position using the latest gap.
                control.ForceMove(controlMouseDownRectList[i], gapX, gapY);
            }
            // When controlList3 holds favorite points from the fallback, controlList is empty and
            // only this loop moves anything.
            if (controlList3 == null) return;

            double camera_gapX = e.GapX;
            double camera_gapY = e.GapY;
            for (int i = 0; i < controlList3.Count; i++)
            {
                FavoritePointControl control= controlList3[i];
                // Uses the same index into the rectangle list, which the fallback rebuilt from
                // controlList3.
                control.ForceMove(controlMouseDownRectList[i], camera_gapX, camera_gapY);
            }
        }

        /// <summary>
        /// Clears only the move state; controlList2 is left as it is.
        /// </summary>
        void Instance_eGMapObjectEndMove(object sender, EventArgs e)
        {
            if (controlList != null)
            {
                controlList.Clear();
                controlList = null;
            }
            if (controlList3 != null)
            {
                controlList3.Clear();
                controlList3 = null;
            }
            if (controlMouseDownRectList != null)
            {
                controlMouseDownRectList.Clear();
                controlMouseDownRectList = null;
            }
        }

        /// <summary>
        /// Same snapshot scheme as a move start, but the fallback collects camera view controls
        /// instead of favorite points.
        /// </summary>
        void Instance_eGMapObjectStartResize(object sender, EventArgs e)
        {
            controlList = gmapContainerControl.GetSelectedGMapObjectControlList();

            controlMouseDownRectList = new List<Rect>();
            for (int i = 0; i < controlList.Count; i++)
            {
                controlMouseDownRectList.Add(controlList[i].GetLocalRect());
            }

            if (controlList.Count == 0)
            {
                List<CameraViewControl> controlList2 = new List<CameraViewControl>();
                List<GMapObjectControl> gmapObjectControlList = gmapContainerControl.TotalGMapObjectControlList;
                for (int i = 0; i < gmapObjectControlList.Count; i++)
                {
                    // Entries that are not camera icons become null here and are skipped.
                    CameraIconControl gmapIcon = gmapObjectControlList[i] as CameraIconControl;
                    if (gmapIcon != null)
                    {
                        // The icon's associated view control is what gets resized, not the icon
                        // itself.
                        controlList2.Add(gmapIcon.CameraViewControl);
                    }
                }
                this.controlList2 = controlList2;

                controlMouseDownRectList = new List<Rect>();
                for (int i = 0; i < controlList2.Count; i++)
                {
                    controlMouseDownRectList.Add(controlList2[i].GetLocalRect());
                }
            }
        }
        /// <summary>
        /// Applies the gaps and the resize type from the event to each control's start rectangle.
        /// </summary>
        void Instance_eGMapObjectResizing(object sender, GMapObjectResizingEventArgs e)
        {
            if (controlList == null) return;

            double gapX = e.GapX;
            double gapY = e.GapY;

            for (int i = 0; i < controlList.Count; i++)
            {
                GMapObjectControl control = controlList[i];

                control.ForceResize(controlMouseDownRectList[i], gapX, gapY, e.ResizeType);
            }
            if (controlList2 == null) return;

            double camera_gapX = e.GapX;
            double camera_gapY = e.GapY;

            for (int i = 0; i < controlList2.Count; i++)
            {
                // CameraViewControl is a GMapObjectControl, so the same ForceResize call covers
                // both lists.
                GMapObjectControl control = controlList2[i];

                control.ForceResize(controlMouseDownRectList[i], camera_gapX, camera_gapY, e.ResizeType);
            }
        }

        /// <summary>
        /// Clears only the resize state; controlList3 is left as it is.
        /// </summary>
        void Instance_eGMapObjectEndResize(object sender, EventArgs e)
        {
            if (controlList != null)
            {
                controlList.Clear();
                controlList = null;
            }
            if (controlList2 != null)
            {
                controlList2.Clear();
                controlList2 = null;
            }
            if (controlMouseDownRectList != null)
            {
                controlMouseDownRectList.Clear();
                controlMouseDownRectList = null;
            }
        }

    }
}
