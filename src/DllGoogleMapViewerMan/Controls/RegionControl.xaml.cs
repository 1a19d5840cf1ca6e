/*
 * Draws an editable map region as a translucent WPF polygon built from lat/lng vertices, with one
 * draggable PointControl per vertex and a System.Drawing GraphicsPath copy of the same outline for
 * hit testing. The constructor and Modify pass the region's point list to Reset, which creates the
 * point controls and then calls ResetRegionMarker to rebuild both the polygon and the path in the
 * map control's local coordinates. Dragging the polygon shifts every vertex by the mouse offset,
 * while dragging a point control moves only that vertex. In both drags the press handler snapshots
 * start positions, the move handler applies offsets to the snapshot, and the release handler
 * clears it and notifies GMapMessenger. The modified flag is mirrored into the messenger, and
 * context menu items are shown or hidden from the saved state and the region ID that the messenger
 * marks as being edited.
 */
using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.EventArguments;
using DllGoogleMapViewerMan.Model;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using DllGoogleMapViewerMan.Util;
using System.Drawing.Drawing2D;
using System;
using System.Collections.Generic;
namespace DllGoogleMapViewerMan.Controls
{
    public partial class RegionControl : GMapObjectControl
    {
        /// <summary>
        /// Its Points are replaced on every ResetRegionMarker call, so it always shows the last
        /// list passed there.
        /// </summary>
        private Polygon polygon;
        /// <summary>
        /// Half of this width and height is added to a vertex's local position to derive its
        /// BoundLatLng, the lower-right corner of the vertex marker.
        /// </summary>
        private double ellipseWidth = GMapConstSet.RegionControlEllipseWidth;
        private double ellipseHeight = GMapConstSet.RegionControlEllipseHeight;

        /// <summary>
        /// Kept in vertex order, matching the region's PointLatLngList; index 0 also drives this
        /// control's CenterLatLng.
        /// </summary>
        private List<PointControl> pointControlList = new List<PointControl>();

        /// <summary>
        /// Start positions taken on mouse press. Drag offsets are always added to these originals
        /// rather than to the current positions, so integer truncation does not build up across
        /// MouseMove events. A single-point drag stores only that point here.
        /// </summary>
        private List<PointLatLng> mouseDownPointLatLngList = new List<PointLatLng>();
        private bool m_bPvtIsModified = false;
        /// <summary>
        /// The setter also writes the value to GMapMessenger's m_bIsModifiedArea, so that shared
        /// flag holds whatever the last region wrote.
        /// </summary>
        public bool m_bIsModified
        {
            get
            {
                return m_bPvtIsModified;
            }
            set
            {
                m_bPvtIsModified = value;
                GMapMessenger.Instance.m_bIsModifiedArea = value;
            }
        }
        /// <summary>
        /// ContextMenu_Opened uses this to choose between the unsaved menu (item 1) and the edit
        /// menus (items 2 to 4).
        /// </summary>
        public bool m_bIsSaved = false;
        /// <summary>
        /// RefreshContextMenu does nothing while this is null.
        /// </summary>
        private MenuItem menuItemRegionCancel;
        /// <summary>
        /// Integer-pixel copy of the polygon used by Intersect. It is disposed and rebuilt on each
        /// ResetRegionMarker call and is null when the region has no points.
        /// </summary>
        private GraphicsPath intersectPath = null;

        #region Constructor
        /// <summary>
        /// The polygon is created and wired before Reset runs, because ResetRegionMarker writes
        /// polygon.Points and converts coordinates through gmapControl.
        /// </summary>
        public RegionControl(GoogleMapControl gmapControl, GMapObject gmapObject)
            : base(gmapControl, gmapObject)
        {
            this.InitializeComponent();
            this.gmapControl = gmapControl;

            this.GMapObjectType = GMapObjectType.FavoriteRegion;

            polygon = new Polygon();
            polygon.Stroke = System.Windows.Media.Brushes.Red;
            polygon.StrokeThickness = 1;
            polygon.StrokeLineJoin = PenLineJoin.Round;
            polygon.StrokeStartLineCap = PenLineCap.Square;
            polygon.StrokeEndLineCap = PenLineCap.Square;
            polygon.Fill = System.Windows.Media.Brushes.Orange;
            // Opacity applies to stroke and fill together, so both the red outline and the orange
            // fill are translucent.
            polygon.Opacity = 0.3;
            // Added before any point control, so vertex markers added later by AddPointControl
            // render above the polygon.
            xCanvasMain.Children.Add(polygon);

            polygon.MouseLeftButtonDown += new MouseButtonEventHandler(polygon_MouseLeftButtonDown);
            polygon.MouseMove += new MouseEventHandler(polygon_MouseMove);
            polygon.MouseLeftButtonUp += new MouseButtonEventHandler(polygon_MouseLeftButtonUp);

            // If the object is not a GMapFavoriteRegion, the cast gives null and Reset draws
            // nothing.
            Reset(this.GMapObject as GMapFavoriteRegion);
        }
        #endregion

        #region Event
        /// <summary>
        /// Menu items are addressed by position. Item 1 shows only for an unsaved region. Items 2
        /// and 3 show only for the region the messenger marks as being modified. Item 4 shows for a
        /// saved region that is not the one being edited. Item 0 is never changed here. In the
        /// event viewer the whole menu is collapsed instead.
        /// </summary>
        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            if (GMapMessenger.m_vieweType == GMapViewerType.EVENT_VIEWER)
            {
                this.xCanvasMain.ContextMenu.Visibility = Visibility.Collapsed;
                return;
            }


            if (m_bIsSaved)
            {
                ((MenuItem)this.xCanvasMain.ContextMenu.Items[1]).Visibility = Visibility.Collapsed;
                // This region is the one currently being edited.
                if (ID == GMapMessenger.Instance.m_strModifiedAreaID)
                {
                    ((MenuItem)this.xCanvasMain.ContextMenu.Items[2]).Visibility = Visibility.Visible;
                    ((MenuItem)this.xCanvasMain.ContextMenu.Items[3]).Visibility = Visibility.Visible;
                    ((MenuItem)this.xCanvasMain.ContextMenu.Items[4]).Visibility = Visibility.Collapsed;
                }
                else if (GMapMessenger.Instance.m_strModifiedAreaID == "")
                {
                    ((MenuItem)this.xCanvasMain.ContextMenu.Items[2]).Visibility = Visibility.Collapsed;
                    ((MenuItem)this.xCanvasMain.ContextMenu.Items[3]).Visibility = Visibility.Collapsed;
                    ((MenuItem)this.xCanvasMain.ContextMenu.Items[4]).Visibility = Visibility.Visible;
                }
                else
                {
                    // A different region is being edited. If it has changes, the messenger is
                    // asked to confirm them, with this region passed in, before this region's menu
                    // is shown.
                    if (GMapMessenger.Instance.m_bIsModifiedArea)
                    {
                        GMapMessenger.Instance.CommandModifyConfirmGMapRegion(this);

                        ((MenuItem)this.xCanvasMain.ContextMenu.Items[2]).Visibility = Visibility.Collapsed;
                        ((MenuItem)this.xCanvasMain.ContextMenu.Items[3]).Visibility = Visibility.Collapsed;
                        ((MenuItem)this.xCanvasMain.ContextMenu.Items[4]).Visibility = Visibility.Visible;
                    }
                    else
                    {
                        ((MenuItem)this.xCanvasMain.ContextMenu.Items[2]).Visibility = Visibility.Collapsed;
                        ((MenuItem)this.xCanvasMain.ContextMenu.Items[3]).Visibility = Visibility.Collapsed;
                        ((MenuItem)this.xCanvasMain.ContextMenu.Items[4]).Visibility = Visibility.Visible;
                    }
                }
            }
            else
            {
                ((MenuItem)this.xCanvasMain.ContextMenu.Items[1]).Visibility = Visibility.Visible;
                ((MenuItem)this.xCanvasMain.ContextMenu.Items[2]).Visibility = Visibility.Collapsed;
                ((MenuItem)this.xCanvasMain.ContextMenu.Items[3]).Visibility = Visibility.Collapsed;
                ((MenuItem)this.xCanvasMain.ContextMenu.Items[4]).Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The menu handlers below only forward this region to the matching GMapMessenger command
        /// and hold no state of their own.
        /// </summary>
        private void menuItemModifyRegion_Click(object sender, RoutedEventArgs e)
        {
            GMapMessenger.Instance.CommandModifyGMapRegion(this);
        }

        private void contextMenu_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {

        }

        private void menuItemFinishedModifyRegion_Click(object sender, RoutedEventArgs e)
        {
            GMapMessenger.Instance.CommandModifiedFinishedGMapRegion(this);
        }

        private void menuItemCancelModifyRegion_Click(object sender, RoutedEventArgs e)
        {
            GMapMessenger.Instance.CommandModifiedCanceledGMapRegion(this);
        }

        private void menuItemShowCamera_Click(object sender, RoutedEventArgs e)
        {
            GMapMessenger.Instance.CommandGMapRegionShowCamera();
        }

        private void menuItemSaveRegion_Click(object sender, RoutedEventArgs e)
        {
            GMapMessenger.Instance.CommandSaveGMapRegion(this);
        }

        private void menuItemRemoveRegion_Click(object sender, RoutedEventArgs e)
        {
            GMapMessenger.Instance.CommandRemoveGMapRegion(this);
        }
        #endregion

        #region Function
        /// <summary>
        /// The cancel item is visible only while the region's name is null, empty or whitespace.
        /// </summary>
        public void RefreshContextMenu()
        {
            if (this.menuItemRegionCancel == null)
            {
                return;
            }
            if (string.IsNullOrWhiteSpace(this.GMapObject.Name))
            {
                this.menuItemRegionCancel.Visibility = Visibility.Visible;
            }
            else
            {
                this.menuItemRegionCancel.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Pans the map to the first vertex. Does nothing for a region with no vertices.
        /// </summary>
        public void MoveFirstPoint()
        {
            if (pointControlList.Count > 0)
            {
                gmapControl.Position = pointControlList[0].CenterLatLng;
            }
        }

        /// <summary>
        /// Tests the point against the WPF polygon's rendered fill in the same local coordinates
        /// used to build polygon.Points. No rounding is applied.
        /// </summary>
        public bool Intersect2(PointLatLng pointLatLng)
        {
            System.Windows.Point point = gmapControl.FromLatLngToLocal(pointLatLng);
            if (polygon.RenderedGeometry.FillContains(point))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tests against the GDI+ path instead of the WPF geometry. Returns false when the region
        /// has no points and therefore no path.
        /// </summary>
        public bool Intersect(PointLatLng pointLatLng)
        {
            if (intersectPath == null)
            {
                return false;
            }

            System.Windows.Point point = gmapControl.FromLatLngToLocal(pointLatLng);
            // Coordinates are truncated before the test; for example, local (10.9, 4.2) is tested
            // as pixel (10, 4).
            if (intersectPath.IsVisible((int)point.X, (int)point.Y))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rebuilds from the lat/lng list already stored on the region object.
        /// </summary>
        private void ResetRegionMarker()
        {
            var regionObject = this.GMapObject as GMapFavoriteRegion;
            if (regionObject != null)
            {
                ResetRegionMarker(regionObject.PointLatLngList);
            }
        }

        /// <summary>
        /// Each vertex is projected twice: once as doubles for the polygon and once truncated to
        /// ints for the hit-test path.
        /// </summary>
        private void ResetRegionMarker(List<PointLatLng> pointLatLngList)
        {
            var regionObject = this.GMapObject as GMapFavoriteRegion;
            if (regionObject == null)
            {
                return;
            }

            // The region object takes the passed list itself. Drag handlers therefore pass a newly
            // built list on each move instead of changing the stored one.
            regionObject.PointLatLngList = pointLatLngList;
            regionObject.PointCount = pointLatLngList.Count;

            PointCollection pointCollection = new PointCollection();
            for (int i = 0; i < pointLatLngList.Count; i++)
            {
                var localPoint = gmapControl.FromLatLngToLocal(pointLatLngList[i]);
                pointCollection.Add(new System.Windows.Point(localPoint.X, localPoint.Y));
            }

            polygon.Points = pointCollection;

            // The old path is disposed before it is replaced, to release its GDI+ handle.
            if (intersectPath != null)
            {
                intersectPath.Dispose();
            }

            if (regionObject.PointCount > 0)
            {
                intersectPath = new GraphicsPath();
                // PointCount was just set from this same list, so the array size matches the loop
                // count.
                System.Drawing.Point[] pointArray = new System.Drawing.Point[regionObject.PointCount];
                for (int i = 0; i < regionObject.PointLatLngList.Count; i++)
                {
                    Point localPoint = gmapControl.FromLatLngToLocal(regionObject.PointLatLngList[i]);
                    System.Drawing.Point drawingPoint = new System.Drawing.Point((int)localPoint.X, (int)localPoint.Y);
                    pointArray[i] = drawingPoint;
                }
                // If AddPolygon throws, the message goes to the console and intersectPath keeps
                // the new path without the polygon added.
                try
                {
                    intersectPath.AddPolygon(pointArray);
                }
                catch (Exception exception)
                {
                    System.Console.WriteLine("[Console][GoogleMap][RegionControl] ResetRegionMarker " + exception.Message);
                }
            }
            else
            {
                // A null path makes Intersect return false for an empty region.
                intersectPath = null;
            }
        }
        #endregion

        #region Mouse
        #region Polygon
        /// <summary>
        /// Selection happens even for a locked region, but a locked region is never dragged. The
        /// modified flag is set before and after StartMove, so it ends up true even for Ctrl or
        /// Shift clicks, where StartMove returns early.
        /// </summary>
        private void polygon_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            this.Select();

            if (this.IsLocked)
            {
                return;
            }

            this.m_bIsModified = true;

            this.StartMove(e, polygon);

            this.m_bIsModified = true;
        }

        /// <summary>
        /// Moving itself also ignores events until a press has set isMouseDown.
        /// </summary>
        private void polygon_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.IsLocked)
            {
                return;
            }
            e.Handled = true;
            this.Moving(e);
        }

        /// <summary>
        /// Ends the drag and then tells the messenger that the region changed.
        /// </summary>
        private void polygon_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            this.EndMove(e);

            GMapMessenger.Instance.NotifyGMapFavoriteRegionChanged(this);
        }
        #endregion

        #region Multi Move
        /// <summary>
        /// A Ctrl click toggles selection and a Shift click adds to it, and neither starts a drag.
        /// A plain click selects only this region unless it is already selected, so an existing
        /// multi-selection stays intact. An unlocked region then records the press point, snapshots
        /// every vertex and captures the mouse.
        /// </summary>
        protected override void StartMove(MouseButtonEventArgs e, FrameworkElement mouseCaptureElement)
        {
            e.Handled = true;

            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                if (this.IsSelected)
                {
                    this.Unselect();
                }
                else
                {
                    this.Select();
                }
                return;
            }
            else if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
            {
                this.Select();
                return;
            }
            else
            {
                if (!this.IsSelected)
                {
                    this.SelectOnlyMe();
                }
            }

            if (this.IsLocked)
            {
                return;
            }

            this.m_bIsModified = true;

            isMouseDown = true;
            // Measured against gmapControl so it matches the positions read in Moving.
            mouseDownPoint = e.GetPosition(gmapControl);

            mouseDownPointLatLngList.Clear();
            for (int i = 0; i < pointControlList.Count; i++)
            {
                mouseDownPointLatLngList.Add( new PointLatLng(pointControlList[i].CenterLatLng.Lat, pointControlList[i].CenterLatLng.Lng));
            }

            // With the mouse captured, move and release events keep reaching the element after the
            // cursor leaves it.
            Mouse.Capture(mouseCaptureElement);
        }

        /// <summary>
        /// Each vertex snapshot is projected to current local coordinates, shifted by the mouse
        /// offset and converted back. For example, a press at (100,50) and a cursor at (112,47)
        /// give a gap of (12,-3), so a vertex at local (200,80) moves to (212,77).
        /// </summary>
        protected override void Moving(MouseEventArgs e)
        {
            if (!isMouseDown)
            {
                return;
            }

            if (this.IsLocked)
            {
                return;
            }

            this.m_bIsModified = true;

            System.Windows.Point currentPoint = e.GetPosition(gmapControl);

            double xGap = currentPoint.X - mouseDownPoint.X;
            double yGap = currentPoint.Y - mouseDownPoint.Y;

            var pointLatLngList = new List<PointLatLng>();
            for (int i = 0; i < pointControlList.Count; i++)
            {
                // Guards against a point list that has grown since the press was recorded.
                if (i < mouseDownPointLatLngList.Count)
                {
                    var localPoint = gmapControl.FromLatLngToLocal(mouseDownPointLatLngList[i]);
                    // The long cast truncates toward zero, so a gap of 2.7 moves 2 pixels and -0.6
                    // moves none.
                    localPoint.X += (long)xGap;
                    localPoint.Y += (long)yGap;

                    pointControlList[i].CenterLatLng = gmapControl.FromLocalToLatLng((int)localPoint.X, (int)localPoint.Y);
                    // The marker bound is recomputed from the new center so that the marker keeps
                    // its size.
                    pointControlList[i].BoundLatLng = gmapControl.FromLocalToLatLng((int)(localPoint.X + ellipseWidth / 2), (int)(localPoint.Y + ellipseHeight / 2));

                    pointControlList[i].UpdateGMapObjectRect();

                    if (i == 0)
                    {
                        // The first vertex is the anchor for this control's own CenterLatLng.
                        this.CenterLatLng = pointControlList[i].CenterLatLng;
                    }

                    pointLatLngList.Add(pointControlList[i].CenterLatLng);
                }
            }

            // Redraws the polygon and rebuilds the hit-test path, replacing the region object's
            // point list with the moved positions.
            this.ResetRegionMarker(pointLatLngList);

            e.Handled = true;
        }

        /// <summary>
        /// Clears the snapshot so that the next press starts fresh, then notifies the messenger.
        /// </summary>
        protected override void EndMove(MouseButtonEventArgs e)
        {
            e.Handled = true;

            base.EndMove(e);
            mouseDownPointLatLngList.Clear();

            GMapMessenger.Instance.NotifyGMapFavoriteRegionChanged(this);
        }

        /// <summary>
        /// These overrides mark mouse events on the control itself as handled so they do not reach
        /// parent elements; a left press also selects the region.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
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
        #endregion
        #endregion

        #region Create, Move Point Control
        /// <summary>
        /// The local point is truncated to whole pixels before conversion to lat/lng. Each call
        /// creates a new point object with a fresh GUID and appends it to the end of
        /// pointControlList, so call order sets vertex order.
        /// </summary>
        private void AddPointControl(System.Windows.Point point)
        {
            PointLatLng pointLatLng = gmapControl.FromLocalToLatLng((int)point.X, (int)point.Y);
            PointLatLng pointLatLng2 = gmapControl.FromLocalToLatLng((int)(point.X + ellipseWidth / 2), (int)(point.Y + ellipseHeight / 2));

            GMapObject newGMapObject = new GMapUIObject(Guid.NewGuid().ToString(), "Point", GMapObjectType.Point, "", null, true, false, true,
                                                        GMapConstSet.RegionControlEllipseWidth, GMapConstSet.RegionControlEllipseHeight,
                                                        20, 30, 36, 36);
            PointControl pointControl = new PointControl(gmapControl, newGMapObject);

            pointControl.CenterLatLng = pointLatLng;
            pointControl.BoundLatLng = pointLatLng2;
            (pointControl as PointControl).EllipseFill = System.Windows.Media.Brushes.LightGreen;

            pointControl.UpdateGMapObjectRect();

            pointControlList.Add(pointControl as PointControl);

            // Only the first vertex sets this control's CenterLatLng.
            if (pointControlList.Count == 1)
            {
                this.CenterLatLng = pointLatLng;
            }

            // Added after the polygon, so it draws above it and receives clicks first.
            xCanvasMain.Children.Add(pointControl);

            // Each vertex's handlers are attached once here and are not detached in Release.
            pointControl.MouseLeftButtonDown += new MouseButtonEventHandler(pointControl_MouseLeftButtonDown);
            pointControl.MouseMove += new MouseEventHandler(pointControl_MouseMove);
            pointControl.MouseLeftButtonUp += new MouseButtonEventHandler(pointControl_MouseLeftButtonUp);
        }

        /// <summary>
        /// Uses the same selection rules as StartMove. The snapshot holds only the pressed point,
        /// so pointControl_MouseMove reads it at index 0, and the mouse is captured to that point
        /// control.
        /// </summary>
        private void pointControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;

            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                if (this.IsSelected)
                {
                    this.Unselect();
                }
                else
                {
                    this.Select();
                }
                return;
            }
            else if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
            {
                this.Select();
                return;
            }
            else
            {
                if (!this.IsSelected)
                {
                    this.SelectOnlyMe();
                }
            }

            if (this.IsLocked)
            {
                return;
            }

            // Only a PointControl sender starts a vertex drag.
            if (!(sender is PointControl))
            {
                return;
            }

            this.m_bIsModified = true;

            PointControl pointControl = sender as PointControl;
            isMouseDown = true;
            mouseDownPoint = e.GetPosition(gmapControl);

            mouseDownPointLatLngList.Clear();
            if (pointControl != null)
            {
                mouseDownPointLatLngList.Add(new PointLatLng(pointControl.CenterLatLng.Lat, pointControl.CenterLatLng.Lng));
            }

            Mouse.Capture(pointControl);
        }

        /// <summary>
        /// Finds the dragged control by reference and ignores senders that are not vertices of this
        /// region, then applies the offset to that vertex alone.
        /// </summary>
        private void pointControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (!isMouseDown)
            {
                return;
            }

            if (this.IsLocked)
            {
                return;
            }

            this.m_bIsModified = true;

            System.Windows.Point currentPoint = e.GetPosition(gmapControl);

            double xGap = currentPoint.X - mouseDownPoint.X;
            double yGap = currentPoint.Y - mouseDownPoint.Y;

            PointControl pointControl = sender as PointControl;

            int nIdx = -1;
            for (int i = 0; i < pointControlList.Count; i++)
            {
                if (pointControl == pointControlList[i])
                {
                    nIdx = i;
                    break;
                }
            }

            if (nIdx < 0)
            {
                return;
            }

            // Index 0 is the single point snapshotted on press.
            var localPoint = gmapControl.FromLatLngToLocal(mouseDownPointLatLngList[0]);
            localPoint.X += (long)xGap;
            localPoint.Y += (long)yGap;

            pointControl.CenterLatLng = gmapControl.FromLocalToLatLng((int)localPoint.X, (int)localPoint.Y);
            pointControl.BoundLatLng = gmapControl.FromLocalToLatLng((int)(localPoint.X + ellipseWidth / 2), (int)(localPoint.Y + ellipseHeight / 2));

            pointControl.UpdateGMapObjectRect();

            // Moving the first vertex also moves the region's anchor.
            if (nIdx == 0)
            {
                this.CenterLatLng = pointControl.CenterLatLng;
            }

            // The whole list is rebuilt from all point controls so the polygon follows the dragged
            // vertex.
            var pointLatLngList = new List<PointLatLng>();
            for (int i = 0; i < pointControlList.Count; i++)
            {
                pointLatLngList.Add(pointControlList[i].CenterLatLng);
            }
            
            this.ResetRegionMarker(pointLatLngList);

            e.Handled = true;
        }

        /// <summary>
        /// Calls the base EndMove directly, skipping this class's override, then clears the
        /// snapshot and notifies the messenger itself.
        /// </summary>
        private void pointControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;

            base.EndMove(e);
            mouseDownPointLatLngList.Clear();

            GMapMessenger.Instance.NotifyGMapFavoriteRegionChanged(this);
        }

        #endregion

        #region IGMapControl Interface
        /// <summary>
        /// Rubber-band selection checks vertex markers only. The region is selected if the tracker
        /// touches any marker's local rect and unselected otherwise, even when the tracker lies
        /// inside the polygon. Hidden regions are left unchanged.
        /// </summary>
        public override void AutoSelect(Rect trackerRect)
        {
            if (this.Visibility != System.Windows.Visibility.Visible)
            {
                return;
            }

            bool bIntersect = false;
            for (int i = 0; i < this.pointControlList.Count; i++)
            {
                var rect = this.pointControlList[i].GetLocalRect();
                if (trackerRect.IntersectsWith(rect))
                {
                    bIntersect = true;
                    break;
                }
            }

            if (bIntersect)
            {
                this.Select();
            }
            else
            {
                this.Unselect();
            }
        }

        /// <summary>
        /// 선택
        /// </summary>
        public override void Select()
        {
            // Selection is blocked when region selection is disabled, or in building edit mode
            // unless the parent is a floor layer control.
            if (!GMapEnvironment.EnableSelectRegion)
            {
                return;
            }

            if (GMapConstSet.GMapEditMode == GMapEditMode.EditBuilding)
            {
                if (!GMapLayerUtil.ParentIsFloorLayerControl(this))
                {
                    return;
                }
            }

            base.Select();
            this.IsSelected = true;

            // 각 점 선택
            for (int i = 0; i < pointControlList.Count; i++)
            {
                // Vertex markers are visible only while the region is selected.
                pointControlList[i].Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// 선택 해재
        /// </summary>
        public override void Unselect()
        {
            base.Unselect();
            this.IsSelected = false;

            // 각 점 선택 해제
            for (int i = 0; i < pointControlList.Count; i++)
            {
                // Collapsed markers cannot be grabbed, so vertex drags need a selected region.
                pointControlList[i].Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// External move and resize requests have no effect on a region; it moves only through its
        /// own drag handlers.
        /// </summary>
        public override void ForceMove(System.Windows.Point newLeftTopPoint)
        {
            // do nothing
        }

        public override void ForceMove(System.Windows.Rect mouseDownRect, double gapX, double gapY)
        {
            // do nothing
        }

        /// <summary>
        /// force resize
        /// </summary>
        public override void ForceResize(System.Windows.Rect originRect, double gapX, double gapY, GMapResizeType resizeType)
        {
            // do nothing
        }

        public override void ForceResize(System.Windows.Rect newRect)
        {
            // do nothing
        }

        /// <summary>
        /// 객체 수정
        /// </summary>
        public override void Modify(GMapObject gmapObject)
        {
            // Release runs first so the old vertices are removed and the old object's list is
            // emptied before the new object is drawn.
            this.Release();
            this.GMapObject = gmapObject;
            Reset(gmapObject as GMapFavoriteRegion);
        }

        /// <summary>
        /// Appends point controls without clearing existing ones. It is called from the constructor
        /// and from Modify after Release.
        /// </summary>
        private void Reset(GMapFavoriteRegion gmapRegion)
        {
            if (gmapRegion == null)
            {
                return;
            }

            // Vertices go from lat/lng to local and back in AddPointControl, so marker positions
            // are snapped to whole pixels.
            for (int i = 0; i < gmapRegion.PointLatLngList.Count; i++)
            {
                var localPoint = gmapControl.FromLatLngToLocal(gmapRegion.PointLatLngList[i]);
                this.AddPointControl(new System.Windows.Point(localPoint.X, localPoint.Y));
            }

            // The polygon and path use the region's original lat/lng list, not the snapped marker
            // positions, until a drag replaces that list.
            this.ResetRegionMarker();
        }

        /// <summary>
        /// Vertex marker visibility follows IsSelected.
        /// </summary>
        public override void Show()
        {
            this.Visibility = Visibility.Visible;

            for (int i = 0; i < pointControlList.Count; i++)
            {
                if (this.IsSelected)
                {
                    pointControlList[i].Visibility = Visibility.Visible;
                }
                else
                {
                    pointControlList[i].Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Hides the region and all of its vertex markers.
        /// </summary>
        public override void Hide()
        {
            this.Visibility = Visibility.Collapsed;

            for (int i = 0; i < pointControlList.Count; i++)
            {
                pointControlList[i].Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Removes and releases each point control, empties the region object's list, then redraws.
        /// The result is an empty polygon and a null hit-test path.
        /// </summary>
        public override void Release()
        {
            for (int i = 0; i < pointControlList.Count; i++)
            {
                if (xCanvasMain.Children.Contains(pointControlList[i]))
                {
                    xCanvasMain.Children.Remove(pointControlList[i]);
                }
                pointControlList[i].Release();
            }

            this.pointControlList.Clear();

            var regionObject = this.GMapObject as GMapFavoriteRegion;

            if (regionObject != null)
            {
                regionObject.PointCount = 0;
                regionObject.PointLatLngList = new List<PointLatLng>();
            }

            this.ResetRegionMarker();
        }

        /// <summary>
        /// Projects the polygon again from the stored lat/lng and refreshes each vertex marker, so
        /// screen positions track map changes.
        /// </summary>
        public override void UpdateGMapObjectRect()
        {
            ResetRegionMarker();

            for (int i = 0; i < pointControlList.Count; i++)
            {
                pointControlList[i].UpdateGMapObjectRect();
            }
        }
        #endregion
    }
}
