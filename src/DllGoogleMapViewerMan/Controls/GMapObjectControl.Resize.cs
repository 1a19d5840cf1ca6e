/*
 * Turns drags on eight invisible edge and corner handles of a map object's canvas into resize
 * notifications, and turns an origin rectangle plus a drag offset into the object's new geometry.
 * CreateResizeUI builds the handles and wires their mouse events, AttachResizeUI puts them on a
 * canvas, and RefreshResizeUIPosition lays them out against that canvas's current size. A
 * left-button press records the start point, the handle and its resize type, then captures the
 * mouse. Each move sends the total offset from the press point through GMapMessenger, and release
 * sends the end and clears that state. ForceResize builds the new rectangle, drops results outside
 * fixed size limits, and writes the accepted one back as lat/lng and object geometry.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.EventArguments;
using DllGoogleMapViewerMan.Model;

namespace DllGoogleMapViewerMan.Controls
{
    public partial class GMapObjectControl
    {
        #region Res. of Resize

        /// <summary>
        /// Corner-handle size used as the layout offset in RefreshResizeUIPosition;
        /// CreateResizeRectangle sets each handle's initial 10x10 size on its own and does not read
        /// these values.
        /// </summary>
        protected double resizeDefaultWidth = GMapConstSet.ResizeRectWidth;
        protected double resizeDefaultHeight = GMapConstSet.ResizeRectHeight;
        /// <summary>
        /// A Transparent fill keeps the handles invisible while WPF still hit-tests them, so they
        /// receive mouse events; a null fill would not.
        /// </summary>
        private SolidColorBrush resizeDefaultBrush = Brushes.Transparent;
        /// <summary>
        /// The four corner handles (LT, RT, LB, RB) and four edge handles (T, L, R, B);
        /// CreateResizeUI replaces these initializer instances with configured ones.
        /// </summary>
        protected Rectangle xRectangleResizeLT = new Rectangle();
        protected Rectangle xRectangleResizeT = new Rectangle();
        protected Rectangle xRectangleResizeRT = new Rectangle();
        protected Rectangle xRectangleResizeL = new Rectangle();
        protected Rectangle xRectangleResizeR = new Rectangle();
        protected Rectangle xRectangleResizeLB = new Rectangle();
        protected Rectangle xRectangleResizeB = new Rectangle();
        protected Rectangle xRectangleResizeRB = new Rectangle();

        /// <summary>
        /// True only between an accepted StartResize and EndResize; Resizing ignores mouse moves
        /// while it is false.
        /// </summary>
        protected bool isMouseDown;
        protected Rectangle mouseDownRectangle;
        /// <summary>
        /// Set to None whenever no resize is in progress or the pressed element is not one of the
        /// eight handles.
        /// </summary>
        protected GMapResizeType mouseDownResizeType;
        /// <summary>
        /// When true, ForceResize ties gapX and gapY together so that both sides change by the same
        /// amount.
        /// </summary>
        protected bool IsFitRatioWhenResizing;

        #endregion Res. of Resize

        #region Event

        /// <summary>
        /// ResizeRelease detaches handlers from whatever rectangles the fields hold when it runs,
        /// so it matches the rectangles built here only if they have not been replaced since.
        /// </summary>
        private void CreateResizeUI()
        {
            xRectangleResizeLT = CreateResizeRectangle();
            xRectangleResizeT = CreateResizeRectangle();
            xRectangleResizeRT = CreateResizeRectangle();
            xRectangleResizeL = CreateResizeRectangle();
            xRectangleResizeR = CreateResizeRectangle();
            xRectangleResizeLB = CreateResizeRectangle();
            xRectangleResizeB = CreateResizeRectangle();
            xRectangleResizeRB = CreateResizeRectangle();
        }

        private Rectangle CreateResizeRectangle()
        {
            var result = new Rectangle();
            result.Fill = resizeDefaultBrush;
            result.Width = 10;
            result.Height = 10;
            // A Z-index of 1000 lifts the handle above lower-indexed siblings in the same panel,
            // so the handle gets the clicks on the object's border.
            Panel.SetZIndex(result, 1000);

            result.MouseEnter += resizeRectangle_MouseEnter;
            result.MouseLeave += resizeRectangle_MouseLeave;
            result.MouseLeftButtonDown += resizeRectangle_MouseLeftButtonDown;
            result.MouseMove += resizeRectangle_MouseMove;
            result.MouseLeftButtonUp += resizeRectangle_MouseLeftButtonUp;

            return result;
        }

        /// <summary>
        /// Only unsubscribes the five mouse handlers on each handle; the rectangles stay in
        /// whatever canvas they were added to.
        /// </summary>
        protected void ResizeRelease()
        {
            ReleaseResizeRectangle(xRectangleResizeLT);
            ReleaseResizeRectangle(xRectangleResizeT);
            ReleaseResizeRectangle(xRectangleResizeRT);
            ReleaseResizeRectangle(xRectangleResizeL);
            ReleaseResizeRectangle(xRectangleResizeR);
            ReleaseResizeRectangle(xRectangleResizeLB);
            ReleaseResizeRectangle(xRectangleResizeB);
            ReleaseResizeRectangle(xRectangleResizeRB);
        }

        private void ReleaseResizeRectangle(Rectangle rec)
        {
            rec.MouseEnter -= resizeRectangle_MouseEnter;
            rec.MouseLeave -= resizeRectangle_MouseLeave;
            rec.MouseLeftButtonDown -= resizeRectangle_MouseLeftButtonDown;
            rec.MouseMove -= resizeRectangle_MouseMove;
            rec.MouseLeftButtonUp -= resizeRectangle_MouseLeftButtonUp;
        }

        /// <summary>
        /// The Contains check lets this run repeatedly without adding a handle twice, because one
        /// element cannot be added to the same children collection more than once.
        /// </summary>
        protected void AttachResizeUI(Canvas parentCanvas)
        {
            if (parentCanvas.Children.Contains(xRectangleResizeLT) == false)
                parentCanvas.Children.Add(xRectangleResizeLT);

            if (parentCanvas.Children.Contains(xRectangleResizeT) == false)
                parentCanvas.Children.Add(xRectangleResizeT);

            if (parentCanvas.Children.Contains(xRectangleResizeRT) == false)
                parentCanvas.Children.Add(xRectangleResizeRT);

            if (parentCanvas.Children.Contains(xRectangleResizeL) == false)
                parentCanvas.Children.Add(xRectangleResizeL);

            if (parentCanvas.Children.Contains(xRectangleResizeR) == false)
                parentCanvas.Children.Add(xRectangleResizeR);

            if (parentCanvas.Children.Contains(xRectangleResizeLB) == false)
                parentCanvas.Children.Add(xRectangleResizeLB);

            if (parentCanvas.Children.Contains(xRectangleResizeB) == false)
                parentCanvas.Children.Add(xRectangleResizeB);

            if (parentCanvas.Children.Contains(xRectangleResizeRB) == false)
                parentCanvas.Children.Add(xRectangleResizeRB);
        }

        /// <summary>
        /// Corners occupy resizeDefaultWidth x resizeDefaultHeight squares at each corner, and edge
        /// bands fill the span between them. For example, with a canvas 40 wide and a width of 10,
        /// T starts at 10 with width 20 and RT sits at 30. A canvas only 15 wide gives 15 - 20 =
        /// -5, which is clamped to 0. T and B keep the height set at creation, and L and R keep the
        /// width. ActualWidth and ActualHeight are 0 before layout, which collapses the edge bands.
        /// </summary>
        protected virtual void RefreshResizeUIPosition(Canvas parentCanvas)
        {
            Canvas.SetLeft(xRectangleResizeLT, 0);
            Canvas.SetTop(xRectangleResizeLT, 0);

            Canvas.SetLeft(xRectangleResizeT, resizeDefaultWidth);
            Canvas.SetTop(xRectangleResizeT, 0);
            double width = parentCanvas.ActualWidth - resizeDefaultWidth*2;
            if (width < 0) width = 0;
            xRectangleResizeT.Width = width;

            Canvas.SetLeft(xRectangleResizeRT, parentCanvas.ActualWidth - resizeDefaultWidth);
            Canvas.SetTop(xRectangleResizeRT, 0);

            Canvas.SetLeft(xRectangleResizeL, 0);
            Canvas.SetTop(xRectangleResizeL, resizeDefaultHeight);
            double height = parentCanvas.ActualHeight - resizeDefaultHeight*2;
            if (height < 0) height = 0;
            xRectangleResizeL.Height = height;

            Canvas.SetLeft(xRectangleResizeR, parentCanvas.ActualWidth - resizeDefaultWidth);
            Canvas.SetTop(xRectangleResizeR, resizeDefaultHeight);
            height = parentCanvas.ActualHeight - resizeDefaultHeight*2;
            if (height < 0) height = 0;
            xRectangleResizeR.Height = height;

            Canvas.SetLeft(xRectangleResizeLB, 0);
            Canvas.SetTop(xRectangleResizeLB, parentCanvas.ActualHeight - resizeDefaultHeight);

            Canvas.SetLeft(xRectangleResizeB, resizeDefaultWidth);
            Canvas.SetTop(xRectangleResizeB, parentCanvas.ActualHeight - resizeDefaultHeight);
            width = parentCanvas.ActualWidth - resizeDefaultWidth*2;
            if (width < 0) width = 0;
            xRectangleResizeB.Width = width;

            Canvas.SetLeft(xRectangleResizeRB, parentCanvas.ActualWidth - resizeDefaultWidth);
            Canvas.SetTop(xRectangleResizeRB, parentCanvas.ActualHeight - resizeDefaultHeight);
        }

        /// <summary>
        /// Shows a direction cursor only when resizing is enabled globally and the object is
        /// unlocked and selected; otherwise the current cursor stays. LT and RB share the NWSE
        /// cursor, and RT and LB share NESW. The cursor is set on this control, not on the handle.
        /// </summary>
        private void resizeRectangle_MouseEnter(object sender, MouseEventArgs e)
        {
            if (!GMapEnvironment.EnableGMapObjectResize)
                return;
            if (IsLocked)
                return;

            if (IsSelected == false)
                return;

            var mouseCapturedRec = sender as Rectangle;

            if (mouseCapturedRec == null)
                return;

            if (mouseCapturedRec == xRectangleResizeLT)
            {
                Cursor = Cursors.SizeNWSE;
            }
            else if (mouseCapturedRec == xRectangleResizeT)
            {
                Cursor = Cursors.SizeNS;
            }
            else if (mouseCapturedRec == xRectangleResizeRT)
            {
                Cursor = Cursors.SizeNESW;
            }
            else if (mouseCapturedRec == xRectangleResizeL)
            {
                Cursor = Cursors.SizeWE;
            }
            else if (mouseCapturedRec == xRectangleResizeR)
            {
                Cursor = Cursors.SizeWE;
            }
            else if (mouseCapturedRec == xRectangleResizeLB)
            {
                Cursor = Cursors.SizeNESW;
            }
            else if (mouseCapturedRec == xRectangleResizeB)
            {
                Cursor = Cursors.SizeNS;
            }
            else if (mouseCapturedRec == xRectangleResizeRB)
            {
                Cursor = Cursors.SizeNWSE;
            }
            else
            {
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Resets the cursor every time, even if MouseEnter returned early without changing it.
        /// </summary>
        private void resizeRectangle_MouseLeave(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// The enable, lock and selection checks happen in StartResize, so this handler only
        /// filters out senders that are not rectangles.
        /// </summary>
        private void resizeRectangle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var mouseCapturedRec = sender as Rectangle;

            if (mouseCapturedRec == null)
                return;

            StartResize(e, mouseCapturedRec);
        }

        /// <summary>
        /// Mouse capture taken in StartResize routes moves here even after the pointer leaves the
        /// small handle.
        /// </summary>
        private void resizeRectangle_MouseMove(object sender, MouseEventArgs e)
        {
            Resizing(e);
        }

        /// <summary>
        /// Runs on every left-button release over a handle, even when StartResize returned early,
        /// so the end notification and the state reset happen either way.
        /// </summary>
        private void resizeRectangle_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            EndResize(e);
        }

        #endregion Event

        /// <summary>
        /// Marking the event handled stops it from bubbling to parent elements' button handlers.
        /// The press point is taken relative to gmapControl, so later offsets are in map-control
        /// coordinates. The notification goes out before Mouse.Capture, so the mouse moves and the
        /// release then keep arriving at the pressed handle.
        /// </summary>
        protected virtual void StartResize(MouseButtonEventArgs e, FrameworkElement mouseCaptureElement)
        {
            Console.WriteLine("StartResize");
            if (!GMapEnvironment.EnableGMapObjectResize)
                return;
            if (IsLocked)
                return;
            if (IsSelected == false)
                return;

            e.Handled = true;

            isMouseDown = true;
            mouseDownPoint = e.GetPosition(gmapControl);
            // Snapshot of the object's local rectangle at press time, used as a base for the
            // offsets that follow; EndResize resets it.
            mouseDownRect = GetLocalRect();

            mouseDownRectangle = mouseCaptureElement as Rectangle;

            if (mouseCaptureElement == xRectangleResizeLT)
            {
                mouseDownResizeType = GMapResizeType.LT;
            }
            else if (mouseCaptureElement == xRectangleResizeT)
            {
                mouseDownResizeType = GMapResizeType.T;
            }
            else if (mouseCaptureElement == xRectangleResizeRT)
            {
                mouseDownResizeType = GMapResizeType.RT;
            }
            else if (mouseCaptureElement == xRectangleResizeL)
            {
                mouseDownResizeType = GMapResizeType.L;
            }
            else if (mouseCaptureElement == xRectangleResizeR)
            {
                mouseDownResizeType = GMapResizeType.R;
            }
            else if (mouseCaptureElement == xRectangleResizeLB)
            {
                mouseDownResizeType = GMapResizeType.LB;
            }
            else if (mouseCaptureElement == xRectangleResizeB)
            {
                mouseDownResizeType = GMapResizeType.B;
            }
            else if (mouseCaptureElement == xRectangleResizeRB)
            {
                mouseDownResizeType = GMapResizeType.RB;
            }
            else
            {
                mouseDownResizeType = GMapResizeType.None;
            }

            GMapMessenger.Instance.NotifyGMapObjectStartResize();

            Mouse.Capture(mouseCaptureElement);
        }

        /// <summary>
        /// The offset is measured from the press point, not from the previous move, so each
        /// notification carries the total drag. For example, a press at (100,50) and a move to
        /// (112,47) give gapX 12 and gapY -3. This method does not resize anything itself; it only
        /// broadcasts the offset and the handle type.
        /// </summary>
        protected virtual void Resizing(MouseEventArgs e)
        {
            if (!isMouseDown) return; // don't use bool IsMouseCatured { get { return Mouse.Captured == this; } }
            if (IsLocked)
                return;

            Point mouseMovingPoint = e.GetPosition(gmapControl);

            double gapX = mouseMovingPoint.X - mouseDownPoint.X;
            double gapY = mouseMovingPoint.Y - mouseDownPoint.Y;

            Console.WriteLine("Resizing " + gapX + " " + gapY);

            GMapMessenger.Instance.NotifyGMapObjectResizing(gapX, gapY, mouseDownResizeType);

            e.Handled = true;
        }

        /// <summary>
        /// Releases capture and zeroes the press state; new Rect() is a 0,0,0,0 rectangle, not
        /// Rect.Empty.
        /// </summary>
        protected virtual void EndResize(MouseButtonEventArgs e)
        {
            Console.WriteLine("EndResize");
            GMapMessenger.Instance.NotifyGMapObjectEndResize();

            isMouseDown = false;
            Mouse.Capture(null);
            mouseDownPoint = new Point();
            mouseDownRect = new Rect();
            mouseDownRectangle = null;
            mouseDownResizeType = GMapResizeType.None;
            e.Handled = true;
        }

        #region Method

        /// <summary>
        /// The dragged side or corner gets the offset, and the opposite side keeps originRect's
        /// coordinates. Edge types zero the cross-axis offset unless the ratio is fixed. For LT and
        /// RB with a fixed ratio, the larger gap goes to both axes: LT with gapX 6 and gapY -4
        /// makes both 6, which moves the top-left inward by 6 on each axis. An unknown type returns
        /// without any change.
        /// </summary>
        public virtual void ForceResize(Rect originRect, double gapX, double gapY, GMapResizeType resizeType)
        {
            if (IsLocked)
                return;

            var pt1 = new Point();
            var pt2 = new Point();

            if (resizeType == GMapResizeType.LT)
            {
                if (IsFitRatioWhenResizing)
                {
                    if (gapX > gapY)
                        gapY = gapX;
                    else
                        gapX = gapY;
                }

                pt1 = new Point(originRect.Left + gapX, originRect.Top + gapY);
                pt2 = new Point(originRect.Right, originRect.Bottom);
            }
            else if (resizeType == GMapResizeType.T)
            {
                gapX = 0.0;

                if (IsFitRatioWhenResizing)
                    gapX = gapY;

                pt1 = new Point(originRect.Left + gapX, originRect.Top + gapY);
                pt2 = new Point(originRect.Right, originRect.Bottom);
            }
            else if (resizeType == GMapResizeType.RT)
            {
                // For RT and LB the axes move in opposite directions to keep the ratio. For
                // example, gapX 5 and gapY 2 give gapY = -5, so the top rises 5 and the right
                // grows 5. With gapX -5 and gapY 2, the else branch makes gapX = -2.
                if (IsFitRatioWhenResizing)
                {
                    if (gapX > gapY)
                        gapY = -gapX;
                    else
                        gapX = -gapY;
                }

                pt1 = new Point(originRect.Left, originRect.Top + gapY);
                pt2 = new Point(originRect.Right + gapX, originRect.Bottom);
            }
            else if (resizeType == GMapResizeType.L)
            {
                gapY = 0.0;
                if (IsFitRatioWhenResizing)
                    gapY = gapX;

                pt1 = new Point(originRect.Left + gapX, originRect.Top + gapY);
                pt2 = new Point(originRect.Right, originRect.Bottom);
            }
            else if (resizeType == GMapResizeType.R)
            {
                gapY = 0.0;
                if (IsFitRatioWhenResizing)
                    gapY = gapX;

                pt1 = new Point(originRect.Left, originRect.Top);
                pt2 = new Point(originRect.Right + gapX, originRect.Bottom + gapY);
            }
            else if (resizeType == GMapResizeType.LB)
            {
                if (IsFitRatioWhenResizing)
                {
                    if (gapX > gapY)
                        gapY = -gapX;
                    else
                        gapX = -gapY;
                }

                pt1 = new Point(originRect.Left + gapX, originRect.Top);
                pt2 = new Point(originRect.Right, originRect.Bottom + gapY);
            }
            else if (resizeType == GMapResizeType.B)
            {
                gapX = 0.0;
                if (IsFitRatioWhenResizing)
                    gapX = gapY;

                pt1 = new Point(originRect.Left, originRect.Top);
                pt2 = new Point(originRect.Right + gapX, originRect.Bottom + gapY);
            }
            else if (resizeType == GMapResizeType.RB)
            {
                if (IsFitRatioWhenResizing)
                {
                    if (gapX > gapY)
                        gapY = gapX;
                    else
                        gapX = gapY;
                }

                pt1 = new Point(originRect.Left, originRect.Top);
                pt2 = new Point(originRect.Right + gapX, originRect.Bottom + gapY);
            }
            else
            {
                return;
            }

            // Normalizing the two points means that dragging past the opposite side flips the
            // rectangle instead of producing a negative width.
            var result = GetRectFromTwoPoints(pt1, pt2);
            Console.WriteLine("ForceResize " + result.Width + " " + result.Height);

            // This is an exact type check, so a subclass of CameraViewControl gets the 18-48
            // limits. Results outside the limits are dropped, not clamped. A width of 50 on a
            // non-camera object returns here, so the object keeps its last accepted size.
            if (this.GetType() != typeof(CameraViewControl))
            {
                if ((result.Width < 18) || (result.Height < 18))
                    return;
                if ((result.Width > 48) || (result.Height > 48))
                    return;
            }
            else
            {
                if ((result.Width < 50) || (result.Height < 50))
                    return;
                if ((result.Width > 700) || (result.Height > 700))
                    return;
            }

            var center = new Point(result.X + result.Width/2, result.Y + result.Height/2);
            var bound = new Point(result.Right, result.Bottom);

            // The int casts truncate toward zero, so a center at 12.9 converts from pixel 12.
            CenterLatLng = gmapControl.FromLocalToLatLng((int) center.X, (int) center.Y);
            BoundLatLng = gmapControl.FromLocalToLatLng((int) bound.X, (int) bound.Y);

            // Only GMapUIObject instances store the geometry; the pinned size is set equal to the
            // new object size.
            var uiObject = GMapObject as GMapUIObject;
            if (uiObject != null)
            {
                uiObject.ObjectX = result.X;
                uiObject.ObjectY = result.Y;
                uiObject.ObjectWidth = result.Width;
                uiObject.ObjectHeight = result.Height;
                uiObject.PinnedWidth = result.Width;
                uiObject.PinnedHeight = result.Height;
            }

            // Runs after CenterLatLng, BoundLatLng and the stored geometry are updated, so it sees
            // the new values.
            UpdateGMapObjectRect();

            if (this.GetType() == typeof (CameraViewControl))
            {
                ((CameraViewControl)this).UpdateSizeCameraViewControl();
            }
        }

        /// <summary>
        /// Applies newRect as given: no handle logic, no normalization and no size limits. The lock
        /// check is the only gate.
        /// </summary>
        public virtual void ForceResize(Rect newRect)
        {
            if (IsLocked)
                return;

            var center = new Point(newRect.X + newRect.Width/2, newRect.Y + newRect.Height/2);
            var bound = new Point(newRect.Right, newRect.Bottom);

            CenterLatLng = gmapControl.FromLocalToLatLng((int) center.X, (int) center.Y);
            BoundLatLng = gmapControl.FromLocalToLatLng((int) bound.X, (int) bound.Y);

            var uiObject = GMapObject as GMapUIObject;
            if (uiObject != null)
            {
                uiObject.ObjectX = newRect.X;
                uiObject.ObjectY = newRect.Y;
                uiObject.ObjectWidth = newRect.Width;
                uiObject.ObjectHeight = newRect.Height;
                uiObject.PinnedWidth = newRect.Width;
                uiObject.PinnedHeight = newRect.Height;
            }
            UpdateGMapObjectRect();
        }

        #endregion Method

        /// <summary>
        /// Builds a rectangle from two opposite corners given in any order. For example, (30,5) and
        /// (10,20) give left 10, right 30, top 5 and bottom 20. Equal coordinates fall to the else
        /// branches and give zero width or height.
        /// </summary>
        protected Rect GetRectFromTwoPoints(Point p1, Point p2)
        {
            double left;
            double top;
            double right;
            double bottom;

            if (p1.X < p2.X)
            {
                left = p1.X;
                right = p2.X;
            }
            else
            {
                left = p2.X;
                right = p1.X;
            }

            if (p1.Y < p2.Y)
            {
                top = p1.Y;
                bottom = p2.Y;
            }
            else
            {
                top = p2.Y;
                bottom = p1.Y;
            }

            return new Rect(new Point(left, top), new Point(right, bottom));
        }
    }
}
