/*
 * Draws a favourite route on the map as a WPF polyline through at most twenty draggable point
 * handles, and keeps the route model's lat/lng list in step with those handles. Points enter
 * through AddPoint, which appends to the model list, creates a RoutePointControl and redraws.
 * Drags, removals and UpdateGMapObjectRect rebuild the model list from the handles' centres and
 * redraw through ResetRouteMarker, which projects each lat/lng to local pixels and converts the
 * thickness in metres to pixels. Selecting the route shows its handles and unselecting hides them,
 * the context menu is gated by the saved and modify flags, and Intersect hit-tests a rectangle's
 * centre against each segment widened to the line thickness.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.EventArguments;
using DllGoogleMapViewerMan.Model;
using DllGoogleMapViewerMan.Util;
using CommonLib;
using System.Drawing.Drawing2D;

#endregion

namespace DllGoogleMapViewerMan.Controls
{
    /// <summary>
    /// Interaction logic for RouteControl.xaml
    /// </summary>
    public partial class RouteControl : GMapObjectControl
    {
        #region ------------ UI_Property ------------

        /// <summary>
        /// Line thickness in metres, stored on the GMapFavoriteRoute model; it reads as 0 when the
        /// object is not a favourite route, and writes to a non-route object are ignored.
        /// </summary>
        public double LineThicknessMiter
        {
            get
            {
                GMapFavoriteRoute gmapFavoriteRoute = GMapObject as GMapFavoriteRoute;
                if (gmapFavoriteRoute == null) return 0;
                return gmapFavoriteRoute.LineThicknessMiter;
            }
            set
            {
                GMapFavoriteRoute gmapFavoriteRoute = GMapObject as GMapFavoriteRoute;
                if (gmapFavoriteRoute == null) return;
                // Thickness is clamped to at least one metre, so setting 0.3 stores 1.
                if (value < 1) value = 1;
                gmapFavoriteRoute.LineThicknessMiter = value;
            }
        }

        /// <summary>
        /// The colour is kept on the model as a string and turned back into a brush through
        /// GMapColorUtil on every read, so each get returns a new brush.
        /// </summary>
        public SolidColorBrush LineColor
        {
            get
            {
                GMapFavoriteRoute gmapFavoriteRoute = GMapObject as GMapFavoriteRoute;
                if (gmapFavoriteRoute == null) return new SolidColorBrush();
                return GMapColorUtil.ConvertFromString(gmapFavoriteRoute.LineColor);
            }
            set
            {
                GMapFavoriteRoute gmapFavoriteRoute = GMapObject as GMapFavoriteRoute;
                if (gmapFavoriteRoute == null) return;
                // SolidColorBrush.ToString yields the colour's hex form, for example "#FFFF0000"
                // for opaque red, which is what the getter later parses.
                gmapFavoriteRoute.LineColor = value.ToString();
            }
        }

        public double LineOpacity
        {
            get
            {
                GMapFavoriteRoute gmapFavoriteRoute = GMapObject as GMapFavoriteRoute;
                if (gmapFavoriteRoute == null) return 0;
                return gmapFavoriteRoute.LineOpacity;
            }
            set
            {
                GMapFavoriteRoute gmapFavoriteRoute = GMapObject as GMapFavoriteRoute;
                if (gmapFavoriteRoute == null) return;
                // Opacity is clamped into the range 0 to 1, so 1.5 is stored as 1 and -0.2 as 0.
                if (value < 0) value = 0;
                if (value > 1) value = 1;
                gmapFavoriteRoute.LineOpacity = value;
            }
        }

        #endregion ------------------------------------------

        /// <summary>
        /// The single polyline drawn under the point handles; ResetRouteMarker replaces its point
        /// collection and stroke on every redraw.
        /// </summary>
        private Polyline polyline;
        /// <summary>
        /// Handles in route order; index 0 is the first point, whose centre also serves as the
        /// route's CenterLatLng.
        /// </summary>
        public List<RoutePointControl> routePointControlList = new List<RoutePointControl>();
        /// <summary>
        /// Handle size used to compute each handle's BoundLatLng as half a width and half a height
        /// down and to the right of its centre.
        /// </summary>
        private double ellipseWidth = GMapConstSet.RoutePointControlEllipseWidth;
        private double ellipseHeight = GMapConstSet.RoutePointControlEllipseHeight;
        /// <summary>
        /// Chooses which hit test Intersect(Rect) uses: the GDI+ widened path when true, the
        /// stepped rectangle walk otherwise.
        /// </summary>
        private bool useIntersectGDIPlus = true;
        /// <summary>
        /// While false, the context menu is collapsed whenever it opens.
        /// </summary>
        public bool m_bSaved;
        /// <summary>
        /// Edit mode flag: it chooses which context menu items appear, and while it is set every
        /// add, drag or removal of a point raises m_bModifyChanged.
        /// </summary>
        public bool m_bModify;
        public bool m_bModifyChanged;

        public RouteControl(GoogleMapControl gmapControl, GMapObject gmapObject)
            : base(gmapControl, gmapObject)
        {
            InitializeComponent();

            this.GMapObjectType = GMapObjectType.FavoriteRoute;

            // The polyline is added to the canvas before any handle, so the handles draw on top of
            // the line.
            polyline = new Polyline();
            polyline.Points = new PointCollection();
            polyline.StrokeLineJoin = PenLineJoin.Round;
            polyline.StrokeStartLineCap = PenLineCap.Square;
            polyline.StrokeEndLineCap = PenLineCap.Square;
            xCanvasMain.Children.Add(polyline);

            // The model's points are copied out and the model list cleared, because AddPoint
            // appends each point to the model again; without the Clear every point would be stored
            // twice.
            List<PointLatLng> pointLatLngList = new List<PointLatLng>();
            GMapFavoriteRoute gmapFavoriteRoute = gmapObject as GMapFavoriteRoute;
            if (gmapFavoriteRoute != null)
            {
                pointLatLngList.AddRange(gmapFavoriteRoute.PointLatLngList);
                gmapFavoriteRoute.PointLatLngList.Clear();
            }
            // Each point is turned into local pixels and passed back through AddPoint, which
            // converts the truncated pixel back to lat/lng, so stored coordinates snap to the
            // current pixel grid. A model holding more than twenty points keeps only the first
            // twenty, because AddPoint refuses the rest after the list was cleared.
            for (int ix = 0; ix < pointLatLngList.Count; ix++)
            {
                Point point = gmapControl.FromLatLngToLocal(pointLatLngList[ix]);

                this.AddPoint(point);
            }
        }

        /// <summary>
        /// All six menu items start hidden, and the steps below reveal only those that fit the
        /// current state.
        /// </summary>
        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            this.xCanvasMain.ContextMenu.Visibility = Visibility.Visible;
            (this.xCanvasMain.ContextMenu.Items[0] as MenuItem).Visibility = Visibility.Collapsed;
            (this.xCanvasMain.ContextMenu.Items[1] as MenuItem).Visibility = Visibility.Collapsed;
            (this.xCanvasMain.ContextMenu.Items[2] as MenuItem).Visibility = Visibility.Collapsed;
            (this.xCanvasMain.ContextMenu.Items[3] as MenuItem).Visibility = Visibility.Collapsed;
            (this.xCanvasMain.ContextMenu.Items[4] as MenuItem).Visibility = Visibility.Collapsed;
            (this.xCanvasMain.ContextMenu.Items[5] as MenuItem).Visibility = Visibility.Collapsed;

            // An unsaved route and the event viewer both suppress the whole menu.
            if (this.m_bSaved == false)
            {
                this.xCanvasMain.ContextMenu.Visibility = Visibility.Collapsed;
                return;
            }

            if (GMapMessenger.m_vieweType == GMapViewerType.EVENT_VIEWER)
            {
                this.xCanvasMain.ContextMenu.Visibility = Visibility.Collapsed;
                return;
            }

            // In modify mode items 3 and 4 are shown, and item 2 only when at least one point
            // handle is selected; outside modify mode items 0, 1 and 5 are shown instead.
            if (this.m_bModify == true)
            {
                (this.xCanvasMain.ContextMenu.Items[3] as MenuItem).Visibility = Visibility.Visible;
                (this.xCanvasMain.ContextMenu.Items[4] as MenuItem).Visibility = Visibility.Visible;

                if (this.GetSelectedPointsCount() > 0)
                {
                    (this.xCanvasMain.ContextMenu.Items[2] as MenuItem).Visibility = Visibility.Visible;
                }
                else
                {
                    (this.xCanvasMain.ContextMenu.Items[2] as MenuItem).Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                (this.xCanvasMain.ContextMenu.Items[0] as MenuItem).Visibility = Visibility.Visible;
                (this.xCanvasMain.ContextMenu.Items[1] as MenuItem).Visibility = Visibility.Visible;
                (this.xCanvasMain.ContextMenu.Items[5] as MenuItem).Visibility = Visibility.Visible;
            }

         
        }

        /// <summary>
        /// Removal is delegated to GMapMessenger, which receives this control as the route to
        /// remove.
        /// </summary>
        private void menuItemDeleteRoute_Click(object sender, RoutedEventArgs e)
        {
            GMapMessenger.Instance.CommandRemoveGMapRoute(this);
        }

        private void menuItemCancelModifyRoute_Click(object sender, RoutedEventArgs e)
        {
            // Modify, finish-modify, cancel and rename requests are not acted on here; each one is
            // forwarded to GMapMessenger with its RouteControlType.
            GMapMessenger.Instance.NotifyGMapRouteManagement(this, GMapRouteControlManagementEventArgs.RouteControlType.MODIFY_CANCEL, true);
        }

        private void menuItemFinishedModifyRoute_Click(object sender, RoutedEventArgs e)
        {
            GMapMessenger.Instance.NotifyGMapRouteManagement(this, GMapRouteControlManagementEventArgs.RouteControlType.FINISH_MODIFY, true);
        }

        private void menuItemRemoveSelectedRoutePoints_Click(object sender, RoutedEventArgs e)
        {
            // Deletes every selected handle, subject to the two-point minimum enforced inside
            // RemoveSelectedPoints.
            this.RemoveSelectedPoints();
        }

        private void menuItemModifyRoute_Click(object sender, RoutedEventArgs e)
        {
          
            GMapMessenger.Instance.NotifyGMapRouteManagement(this, GMapRouteControlManagementEventArgs.RouteControlType.MODIFY_ROUTE, true);
        }

        private void menuItemModifyName_Click(object sender, RoutedEventArgs e)
        {
            GMapMessenger.Instance.NotifyGMapRouteManagement(this, GMapRouteControlManagementEventArgs.RouteControlType.NAME_CHANGE, true);
        }

        // Line ------------------------

        public void SetRouteLineColorProperty(SolidColorBrush lineColor)
        {
            // Each single-property setter passes the current values of the other two properties,
            // so only the named one changes.
            this.SetRouteProperties(lineColor, LineThicknessMiter, LineOpacity);
        }

        public void SetRouteLineThicknessProperty(double lineThicknessMiter)
        {
            this.SetRouteProperties(LineColor, lineThicknessMiter, LineOpacity);
        }

        public void SetRouteLineOpacityProperty(double lineOpacity)
        {
            this.SetRouteProperties(LineColor, LineThicknessMiter, lineOpacity);
        }

        public void SetRouteProperties(SolidColorBrush lineColor,
            double lineThicknessMiter,
            double lineOpacity)
        {
            // Properties are written through the clamping setters, and the line is then redrawn
            // from a copy of the model's current points.
            GMapFavoriteRoute gmapRoute = GMapObject as GMapFavoriteRoute;
            if (gmapRoute == null) return;

            List<PointLatLng> pointLatLngList = new List<PointLatLng>();
            pointLatLngList.AddRange(gmapRoute.PointLatLngList);
       
            LineColor = lineColor;
            LineThicknessMiter = lineThicknessMiter;
            LineOpacity = lineOpacity;

            this.ResetRouteMarker(pointLatLngList, lineColor, lineThicknessMiter, lineOpacity);
        }

        // Line Only -------------------

        public void ResetRouteMarker()
        {
            // Redraws from the handles' centres rather than the model list, so the line follows
            // the handles even where the two differ.
            List<PointLatLng> pointLatLngList = new List<PointLatLng>();
            for (int ix = 0; ix < routePointControlList.Count; ix++)
            {
                pointLatLngList.Add(routePointControlList[ix].CenterLatLng);
            }
            this.ResetRouteMarker(pointLatLngList, LineColor, LineThicknessMiter, LineOpacity);
        }

        private void ResetRouteMarker(
            List<PointLatLng> pointLatLngList,
            SolidColorBrush lineColor,
            double lineThicknessMiter,
            double lineOpacity)
        {
            // Builds a new PointCollection of local pixel positions and swaps it in whole instead
            // of editing the old one.
            double lineThicknessPixel = CalcLineThicknessPixel(lineThicknessMiter);

            PointCollection points = new PointCollection();
            for (int ix = 0; ix < pointLatLngList.Count; ix++)
            {
                PointLatLng pointLatLng = pointLatLngList[ix];
                Point point = gmapControl.FromLatLngToLocal(pointLatLng);
                points.Add(point);
            }
            this.polyline.Points = points;
            this.polyline.Stroke = lineColor;
            this.polyline.StrokeThickness = lineThicknessPixel;
            this.polyline.Opacity = lineOpacity;
        }

        /// <summary>
        /// Finds how many screen pixels span the thickness at the current map scale. It steps one
        /// pixel at a time east from lat/lng (0,0), converts each pixel back to lat/lng and
        /// measures the distance in kilometres. It returns the first step whose distance times 1000
        /// exceeds LineThicknessMiter. For example, at 0.4 m per pixel and a 1 m thickness, step 2
        /// gives 0.8 m and step 3 gives 1.2 m, so the result is 3. If no step up to 99999 is far
        /// enough, the result is 1.
        /// </summary>
        private double CalcLineThicknessPixel(double lineThicknessMiter)
        {
            PointLatLng pointLatLngStart = new PointLatLng(0,0);
            Point offsetPoint = gmapControl.FromLatLngToLocal(pointLatLngStart);
            double lineThicknessPixel = 1;

            for (int ix = 1; ix < 100000; ix += 1)
            {
                PointLatLng tempPointLatLng = gmapControl.FromLocalToLatLng((int)(offsetPoint.X + ix), (int)(offsetPoint.Y));
                double tempLineThicknessMiter = GMapMath.GetDistance(
                    pointLatLngStart.Lat, pointLatLngStart.Lng, 
                    tempPointLatLng.Lat, tempPointLatLng.Lng, 
                    GMapMath.MeasureUnits.Kilometers);
                if (this.LineThicknessMiter < tempLineThicknessMiter * 1000)
                {
                    lineThicknessPixel = ix;
                    break;
                }
            }

            return lineThicknessPixel;
        }

        // Route Point -----------------

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // The route claims its own left clicks so they stop bubbling to ancestor elements, and
            // clicking anywhere on it selects the route.
            e.Handled = true;

            this.Select();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            e.Handled = true;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Converts to local pixels and hands off to the pixel overload; the success flag that
        /// overload returns is discarded.
        /// </summary>
        public void AddPoint(PointLatLng pointLatLng)
        {
            Point point = gmapControl.FromLatLngToLocal(pointLatLng);
            AddPoint(new Point(point.X, point.Y));
        }

        public bool AddPoint(Point point)
        {
            // A route holds at most twenty points: once twenty handles exist, a localized message
            // is shown and the point is refused.
            if (routePointControlList.Count > 19)
            {
                MessageBox.Show(CommonLib.Language.GetInstance().GetText("IDS_CMS_ROUTE_POINT_MAX"));
                return false;
            }

            if (m_bModify == true)
            {
                this.m_bModifyChanged = true;
            }

            // The model stores the lat/lng of the truncated pixel, and the handle below is also
            // placed on the truncated coordinates, so the model and the handle agree.
            PointLatLng pointLatLng = gmapControl.FromLocalToLatLng((int)point.X, (int) point.Y);

            GMapFavoriteRoute gmapRoute = GMapObject as GMapFavoriteRoute;
            if (gmapRoute != null)
            {
                gmapRoute.PointLatLngList.Add(pointLatLng);
            }

            point.X = (int)point.X;
            point.Y = (int)point.Y;
            this.AddPointControl(point);
            
            this.ResetRouteMarker();

            return true;
        }
       
        private void AddPointControl(Point point)
        {
            // The handle's centre is the point itself; its bound lies half a handle width and
            // height down and to the right of it.
            PointLatLng left = gmapControl.FromLocalToLatLng((int)(point.X),
                (int)(point.Y));
            PointLatLng bottom = gmapControl.FromLocalToLatLng((int)(point.X + ellipseWidth / 2),
                (int)(point.Y + ellipseHeight / 2));

            GMapUIObject gmapObjectRoutePoint = new GMapUIObject(
            System.Guid.NewGuid().ToString(), "RoutePoint", GMapObjectType.RoutePoint, "", null,
            true, false, true, GMapConstSet.RoutePointControlEllipseWidth, GMapConstSet.RoutePointControlEllipseHeight,
            20,30, 
            36,
            36);

            GMapObjectControl gmapObjectControl = new RoutePointControl(gmapControl, gmapObjectRoutePoint);
            gmapObjectControl.CenterLatLng = left;
            gmapObjectControl.BoundLatLng = bottom;
            gmapObjectControl.UpdateGMapObjectRect();
            // Each handle's mouse events are routed to this route control, which drags handles,
            // toggles their selection and rewrites the model.
            gmapObjectControl.MouseLeftButtonDown += control_MouseLeftButtonDown;
            gmapObjectControl.MouseMove += control_MouseMove;
            gmapObjectControl.MouseLeftButtonUp += control_MouseLeftButtonUp;
            routePointControlList.Add(gmapObjectControl as RoutePointControl);

            // only first point center set.
            if (routePointControlList.Count == 1)
            {
                this.CenterLatLng = left;
            }

            this.xCanvasMain.Children.Add(gmapObjectControl);
        }

        /// <summary>
        /// Releasing the mouse on a handle ends the drag through the base EndMove and toggles the
        /// handle's selection. It calls the base method and not this class's override, so no
        /// region-changed notification is sent for handle drags.
        /// </summary>
        private void control_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;

            base.EndMove(e);

            Console.WriteLine("control_MouseLeftButtonUp");

            RoutePointControl routePointControl = sender as RoutePointControl;

            for (int ix = 0; ix < routePointControlList.Count; ix++)
            {
                // The handle is found by ID and the list slot is set to the sender before its
                // selection flag is flipped and Select or Unselect is called to match.
                if (routePointControlList[ix].ID == routePointControl.ID)
                {
                    routePointControlList[ix] = routePointControl;

                    // change selection
                    routePointControlList[ix].IsSelected = !routePointControlList[ix].IsSelected;
                    if (routePointControlList[ix].IsSelected == true)
                    {
                        routePointControlList[ix].Select();
                    }
                    else
                    {
                        routePointControlList[ix].Unselect();
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Drags a handle only between a handle mouse-down and mouse-up, and not while the route is
        /// locked.
        /// </summary>
        private void control_MouseMove(object sender, MouseEventArgs e)
        {   
            if (this.isMouseDown == false) return;

            if (this.IsLocked == true) return;

            Point currentPoint = e.GetPosition(gmapControl);
            double offsetX = currentPoint.X - mouseDownPoint.X;
            double offsetY = currentPoint.Y - mouseDownPoint.Y;

            RoutePointControl routePointControl = sender as RoutePointControl;

            // Senders that are not in this route's handle list are ignored.
            int selectedIndex = -1;
            for (int ix = 0; ix < routePointControlList.Count; ix++)
            {
                if (routePointControl == routePointControlList[ix])
                {
                    selectedIndex = ix;
                    break;
                }
            }
            if (selectedIndex < 0) return;

            // The drag anchor moves by whole pixels only, because the offset is cast to long. For
            // example, with the anchor at 100 and the mouse at 103.7 the anchor becomes 103, and a
            // later move to 104.2 brings it to 104.
            mouseDownPoint.X += (long)offsetX;
            mouseDownPoint.Y += (long)offsetY;

            routePointControl.CenterLatLng = gmapControl.FromLocalToLatLng((int)mouseDownPoint.X, (int)mouseDownPoint.Y);
            routePointControl.BoundLatLng = gmapControl.FromLocalToLatLng((int)(mouseDownPoint.X + ellipseWidth / 2), (int)(mouseDownPoint.Y + ellipseHeight / 2));

            routePointControl.UpdateGMapObjectRect();


            // Dragging the first handle also moves the route centre, keeping the rule that the
            // centre is the first point.
            if (selectedIndex == 0)
            {
                this.CenterLatLng = routePointControl.CenterLatLng;
            }

            // A fresh list is built from every handle's centre and replaces the model's list
            // object, so the model always matches the handles' order after a drag.
            List<PointLatLng> pointLatLngList = new List<PointLatLng>();
            for (int ix = 0; ix < routePointControlList.Count; ix++)
            {
                pointLatLngList.Add(routePointControlList[ix].CenterLatLng);
            }
            GMapFavoriteRoute gmapRoute = GMapObject as GMapFavoriteRoute;
            if (gmapRoute != null)
            {
                gmapRoute.PointLatLngList = pointLatLngList;
            }
            this.ResetRouteMarker(pointLatLngList, LineColor, LineThicknessMiter, LineOpacity);

            e.Handled = true;

            if (this.m_bModify == true)
            {
                this.m_bModifyChanged = true;
            }
        }

        /// <summary>
        /// Ctrl toggles the route's selection and Shift adds it to the selection; neither starts a
        /// drag. A plain click selects only this route when it is not already selected, then starts
        /// a drag with mouse capture unless the route is locked.
        /// </summary>
        protected override void StartMove(MouseButtonEventArgs e, FrameworkElement mouseCaptureElement)
        {
            e.Handled = true;

            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                if (this.IsSelected == true)
                {
                    this.Unselect();
                }
                else
                {
                    this.Select();
                }
                return;
            }

            if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
            {
                this.Select();
                return;
            }

            if (this.IsSelected == false)
            {
                this.SelectOnlyMe();
            }
            if (this.IsLocked == true)
                return;

            isMouseDown = true;
            mouseDownPoint = e.GetPosition(gmapControl);
            Mouse.Capture(mouseCaptureElement);
        }

        /// <summary>
        /// Dragging the whole route does nothing here; positions change only through handle drags
        /// in control_MouseMove.
        /// </summary>
        protected override void Moving(MouseEventArgs e)
        {
            if (isMouseDown == false) return;
        }

        protected override void EndMove(MouseButtonEventArgs e)
        {
            e.Handled = true;

            base.EndMove(e);

            // After the base ends the move, GMapMessenger is told that this route changed.
            GMapMessenger.Instance.NotifyGMapFavoriteRegionChanged(this);
        }

        private void control_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
 
            // A locked route ignores clicks on its handles, so no drag starts.
            if (this.IsLocked == true) return;

            RoutePointControl routePointControl = sender as RoutePointControl;

            // Shares isMouseDown and mouseDownPoint with the route-level drag and captures the
            // mouse on the clicked handle, so moves keep arriving at control_MouseMove even off
            // the handle.
            isMouseDown = true;
            mouseDownPoint = e.GetPosition(gmapControl);
            Mouse.Capture(routePointControl);

            Console.WriteLine("control_MouseLeftButtonDown");

            this.Select();
        }

        public void RemoveSelectedPoints()
        {
            // Counts the handles that would remain; fewer than two shows a message and removes
            // nothing. For example, three handles with two selected leave one, so the whole
            // removal is refused.
            int notRemovedCount = 0;
            for (int ix = 0; ix < this.routePointControlList.Count; ix++)
            {
                if (this.routePointControlList[ix].IsSelected == false)
                {
                    notRemovedCount++;
                }
            }
            if (notRemovedCount < 2)
            {
                MessageBox.Show(CommonLib.Language.GetInstance().GetText("IDS_CMS_ROUTE_POINT_MINIMUM"));
                return;
            }
            
            // Walks backwards so RemoveAt does not shift the indices of handles not yet visited.
            for (int ix = this.routePointControlList.Count - 1; ix >= 0; ix--)
            {
                if (this.routePointControlList[ix].IsSelected == true)
                {
                    if (this.xCanvasMain.Children.Contains(this.routePointControlList[ix]))
                    {
                        this.xCanvasMain.Children.Remove(this.routePointControlList[ix]);
                    }
                    this.routePointControlList[ix].Release();

                    this.routePointControlList.RemoveAt(ix);
                }
            }

            // The route centre moves to whatever handle is now first.
            if (this.routePointControlList.Count > 0)
            {
                this.CenterLatLng = this.routePointControlList[0].CenterLatLng;
            }

            // The model list is rebuilt from the remaining handles and the line is redrawn without
            // the removed points.
            List<PointLatLng> pointLatLngList = new List<PointLatLng>();
            for (int ix = 0; ix < this.routePointControlList.Count; ix++)
            {
                RoutePointControl routePointControl = this.routePointControlList[ix];

                PointLatLng pointLatLng = routePointControl.CenterLatLng;
                pointLatLng = new PointLatLng(pointLatLng.Lat, routePointControl.CenterLatLng.Lng);
                pointLatLngList.Add(pointLatLng);
            }
            GMapFavoriteRoute gmapRoute = GMapObject as GMapFavoriteRoute;
            if (gmapRoute != null)
            {
                gmapRoute.PointLatLngList = pointLatLngList;
            }

            this.ResetRouteMarker(pointLatLngList, LineColor, LineThicknessMiter, LineOpacity);

            if (this.m_bModify == true)
            {
                this.m_bModifyChanged = true;
            }
        }

        public int GetSelectedPointsCount()
        {
            int count = 0;
            for (int ix = 0; ix < this.routePointControlList.Count; ix++)
            {
                if (this.routePointControlList[ix].IsSelected == true)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Pans the map so the first point becomes its position; an empty route leaves the map
        /// unchanged.
        /// </summary>
        public void MoveFirstPoint()
        {
            if (this.routePointControlList.Count > 0)
            {
                this.gmapControl.Position = this.routePointControlList[0].CenterLatLng;
            }
        }

        /// <summary>
        /// Tests only the centre of objectRect, as a 1 by 1 pixel box, against each segment between
        /// consecutive handles and returns true at the first hit; a route with fewer than two
        /// points never intersects.
        /// </summary>
        public bool Intersect(Rect objectRect)
        {
            if (this.routePointControlList.Count < 2) return false;

            for (int ix = 1; ix < this.routePointControlList.Count; ix++)
            {
                Point pointStartOrigin = gmapControl.FromLatLngToLocal(this.routePointControlList[ix - 1].CenterLatLng);
                Point pointEndOrigin = gmapControl.FromLatLngToLocal(this.routePointControlList[ix].CenterLatLng);

                Point pointStart;
                Point pointEnd;
          
                // The segment's ends are ordered by X so that it always runs left to right, which
                // the stepped walk in Intersect(Point, Point, ...) relies on.
                if (pointStartOrigin.X < pointEndOrigin.X)
                {
                    pointStart = new Point(pointStartOrigin.X, pointStartOrigin.Y);
                    pointEnd = new Point(pointEndOrigin.X, pointEndOrigin.Y);
                }
                else
                {
                    pointStart = new Point(pointEndOrigin.X, pointEndOrigin.Y);
                    pointEnd = new Point(pointStartOrigin.X, pointStartOrigin.Y);
                }

                // The pixel thickness is worked out again for each segment from the stored metre
                // thickness at the current scale.
                double lineThicknessPixel = CalcLineThicknessPixel(this.LineThicknessMiter);

                Point pointRectCenter = new Point(
                    objectRect.X + objectRect.Width / (float)2.0,
                    objectRect.Y + objectRect.Height / (float)2.0);

                if (useIntersectGDIPlus == true)
                {
                    bool isIntersect = Intersect_GDIPlus(pointStart, pointEnd, lineThicknessPixel,
                        new Rect(pointRectCenter.X, pointRectCenter.Y, 1, 1));
                    if (isIntersect == true)
                    {
                        return true;
                    }
                }
                else
                {
                    bool isIntersect = Intersect(pointStart, pointEnd,
                     lineThicknessPixel,
                     new Rect(pointRectCenter.X, pointRectCenter.Y, 1, 1));
                    if (isIntersect == true)
                    {
                        return true;
                    }
                }
            }

            
            return false;
        }

        /// <summary>
        /// Uses GDI+ to turn the segment into a filled outline as wide as the pen, then checks
        /// whether any integer pixel on the rectangle's edges lies inside that outline. For the 1
        /// by 1 box from Intersect(Rect), this amounts to its four corner pixels.
        /// </summary>
        public bool Intersect_GDIPlus(Point lineStartPoint, Point lineEndPoint,
            double lineThicknessPixel,
            Rect rect)
        {
            System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.Black, (float)lineThicknessPixel);

            GraphicsPath graphicsPath = new GraphicsPath();
            System.Drawing.Point ptStart = new System.Drawing.Point((int)lineStartPoint.X, (int)lineStartPoint.Y);
            System.Drawing.Point ptEnd = new System.Drawing.Point((int)lineEndPoint.X, (int)lineEndPoint.Y);
            graphicsPath.AddLine(ptStart, ptEnd);
            graphicsPath.Widen(pen);
            pen.Dispose();

            // Scans the top and bottom edges first, then the left and right edges, and stops at
            // the first pixel inside the widened path.
            for (int xx = (int)rect.Left; xx <= (int)rect.Right; xx++)
            {
                if (graphicsPath.IsVisible(new System.Drawing.Point(xx, (int)rect.Top)))
                {
                    return true;
                }
                if (graphicsPath.IsVisible(new System.Drawing.Point(xx, (int)rect.Bottom)))
                {
                    return true;
                }
            }

            for (int yy = (int)rect.Top; yy <= (int)rect.Bottom; yy++)
            {
                if (graphicsPath.IsVisible(new System.Drawing.Point((int)rect.Left, yy)))
                {
                    return true;
                }
                if (graphicsPath.IsVisible(new System.Drawing.Point((int)rect.Right, yy)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Walks the segment in one-pixel steps along its length. At each step it places a
        /// rectangle, centred vertically on the line and as tall as the thickness, and tests it for
        /// overlap with rect. A zero-length segment runs no steps and returns false.
        /// </summary>
        public bool Intersect(Point lineStartPoint, Point lineEndPoint,
            double lineThicknessPixel,
            Rect rect)
        {
            double lineTotalDist = Math.Sqrt(
                (lineStartPoint.X - lineEndPoint.X) * (lineStartPoint.X - lineEndPoint.X)
                + (lineStartPoint.Y - lineEndPoint.Y) * (lineStartPoint.Y - lineEndPoint.Y));
            // These are the X and Y components of a unit step along the segment; for example, a
            // 3-4-5 segment steps 0.6 in X and 0.8 in Y.
            double offsetXDist = Math.Abs((lineEndPoint.X - lineStartPoint.X) / lineTotalDist);
            double offsetYDist = Math.Abs((lineEndPoint.Y - lineStartPoint.Y) / lineTotalDist);
           
            // X always increases because the caller orders the ends by X, so only the Y direction
            // needs a sign, and it is negative when the line rises on screen.
            int offsetSign = 1;
            if (lineStartPoint.Y > lineEndPoint.Y)
            {
                offsetSign = -1;
            }

            for (int ix = 0; ix < lineTotalDist; ix++)
            {
                Point pointCurrent;
                if (offsetSign == 1)
                {
                    pointCurrent = new Point(lineStartPoint.X + offsetXDist * ix, lineStartPoint.Y + offsetYDist * ix);
                }
                else
                {
                    pointCurrent = new Point(lineStartPoint.X + offsetXDist * ix, lineStartPoint.Y - offsetYDist * ix);
                }

                // Each rectangle is as wide as the X step, truncated to an integer, and is shifted
                // up by half the thickness so that it straddles the line.
                System.Drawing.Rectangle rectCurr = new System.Drawing.Rectangle((int)pointCurrent.X, (int)pointCurrent.Y, (int)offsetXDist, (int)lineThicknessPixel);
                rectCurr.Offset(0, (int)-(lineThicknessPixel / 2));

                System.Drawing.Rectangle rectTemp = System.Drawing.Rectangle.Intersect(
                    rectCurr,
                    new System.Drawing.Rectangle((int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height));

                if (rectTemp.IsEmpty == false)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the angle from centre to point in degrees, measured counterclockwise from the
        /// positive X axis with screen Y flipped upward, in the range 0 to 360, plus 0.5. For
        /// example, a point straight above the centre gives 90.5.
        /// </summary>
        private static float PointToPointAngle(Point center, Point point)
        {
            double x1 = point.X - center.X;
            double y1 = center.Y - point.Y;

            double angle = 0;
            // A vertical or zero offset is handled before Atan2 is called: zero gives 0, up gives
            // 90 degrees and down gives 270 degrees.
            if (x1 == 0)
            {
                if (y1 == 0)
                {
                    angle = 0;
                }
                else if (y1 > 0)
                {
                    angle = (Math.PI / 2);
                }
                else if (y1 < 0)
                {
                    angle = (Math.PI * 3 / 2); ;
                }
            }
            else
            {
                angle = Math.Atan2(y1, x1);
                // Atan2 returns values in the range -pi to pi; negative angles are shifted by a
                // full turn so the result lies in the range 0 to 2 pi.
                if (angle < 0)
                {
                    angle = (2 * Math.PI) + angle;
                }
            }
            float fAngle = (float)((angle * 180 / Math.PI) + 0.5);
            return (fAngle);
        }

        /// <summary>
        /// The route has no bounds of its own to move or resize; its geometry changes only through
        /// its handles.
        /// </summary>
        public override void ForceMove(Point newLeftTopPoint)
        {
            // nothing...
        }

        public override void ForceResize(Rect originRect, double gapX, double gapY, GMapResizeType resizeType)
        {
            // nothing...
        }

        public override void ForceResize(Rect newRect)
        {
            // nothing...
        }

        public override void Modify(GMapObject gmapObject)
        {
            // nothing...
        }

        /// <summary>
        /// Edit mode unlocks every handle so it can be interacted with, and leaving edit mode locks
        /// them all again.
        /// </summary>
        public void Modify(bool bModify)
        {
            if (bModify == true)
            {
                for (int ix = 0; ix < routePointControlList.Count; ix++)
                {
                    routePointControlList[ix].IsLocked = false;
                }
            }
            else
            {
                for (int ix = 0; ix < routePointControlList.Count; ix++)
                {
                    routePointControlList[ix].IsLocked = true;
                }
            }
        }

        /// <summary>
        /// A tracker rectangle never selects a route; it always unselects it, whatever the
        /// rectangle covers.
        /// </summary>
        public override void AutoSelect(Rect trackerRect)
        {
            this.Unselect();
        }

        public override void Select()
        {
            // While a building is being edited, only a route whose parent is a floor layer control
            // can be selected.
            if (GMapConstSet.GMapEditMode == GMapEditMode.EditBuilding)
            {
                if (GMapLayerUtil.ParentIsFloorLayerControl(this) == false) return;
            }
          
            // IsSelected is reset before base.Select and set afterwards, so the flag is true when
            // this method finishes; the handles become visible only while the route is selected.
            this.IsSelected = false;
            base.Select();
            this.IsSelected = true;

            for (int ix = 0; ix < routePointControlList.Count; ix++)
            {
                routePointControlList[ix].Visibility = Visibility.Visible;
            }
        }

        public override void Unselect()
        {
            // Unselecting hides every handle and clears each handle's own selection, so a later
            // Select starts with no points selected.
            base.Unselect();
            this.IsSelected = false;

            for (int ix = 0; ix < routePointControlList.Count; ix++)
            {
                routePointControlList[ix].Visibility = Visibility.Collapsed;
                routePointControlList[ix].Unselect();
            }
        }

        public override void Show()
        {
            this.Visibility = Visibility.Visible;
        }

        public override void Hide()
        {
            this.Visibility = Visibility.Collapsed;
        }

        public override void Release()
        {
            // Releases every handle and empties the list; the polyline and the model's point list
            // are left as they are.
            for (int ix = 0; ix < routePointControlList.Count; ix++)
            {
                routePointControlList[ix].Release();
            }
            routePointControlList.Clear();
        }

        /// <summary>
        /// Refreshes each handle's rectangle from its lat/lng and then redraws the line from the
        /// handle centres, which also recomputes the pixel thickness for the current scale.
        /// </summary>
        public override void UpdateGMapObjectRect()
        {
            for (int ix = 0; ix < routePointControlList.Count; ix++)
            {
                routePointControlList[ix].UpdateGMapObjectRect();
            }
            
            this.ResetRouteMarker();
        }
    }
}
