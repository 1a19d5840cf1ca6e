/*
 * Draws a building footprint as a translucent polygon on the map, with one draggable handle for
 * each corner, and keeps the polygon, the handles and the building's stored latitude/longitude
 * list in step. The corners come from the GMapBuilding_Polygon model, are projected to local
 * pixels, and are rebuilt by ResetBuildingMarker whenever a drag or a refresh changes them.
 * Dragging the polygon moves every corner by the same pixel offset, while dragging a handle moves
 * only that corner. Both drags work from a snapshot in mouseDownPointLatLngList that a mouse-down
 * fills and mouse-up clears, so a move only has effect between those two events. Selecting the
 * control shows the handles and unselecting hides them.
 */
using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.Controls.LayerControls;
using DllGoogleMapViewerMan.EventArguments;
using DllGoogleMapViewerMan.Model;
using DllGoogleMapViewerMan.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace DllGoogleMapViewerMan.Controls
{
    /// <summary>
    /// 건물을 그리는 구역을 사용자에게 알려주기 위한 Polygon 입니다.
    /// </summary>
    public partial class BuildingControl_Polygon : GMapObjectControl
    {
        #region 지도 제어와 관련된 Event
        /// <summary>
        /// Raised after Select when the polygon body is double-clicked; a double-click never starts
        /// a drag.
        /// </summary>
        public event EventHandler<MouseButtonEventArgs> eBuildingControlDoubleClicked;
        #endregion

        #region 지도 제어와 관련된 속성
        public BuildingLayerControl BuildingLayerControl { get; set; }
        #endregion

        /// <summary>
        /// The filled outline; its Points are always local pixel coordinates, recomputed from
        /// latitude/longitude by ResetBuildingMarker.
        /// </summary>
        private Polygon polygon;

        /// <summary>
        /// Corner handles in the same order as the model's PointLatLngList; index 0 also drives
        /// this control's CenterLatLng.
        /// </summary>
        private List<PointControl> pointControlList = new List<PointControl>();

        /// <summary>
        /// Half of these sizes is the offset from a handle's center to its BoundLatLng, e.g. a
        /// width of 10 puts the bound 5 pixels to the right.
        /// </summary>
        private double ellipseWidth = DllGoogleMapViewerMan.Common.GMapConstSet.BuildingControlEllipseWidth;
        private double ellipseHeight = DllGoogleMapViewerMan.Common.GMapConstSet.BuildingControlEllipseHeight;

        /// <summary>
        /// Snapshot of corner positions taken at mouse-down: every corner for a body drag, only the
        /// grabbed corner for a handle drag.
        /// </summary>
        private List<PointLatLng> mouseDownPointLatLngList = new List<PointLatLng>();

        public BuildingControl_Polygon(GoogleMapControl gmapControl, GMapObject gmapObject)
            : base(gmapControl, gmapObject)
        {
            InitializeComponent();
            GMapObjectType = GMapObjectType.Building;

            this.polygon = new Polygon();
            this.polygon.Stroke = System.Windows.Media.Brushes.Red;
            this.polygon.StrokeThickness = 1;
            this.polygon.StrokeLineJoin = PenLineJoin.Round;
            this.polygon.StrokeStartLineCap = PenLineCap.Square;
            this.polygon.StrokeEndLineCap = PenLineCap.Square;
            this.polygon.Fill = System.Windows.Media.Brushes.LightBlue;
            this.polygon.Opacity = 0.6;
            // The polygon is added to the canvas before any handles, so the handles draw on top of
            // it and receive clicks first.
            this.xCanvasMain.Children.Add(this.polygon);
            this.polygon.MouseLeftButtonDown += new MouseButtonEventHandler(polygon_MouseLeftButtonDown);
            this.polygon.MouseMove += new MouseEventHandler(polygon_MouseMove);
            this.polygon.MouseLeftButtonUp += new MouseButtonEventHandler(polygon_MouseLeftButtonUp);

            GMapBuilding_Polygon gmapBuildingPolygon = this.GMapObject as GMapBuilding_Polygon;
            if (gmapBuildingPolygon != null)
            {
                // Each stored corner is projected to pixels here and converted back inside
                // AddPointControl with integer truncation, so a handle sits on the whole-pixel
                // position nearest toward zero.
                for (int i = 0; i < gmapBuildingPolygon.PointLatLngList.Count; i++)
                {
                    Point topLeftPoint = this.gmapControl.FromLatLngToLocal(gmapBuildingPolygon.PointLatLngList[i]);
                    this.AddPointControl(new Point(topLeftPoint.X, topLeftPoint.Y));
                }
            }

            // Draws the polygon from the model's list; with no model corners it gets an empty
            // point collection.
            ResetBuildingMarker();
        }

        public override void Release()
        {
            base.Release();

            // Each handle is taken off the canvas, unhooked and released before the list is
            // cleared, so no handler keeps a reference to this control.
            for (int i = 0; i < this.pointControlList.Count; i++)
            {
                if (this.xCanvasMain.Children.Contains(this.pointControlList[i]))
                { this.xCanvasMain.Children.Remove(this.pointControlList[i]); }
                this.pointControlList[i].MouseLeftButtonDown -= new MouseButtonEventHandler(pointControl_MouseLeftButtonDown);
                this.pointControlList[i].MouseMove -= new MouseEventHandler(pointControl_MouseMove);
                this.pointControlList[i].MouseLeftButtonUp -= new MouseButtonEventHandler(pointControl_MouseLeftButtonUp);
                this.pointControlList[i].Release();
            }
            this.pointControlList.Clear();

            // Removing a newly created delegate works because delegates compare equal when their
            // target and method match.
            this.polygon.MouseLeftButtonDown -= new MouseButtonEventHandler(polygon_MouseLeftButtonDown);
            this.polygon.MouseMove -= new MouseEventHandler(polygon_MouseMove);
            this.polygon.MouseLeftButtonUp -= new MouseButtonEventHandler(polygon_MouseLeftButtonUp);
        }

        /// <summary>
        /// GMapBuilding 객체의 데이터를 정보를 이용하여 Polygon 정보를 수정합니다.
        /// </summary>
        private void ResetBuildingMarker()
        {
            GMapBuilding_Polygon gmapBuildingPolygon = this.GMapObject as GMapBuilding_Polygon;
            if (gmapBuildingPolygon != null)
            { this.ResetBuildingMarker(gmapBuildingPolygon.PointLatLngList); }
        }

        /// <summary>
        /// GMapBuilding 객체의 데이터를 정보를 이용하여 Polygon 정보를 수정합니다.
        /// </summary>
        private void ResetBuildingMarker(List<PointLatLng> pointLatLngList)
        {
            // The model takes the passed list object itself, so later changes to that list also
            // change the model; the parameterless overload passes the model's own list.
            GMapBuilding_Polygon gmapBuildingPolygon = this.GMapObject as GMapBuilding_Polygon;
            if (gmapBuildingPolygon != null)
            {
                gmapBuildingPolygon.PointLatLngList = pointLatLngList;
            }

            // Projecting from latitude/longitude on every call keeps the drawn shape right after
            // zoom or pan.
            PointCollection rectPointCollection = new PointCollection();
            for (int i = 0; i < pointLatLngList.Count; i++)
            {
                Point rectPoint = this.gmapControl.FromLatLngToLocal(pointLatLngList[i]);
                rectPointCollection.Add(new Point(rectPoint.X, rectPoint.Y));
            }
            this.polygon.Points = rectPointCollection;
        }

        #region Polygon Event Handler
        private void polygon_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;

            // A second click within the double-click interval gives ClickCount 2, which selects
            // and notifies instead of dragging.
            if (e.ClickCount > 1)
            {
                this.Select();
                if (eBuildingControlDoubleClicked != null)
                { eBuildingControlDoubleClicked(this, e); }
                return;
            }

            // A locked building can still be selected but is never dragged from its body.
            if (this.IsLocked)
            { this.Select(); return; }
            this.StartMove(e, polygon);
        }

        private void polygon_MouseMove(object sender, MouseEventArgs e)
        {
            // When locked the event is not marked handled, so it stays free to reach other
            // handlers.
            if (this.IsLocked)
            { return; }
            e.Handled = true;
            this.Moving(e);
        }

        private void polygon_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            this.EndMove(e);
        }
        #endregion

        #region GMapObjectControl Event Handler
        /// <summary>
        /// Modifier keys are checked before any drag: Ctrl toggles selection, Shift adds to
        /// selection, and only a plain click may start a move.
        /// </summary>
        protected override void StartMove(MouseButtonEventArgs e, FrameworkElement mouseCaptureElement)
        {
            e.Handled = true;

            //Control key를 누르고 있는 경우
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                // Ctrl-click only flips selection and never starts a drag.
                if (this.IsSelected) { this.Unselect(); }
                else { this.Select(); }
                return;
            }

            // shift key가 눌려져 있으면 선택만 실행합니다.
            if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
            {
                this.Select();
                return;
            }
            // shift key가 눌려있지 않은 경우, 이전에 선택된 다른 마커 선택 해제 후 본 마커만 선택합니다.
            else if (this.IsSelected == false)
            { this.SelectOnlyMe(); }

            // With object moving turned off, only a Console application on an unlocked object goes
            // on to drag.
            if (GMapEnvironment.EnableGMapObjectMove == false)
            {
                if (GMapConstSet.GMapApplicationType != Common.GMapApplicationType.Console || this.IsLocked)
                { return; }
            }
            // In the configuration manager the object is always unlocked here, so Moving does not
            // stop at its lock check.
            if (GMapConstSet.GMapApplicationType == Common.GMapApplicationType.ConfigurationManager) //프로그램이 GMapConfigurationManager 인 경우
            { this.IsLocked = false; }

            this.isMouseDown = true;
            this.mouseDownPoint = e.GetPosition(gmapControl);
            // Every corner is snapshotted in list order, which Moving relies on to pair snapshot
            // entries with handles by index.
            this.mouseDownPointLatLngList.Clear();
            for (int i = 0; i < this.pointControlList.Count; i++)
            {
                this.mouseDownPointLatLngList.Add(new PointLatLng(this.pointControlList[i].CenterLatLng.Lat, this.pointControlList[i].CenterLatLng.Lng));
            }
            // Capturing the mouse keeps MouseMove and MouseLeftButtonUp on this element even when
            // the pointer leaves the polygon during a fast drag.
            Mouse.Capture(mouseCaptureElement);
        }

        protected override void Moving(MouseEventArgs e)
        {
            // Moves only after StartMove has set isMouseDown; stray moves without a press do
            // nothing.
            if (this.isMouseDown == false) { return; }
            if (this.IsLocked)
            { return; }

            // The offset is measured from the mouse-down point, not the previous move, so rounding
            // does not build up over many move events.
            Point curMouseDownPoint = e.GetPosition(this.gmapControl);
            double gapX = curMouseDownPoint.X - this.mouseDownPoint.X;
            double gapY = curMouseDownPoint.Y - this.mouseDownPoint.Y;

            List<PointLatLng> curMousePointLatLngList = new List<PointLatLng>();
            for (int i = 0; i < this.pointControlList.Count; i++)
            {
                // Keeps the index within the snapshot; handles past its end are neither moved nor
                // passed to the polygon.
                if(i < this.mouseDownPointLatLngList.Count)
                {
                    Point movingEllipseLeftTop = this.gmapControl.FromLatLngToLocal(this.mouseDownPointLatLngList[i]);
                    // The cast truncates toward zero, e.g. a gap of 12.7, -2.8 shifts the corner
                    // by 12, -2 pixels.
                    movingEllipseLeftTop.X += (long)gapX;
                    movingEllipseLeftTop.Y += (long)gapY;
                    this.pointControlList[i].CenterLatLng = this.gmapControl.FromLocalToLatLng((int)movingEllipseLeftTop.X, (int)movingEllipseLeftTop.Y);
                    // The bound is kept half an ellipse down and right of the new center, as in
                    // AddPointControl.
                    this.pointControlList[i].BoundLatLng = this.gmapControl.FromLocalToLatLng((int)(movingEllipseLeftTop.X + this.ellipseWidth / 2), (int)(movingEllipseLeftTop.Y + this.ellipseHeight / 2));
                    this.pointControlList[i].UpdateGMapObjectRect();
                    // The first corner doubles as this control's anchor position.
                    if (i == 0)
                    { this.CenterLatLng = this.pointControlList[i].CenterLatLng; }

                    curMousePointLatLngList.Add(this.pointControlList[i].CenterLatLng);
                }
            }

            // Writes the moved corners back to the model and redraws the polygon in the same step.
            this.ResetBuildingMarker(curMousePointLatLngList);
            e.Handled = true;
        }

        protected override void EndMove(MouseButtonEventArgs e)
        {
            e.Handled = true;
            base.EndMove(e);
            // The snapshot is cleared so a later move without a new mouse-down has no old
            // positions to work from.
            this.mouseDownPointLatLngList.Clear();
        }

        /// <summary>
        /// Clicks on the control's own area outside the polygon and handles select it; all three
        /// overrides mark the event handled so it does not bubble to the map below.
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

        /// <summary>
        /// Creates one corner handle from a local pixel point and registers it for dragging;
        /// callers must add corners in model order.
        /// </summary>
        private void AddPointControl(Point point)
        {
            // Integer casts snap the point to whole pixels before converting it to
            // latitude/longitude.
            PointLatLng pointLatLng = this.gmapControl.FromLocalToLatLng((int)point.X, (int)point.Y);
            PointLatLng bounderPointLatLng = this.gmapControl.FromLocalToLatLng((int)(point.X + ellipseWidth / 2), (int)(point.Y + ellipseHeight / 2));
            // Each handle gets a fresh Guid as its id, so handles never share an identity.
            GMapUIObject gmapUIObject = new GMapUIObject(Guid.NewGuid().ToString(), "Point", GMapObjectType.Point, "",
                null, true, false, true, DllGoogleMapViewerMan.Common.GMapConstSet.BuildingControlEllipseWidth,
                DllGoogleMapViewerMan.Common.GMapConstSet.BuildingControlEllipseHeight, 20, 30, 36, 36);
            GMapObjectControl pointControl = new PointControl(this.gmapControl, gmapUIObject as GMapObject);
            pointControl.CenterLatLng = pointLatLng;
            pointControl.BoundLatLng = bounderPointLatLng;
            (pointControl as PointControl).EllipseFill = Brushes.LightGreen;
            pointControl.UpdateGMapObjectRect();
            this.pointControlList.Add(pointControl as PointControl);
            // Only the first corner added sets CenterLatLng; later corners leave it unchanged.
            if (this.pointControlList.Count == 1)
            { this.CenterLatLng = pointLatLng; }

            // Added after the polygon, so the handle is on top and takes its own mouse events.
            this.xCanvasMain.Children.Add(pointControl);
            pointControl.MouseLeftButtonDown += new MouseButtonEventHandler(pointControl_MouseLeftButtonDown);
            pointControl.MouseMove += new MouseEventHandler(pointControl_MouseMove);
            pointControl.MouseLeftButtonUp += new MouseButtonEventHandler(pointControl_MouseLeftButtonUp);
        }

        #region Point Event Handler
        /// <summary>
        /// Applies the same Ctrl, Shift and move-permission rules as StartMove, but snapshots only
        /// the grabbed corner.
        /// </summary>
        private void pointControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;

            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                if (this.IsSelected) { this.Unselect(); }
                else { this.Select(); }
                return;
            }

            if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
            {
                this.Select();
                return;
            }
            else if (IsSelected == false)
            { this.SelectOnlyMe(); }

            if (GMapEnvironment.EnableGMapObjectMove == false)
            {
                if (GMapConstSet.GMapApplicationType != Common.GMapApplicationType.Console || this.IsLocked)
                { return; }
            }
            if (GMapConstSet.GMapApplicationType == Common.GMapApplicationType.ConfigurationManager) //프로그램이 GMapConfigurationManager 인 경우
            { this.IsLocked = false; }

            if (sender is PointControl)
            {
                PointControl pointControl = sender as PointControl;
                this.isMouseDown = true;
                this.mouseDownPoint = e.GetPosition(gmapControl);
                this.mouseDownPointLatLngList.Clear();
                // A single entry is stored, which pointControl_MouseMove reads as element 0
                // whatever the handle's position in the list.
                this.mouseDownPointLatLngList.Add(new PointLatLng(pointControl.CenterLatLng.Lat, pointControl.CenterLatLng.Lng));
                // The handle itself captures the mouse, so its events continue during the drag and
                // the polygon's drag handlers are not used.
                Mouse.Capture(pointControl);
            }
        }

        private void pointControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.isMouseDown == false) { return; }
            if (this.IsLocked)
            { return; }

            Point curMouseDownPoint = e.GetPosition(this.gmapControl);
            double gapX = curMouseDownPoint.X - this.mouseDownPoint.X;
            double gapY = curMouseDownPoint.Y - this.mouseDownPoint.Y;

            // The sender is located by reference; a handle not owned by this control is ignored.
            PointControl upPointControl = sender as PointControl;
            int index = -1;
            for (int i = 0; i < this.pointControlList.Count; i++)
            {
                if (upPointControl == this.pointControlList[i])
                {
                    index = i;
                    break;
                }
            }
            if (index < 0)
            { return; }

            // Starts from the grabbed corner's mouse-down position, so only that corner moves
            // while the others keep their current places.
            Point movingEllipseLeftTop = this.gmapControl.FromLatLngToLocal(this.mouseDownPointLatLngList[0]);
            movingEllipseLeftTop.X += (long)gapX;
            movingEllipseLeftTop.Y += (long)gapY;
            upPointControl.CenterLatLng = this.gmapControl.FromLocalToLatLng((int)movingEllipseLeftTop.X, (int)movingEllipseLeftTop.Y);
            upPointControl.BoundLatLng = this.gmapControl.FromLocalToLatLng((int)(movingEllipseLeftTop.X + this.ellipseWidth / 2), (int)(movingEllipseLeftTop.Y + this.ellipseHeight / 2));
            upPointControl.UpdateGMapObjectRect();
            if (index == 0)
            {
                this.CenterLatLng = upPointControl.CenterLatLng;
            }

            // All current handle centers are collected so the polygon redraws with the one corner
            // moved.
            List<PointLatLng> curCenterLatLngList = new List<PointLatLng>();
            for (int i = 0; i < pointControlList.Count; i++)
            {
                curCenterLatLngList.Add(pointControlList[i].CenterLatLng);
            }
            this.ResetBuildingMarker(curCenterLatLngList);
            e.Handled = true;
        }

        private void pointControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            // Calls the base EndMove directly; like EndMove, it then clears the snapshot.
            base.EndMove(e);
            this.mouseDownPointLatLngList.Clear();
        }
        #endregion

        /// <summary>
        /// trackerRect 안쪽에 객체의 rect가 있는 경우 객체 내부에 있는지 검사하고 존재하면 선택합니다.
        /// </summary>
        /// <param name="trackerRect"></param>
        public override void AutoSelect(Rect trackerRect)
        {
            // A control that is not visible keeps its current selection state during a rubber-band
            // selection.
            if (this.Visibility != System.Windows.Visibility.Visible)
            { return; }

            bool areIn = false;
            // Only handle rectangles are tested, so a tracker rectangle that covers part of the
            // polygon but no corner unselects it.
            for (int i = 0; i < this.pointControlList.Count; i++)
            {
                Rect pointControlLocalRect = this.pointControlList[i].GetLocalRect();
                if (trackerRect.IntersectsWith(pointControlLocalRect))
                {
                    areIn = true;
                    break;
                }
            }
            // Selection follows the tracker exactly: a miss also unselects a building that was
            // selected before.
            if (areIn)
            { this.Select(); }
            else
            { this.Unselect(); }
        }

        /// <summary>
        /// GMapEditMode.EditBuilding 모드인 경우 모든 객체는 선택할 수 없습니다.
        /// 단, 본 객체의 부모 객체까지 검사해 어떤 객체도 건물 바닥에 속하지 않다면 선택할 수 없습니다.
        /// </summary>
        public override void Select()
        {
            // When building selection is turned off, nothing changes, including the visibility of
            // the handles.
            if (GMapEnvironment.EnableSelectBuilding == false)
            { return; }
            // In EditBuilding mode only buildings whose parent chain reaches a floor layer can be
            // selected.
            if (GMapConstSet.GMapEditMode == GMapEditMode.EditBuilding && GMapLayerUtil.ParentIsFloorLayerControl(this) == false)
            { return; }

            base.Select();
            // Handles are shown only when selected, which is how a user reaches corner dragging.
            this.IsSelected = true;
            for (int i = 0; i < this.pointControlList.Count; i++)
            { this.pointControlList[i].Visibility = System.Windows.Visibility.Visible; }
        }

        /// <summary>
        /// Hidden rather than Collapsed keeps the handles' layout space while they are invisible.
        /// </summary>
        public override void Unselect()
        {
            base.Unselect();
            this.IsSelected = false;
            for (int i = 0; i < this.pointControlList.Count; i++)
            { this.pointControlList[i].Visibility = System.Windows.Visibility.Hidden; }
        }

        /// <summary>
        /// These overrides are empty, so external move, resize and modify requests leave the
        /// polygon and its handles unchanged.
        /// </summary>
        public override void ForceMove(Point newLeftTopPoint)
        {
        }

        public override void ForceMove(Rect mouseDownRect, double gapX, double gapY)
        {
        }

        public override void ForceResize(Rect originRect, double gapX, double gapY, GMapResizeType resizeType)
        {
        }

        public override void ForceResize(Rect newRect)
        {
        }

        public override void Modify(GMapObject gmapObject)
        {
        }

        /// <summary>
        /// Shows the polygon but restores the handles only if the control is selected, matching the
        /// Select and Unselect rule.
        /// </summary>
        public override void Show()
        {
            this.Visibility = System.Windows.Visibility.Visible;
            for (int i = 0; i < this.pointControlList.Count; i++)
            {
                if (this.IsSelected)
                { this.pointControlList[i].Visibility = System.Windows.Visibility.Visible; }
                else
                { this.pointControlList[i].Visibility = System.Windows.Visibility.Hidden; }
            }
        }

        /// <summary>
        /// Hides the handles along with the polygon, whatever the selection state.
        /// </summary>
        public override void Hide()
        {
            this.Visibility = System.Windows.Visibility.Hidden;
            for (int i = 0; i < pointControlList.Count; i++)
            { this.pointControlList[i].Visibility = System.Windows.Visibility.Hidden; }
        }

        /// <summary>
        /// Reprojects the polygon from the model and refreshes each handle, e.g. after the map view
        /// changes.
        /// </summary>
        public override void UpdateGMapObjectRect()
        {
            this.ResetBuildingMarker();
            for (int i = 0; i < this.pointControlList.Count; i++)
            {
                this.pointControlList[i].UpdateGMapObjectRect();
            }
        }
    }
}
