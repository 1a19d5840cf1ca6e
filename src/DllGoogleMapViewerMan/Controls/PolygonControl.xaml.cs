/*
 * Shows an editable polygon on the map: a WPF Polyline draws the outline, and each vertex is a
 * draggable PointControl handle kept in m_lstpointControl. The GMapPolygon model's PointLatLngList
 * is rebuilt from the handles' CenterLatLng whenever points are added, dragged or removed, and the
 * polyline is then redrawn in local pixels. Line colour and thickness live on the model, and the
 * thickness in metres is turned into pixels for the current map scale on every redraw. Handle
 * drags reach this control through handlers wired in AddPointControl, and only when the control is
 * unlocked and the application is the ConfigurationManager. Hide stores the handle positions and
 * Show redraws from them.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.EventArguments;
using DllGoogleMapViewerMan.Model;
using DllGoogleMapViewerMan.Util;
using Point = System.Windows.Point;
using CommonLib;
using System.Windows.Shapes;

namespace DllGoogleMapViewerMan.Controls
{
    public partial class PolygonControl : GMapObjectControl
    {
        /// <summary>
        /// The single outline shape on xCanvasMain; its Points are replaced wholesale on each
        /// redraw, and since a Polyline does not join its last point to its first, only the listed
        /// points are connected.
        /// </summary>
        private Polyline polyline;

        public bool m_bSaved;

        private bool bModify = false;
        public bool m_bModifyChanged = false;

        /// <summary>
        /// Toggling edit mode locks the vertex handles when false and unlocks them when true; every
        /// handle is unselected either way.
        /// </summary>
        public bool m_bModify
        {
            get { return bModify; }
            set
            {
                bModify = value;
                for (int i = 0; i < m_lstpointControl.Count; i++)
                {
                    m_lstpointControl[i].IsLocked = !bModify;
                    m_lstpointControl[i].Unselect();

                }
            }
        }

        

        /// <summary>
        /// Thickness in metres, stored on the GMapPolygon model; reads give 0 and writes are
        /// ignored when the model is not a polygon.
        /// </summary>
        public double LineThicknessMiter
        {
            get
            {
                GMapPolygon poly = GMapObject as GMapPolygon;
                if (poly != null)
                {
                    return poly.LineThicknessMiter;
                }
                return 0;
            }
            private set
            {
                GMapPolygon poly = GMapObject as GMapPolygon;
                if (poly != null)
                {
                    double targetValue = value;
                    // Values below 1 are clamped, so setting 0.3 stores 1.
                    if (value < 1)
                    {
                        targetValue = 1;
                    }
                    poly.LineThicknessMiter = targetValue;
                }
            }
        }

        /// <summary>
        /// The colour is kept on the model as the brush's string form and turned back into a brush
        /// on every read, so each get returns a new brush; an empty brush is returned when the
        /// model is not a polygon.
        /// </summary>
        public SolidColorBrush LineColor
        {
            get
            {
                GMapPolygon poly = GMapObject as GMapPolygon;
                if (poly != null)
                {
                    return GMapColorUtil.ConvertFromString(poly.LineColor);
                }
                return new SolidColorBrush();
            }
            private set
            {
                GMapPolygon poly = GMapObject as GMapPolygon;
                if (poly != null)
                {
                    poly.LineColor = value.ToString();
                }
            }
        }

        /// <summary>
        /// Vertex handles in polygon order; index 0 also sets this control's CenterLatLng.
        /// </summary>
        public List<PointControl> m_lstpointControl = new List<PointControl>();
        private double ellipseWidth = GMapConstSet.PolygonControlEllipseWidth;
        private double ellipseHeight = GMapConstSet.PolygonControlEllipseHeight;
        /// <summary>
        /// Copy of the vertex positions taken by Hide and drawn again by Show.
        /// </summary>
        private List<DllGoogleMapViewerMan.Common.PointLatLng> savedPointLatLngList = new List<DllGoogleMapViewerMan.Common.PointLatLng>();
        
        public PolygonControl(GoogleMapControl gmapControl, GMapObject gmapObject)
            : base(gmapControl, gmapObject)
        {
            this.InitializeComponent();

            GMapObjectType = GMapObjectType.Polygon;

            polyline = new Polyline();
            polyline.Points = new PointCollection();
            polyline.StrokeLineJoin = PenLineJoin.Round;
            polyline.StrokeStartLineCap = PenLineCap.Square;
            polyline.StrokeEndLineCap = PenLineCap.Square;
            xCanvasMain.Children.Add(polyline);

            // The model's points are copied and the model list is cleared, because AddPoint adds
            // each point back; each point goes through local pixels and is cut to whole pixels on
            // the way.
            GMapPolygon gmapPolygon = gmapObject as GMapPolygon;
            if (gmapPolygon != null && gmapPolygon.PointLatLngList != null)
            {
                List<PointLatLng> pointLatLngList = new List<PointLatLng>();
                pointLatLngList.AddRange(gmapPolygon.PointLatLngList);

                gmapPolygon.PointLatLngList.Clear();

                // Each vertex gets a handle through AddPoint, so the 20-point limit and its
                // message box also apply to loaded polygons.
                for (int i = 0; i < pointLatLngList.Count; i++)
                {
                    Point localPoint = gmapControl.FromLatLngToLocal(pointLatLngList[i]);
                    AddPoint(localPoint);
                }
            }
        }

        /// <summary>
        /// Changes only the colour and keeps the current thickness.
        /// </summary>
        public void SetPolygonProperties(SolidColorBrush lineColor)
        {
            SetPolygonProperties(lineColor, LineThicknessMiter);
        }

        /// <summary>
        /// Changes only the thickness and keeps the current colour.
        /// </summary>
        public void SetPolygonProperties(double lineThicknessMiter)
        {
            SetPolygonProperties(LineColor, lineThicknessMiter);
        }

        public void SetPolygonProperties(SolidColorBrush lineColor, double lineThicknessMiter)
        {
            GMapPolygon gmapPolygon = GMapObject as GMapPolygon;
            if (gmapPolygon == null)
            {
                return;
            }

            // Snapshot of the model's points so the outline is redrawn at the same positions with
            // the new style.
            List<PointLatLng> pointLatLngList = new List<PointLatLng>();
            pointLatLngList.AddRange(gmapPolygon.PointLatLngList);

            LineColor = lineColor;
            // Set before the redraw because CalcLineThicknessPixel reads this property.
            LineThicknessMiter = lineThicknessMiter;

            ResetPolygonMarker(pointLatLngList, lineColor, lineThicknessMiter);
        }

        /// <summary>
        /// Rebuilds the model's point list from the handles' current positions, so the handles are
        /// the source of truth, and redraws the outline.
        /// </summary>
        public void ResetPolygonMarker()
        {
            GMapPolygon gmapPolygon = GMapObject as GMapPolygon;
            if (gmapPolygon == null)
            {
                return;
            }

            gmapPolygon.PointLatLngList.Clear();
            List<PointLatLng> pointLatLngList = new List<PointLatLng>();

            for (int i = 0; i < m_lstpointControl.Count; i++)
            {
                pointLatLngList.Add(m_lstpointControl[i].CenterLatLng);
                gmapPolygon.PointLatLngList.Add(m_lstpointControl[i].CenterLatLng);
            }

            ResetPolygonMarker(pointLatLngList, LineColor, LineThicknessMiter);
        }

        /// <summary>
        /// Projects each lat/lng to local pixels at the current map view and replaces the outline's
        /// points, stroke brush and thickness; an empty list clears the outline.
        /// </summary>
        private void ResetPolygonMarker(List<PointLatLng> pointLatLngList, SolidColorBrush lineColor, double lineThicknessMiter)
        {
            double linethickness = CalcLineThicknessPixel(lineThicknessMiter);
            PointCollection pointCollection = new PointCollection();

            for (int i = 0; i < pointLatLngList.Count; i++)
            {
                PointLatLng targetPointLatLng = pointLatLngList[i];
                Point localPoint = gmapControl.FromLatLngToLocal(targetPointLatLng);
                pointCollection.Add(localPoint);
            }

            polyline.Points = pointCollection;
            polyline.Stroke = lineColor;
            polyline.StrokeThickness = linethickness;
        }

        /// <summary>
        /// Finds how many screen pixels, counted east from the local point of lat/lng (0,0), cover
        /// more ground distance than the stored thickness in metres. For example, with 5 m and
        /// about 2.4 m per pixel, i=2 gives about 4.8 m and i=3 about 7.2 m, so the result is 3.
        /// The result is 1 if the limit is never passed within 99,999 pixels.
        /// </summary>
        private double CalcLineThicknessPixel(double lineThicknessMiter)
        {
            PointLatLng startPoint = new PointLatLng(0, 0);
            Point localStartPoint = gmapControl.FromLatLngToLocal(startPoint);

            double pixcelUnitThickness = 1;

            for (int i = 1; i < 100000; i++)
            {
                PointLatLng nextPoint = gmapControl.FromLocalToLatLng((int)(localStartPoint.X + i), (int)localStartPoint.Y);
                double distanceKilometer = GMapMath.GetDistance(startPoint.Lat, startPoint.Lng, nextPoint.Lat, nextPoint.Lng, GMapMath.MeasureUnits.Kilometers);
                // Compares against the LineThicknessMiter property and converts the kilometre
                // distance to metres.
                if (LineThicknessMiter < distanceKilometer * 1000)
                {
                    pixcelUnitThickness = i;
                    break;
                }
            }

            return pixcelUnitThickness;
        }

        #region Mouse event

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Marked handled so the map beneath does not also act on the click; only this polygon
            // is then selected.
            e.Handled = true;
            SelectOnlyMe();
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
        /// Creates a vertex handle at a local pixel, gives it a bound point half an ellipse to the
        /// lower right, and adds it to the list and to the canvas.
        /// </summary>
        private void AddPointControl(Point point)
        {
            PointLatLng pointLatLng = this.gmapControl.FromLocalToLatLng((int)point.X, (int)point.Y);
            PointLatLng boundLatLng = this.gmapControl.FromLocalToLatLng(
                (int)(point.X + ellipseWidth / 2),
                (int)(point.Y + ellipseHeight / 2));

            // Each handle gets its own model object with a fresh GUID, which
            // control_MouseLeftButtonUp uses to find the handle in the list.
            GMapUIObject control = new GMapUIObject(Guid.NewGuid().ToString(), "Point", GMapObjectType.Point, "", null, true, false, true,
                GMapConstSet.PolygonControlEllipseWidth, GMapConstSet.PolygonControlEllipseHeight, 20, 30, 36, 36);
            GMapObjectControl gmapUIControl = new PointControl(gmapControl, control);
            gmapUIControl.CenterLatLng = pointLatLng;
            gmapUIControl.BoundLatLng = boundLatLng;

            (gmapUIControl as PointControl).EllipseFill = Brushes.LightGreen;
            gmapUIControl.UpdateGMapObjectRect();

            // The handle's mouse events are routed to this polygon so that dragging a handle moves
            // that vertex and redraws the outline.
            gmapUIControl.MouseLeftButtonDown += control_MouseLeftButtonDown;
            gmapUIControl.MouseMove += control_MouseMove;
            gmapUIControl.MouseLeftButtonUp += control_MouseLeftButtonUp;
            m_lstpointControl.Add(gmapUIControl as PointControl);

            // The first vertex sets the polygon control's own position.
            if (m_lstpointControl.Count == 1)
            {
                this.CenterLatLng = pointLatLng;
            }

            xCanvasMain.Children.Add(gmapUIControl);
        }

        /// <summary>
        /// Ends the drag and toggles the released handle between selected and unselected;
        /// RemoveSelectedPoints acts on the handles selected this way.
        /// </summary>
        void control_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;

            EndMove(e);

            Console.WriteLine("control_MouseLeftButtonUp");

            PointControl control = sender as PointControl;
            
            // 원본 찾아서 복사
            for (int i = 0; i < m_lstpointControl.Count; i++)
            {
                if (m_lstpointControl[i].ID == control.ID)
                {
                    // Puts the sender into the matching slot before its selection state is
                    // toggled.
                    m_lstpointControl[i] = control;

                    Console.WriteLine("이전 m_lstpointControl[i].IsSelected " + m_lstpointControl[i].IsSelected);
                    m_lstpointControl[i].IsSelected = !m_lstpointControl[i].IsSelected;
                    Console.WriteLine("이후 m_lstpointControl[i].IsSelected " + m_lstpointControl[i].IsSelected);

                    if (m_lstpointControl[i].IsSelected)
                    {
                        m_lstpointControl[i].Select();
                    }
                    else
                    {
                        m_lstpointControl[i].Unselect();
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Drags a vertex: only after a handle press started here, while unlocked, and in the
        /// ConfigurationManager application.
        /// </summary>
        void control_MouseMove(object sender, MouseEventArgs e)
        {
            if (isMouseDown == false)
            {
                Console.WriteLine("[devTrace01] GMapObjectControl.Moving() --> IsMouseDown == false");
                return;
            }

            if (IsLocked)
            {
                return;
            }

            if (GMapConstSet.GMapApplicationType != GMapApplicationType.ConfigurationManager)
            {
                return;
            }

            // The movement is taken relative to the map control, the same frame as mouseDownPoint
            // set on button down.
            Point targetPoint = e.GetPosition(this.gmapControl);
            double dx = targetPoint.X - mouseDownPoint.X;
            double dy = targetPoint.Y - mouseDownPoint.Y;

            PointControl uiControl = sender as PointControl;

            int targetIndex = -1;
            int i;
            // Finds the dragged handle's index; handles not in the list are ignored.
            for (i = 0; i < m_lstpointControl.Count; i++)
            {
                if (uiControl == m_lstpointControl[i])
                {
                    targetIndex = i;
                    break;
                }
            }
            if (targetIndex < 0)
            {
                return;
            }

            // The stored press point moves by the whole-pixel part of the delta and so follows the
            // cursor. For example, from 100 a move to 103.6 gives dx 3.6 and X becomes 103; a move
            // to 104.2 then gives dx 1.2 and X becomes 104.
            mouseDownPoint.X += (long)dx;
            mouseDownPoint.Y += (long)dy;

            // 포인트 변경
            uiControl.CenterLatLng = this.gmapControl.FromLocalToLatLng((int)mouseDownPoint.X, (int)mouseDownPoint.Y);
            uiControl.BoundLatLng = this.gmapControl.FromLocalToLatLng(
                (int)(mouseDownPoint.X + ellipseWidth / 2),
                (int)(mouseDownPoint.Y + ellipseHeight / 2));

            uiControl.UpdateGMapObjectRect();

            // Moving the first vertex also moves the polygon control's own position.
            if (targetIndex == 0)
            {
                this.CenterLatLng = uiControl.CenterLatLng;
            }

            // 폴리곤 객체의 포인트 정보 변경
            List<PointLatLng> pointLatLngList = new List<PointLatLng>();
            for (i = 0; i < m_lstpointControl.Count; i++)
            {
                pointLatLngList.Add(m_lstpointControl[i].CenterLatLng);
            }
            GMapPolygon gmapPolygon = GMapObject as GMapPolygon;
            if (gmapPolygon != null)
            {
                gmapPolygon.PointLatLngList = pointLatLngList;
            }
            ResetPolygonMarker(pointLatLngList, LineColor, LineThicknessMiter);

            e.Handled = true;
        }

        /// <summary>
        /// Starts a vertex drag under the same lock and application checks as control_MouseMove.
        /// </summary>
        void control_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;

            if (IsLocked)
            {
                return;
            }

            if (GMapConstSet.GMapApplicationType != GMapApplicationType.ConfigurationManager)
            {
                return;
            }

            PointControl control = sender as PointControl;

            this.isMouseDown = true;
            mouseDownPoint = e.GetPosition(this.gmapControl);
            // Capturing the mouse on the handle keeps move and up events arriving while the cursor
            // leaves the small ellipse.
            Mouse.Capture(control);

            Console.WriteLine("control_MouseLeftButtonDown");
            Select();
        }

        #endregion

        #region Add And Modify Points

        /// <summary>
        /// Adds a vertex at a local pixel and returns false when the limit is reached or the model
        /// is not a polygon.
        /// </summary>
        public bool AddPoint(Point point)
        {
            // Stops at 20 vertices; the 21st is refused with a localized message.
            if (m_lstpointControl.Count > 19)
            {
                System.Windows.MessageBox.Show(CommonLib.Language.GetInstance().GetText("IDS_CMS_CANNOT_ADD_LINE"));
                return false;
            }

            // In edit mode the change is recorded in m_bModifyChanged.
            if (m_bModify)
            {
                m_bModifyChanged = true;
            }
           


            PointLatLng pointLatLng = gmapControl.FromLocalToLatLng((int)point.X, (int)point.Y);

            GMapPolygon gmapPolygon = GMapObject as GMapPolygon;
            if (gmapPolygon == null)
            {
                return false;
            }
            // ResetPolygonMarker() rebuilds the model list from the handles right after this, so
            // the added handle's position is what is finally kept.
            gmapPolygon.PointLatLngList.Add(pointLatLng);

            // Cut to whole pixels so the handle and the lat/lng stored in it come from the same
            // integer pixel.
            point.X = (int)point.X;
            point.Y = (int)point.Y;
            AddPointControl(point);
            ResetPolygonMarker();

            return true;
        }

        /// <summary>
        /// Removes every selected handle, but only when at least two handles would remain.
        /// </summary>
        public void RemoveSelectedPoints()
        {
            int selectedCount = 0;
            int i;
            // Counts the unselected handles, which are the ones that would remain; with 5 handles
            // and 4 selected the count is 1 and nothing is removed.
            for (i = 0; i < m_lstpointControl.Count; i++)
            {
                if (m_lstpointControl[i].IsSelected == false)
                {
                    selectedCount++;
                }
            }

            if (selectedCount < 2)
            {
                System.Windows.MessageBox.Show(CommonLib.Language.GetInstance().GetText("IDS_CMS_LINE_POINT_MINIMUM"));
                  
                return;
            }

            // Runs backwards so RemoveAt does not shift the handles still to be checked.
            for (i = (m_lstpointControl.Count - 1); i >= 0; i--)
            {
                if (m_lstpointControl[i].IsSelected)
                {
                    if (xCanvasMain.Children.Contains(m_lstpointControl[i]))
                    {
                        xCanvasMain.Children.Remove(m_lstpointControl[i]);
                    }
                    m_lstpointControl[i].Release();
                    m_lstpointControl.RemoveAt(i);
                }
            }

            // The first remaining handle becomes the control's position; an empty list leaves it
            // unchanged.
            if (m_lstpointControl.Count > 0)
            {
                this.CenterLatLng = m_lstpointControl[0].CenterLatLng;
            }

            List<PointLatLng> pointLatLngList = new List<PointLatLng>();
            // The model gets new PointLatLng copies taken from the remaining handles.
            for (i = 0; i < m_lstpointControl.Count; i++)
            {
                PointControl pointControl = m_lstpointControl[i];
                PointLatLng pointLatLng = pointControl.CenterLatLng;
                PointLatLng newPointLatLng = new PointLatLng(pointLatLng.Lat, pointControl.CenterLatLng.Lng);
                pointLatLngList.Add(newPointLatLng);
            }

            GMapPolygon gmapPolygon = GMapObject as GMapPolygon;
            if (gmapPolygon == null)
            {
                return;
            }
            gmapPolygon.PointLatLngList = pointLatLngList;

            ResetPolygonMarker(pointLatLngList, LineColor, LineThicknessMiter);

            if (m_bModify)
            {
                m_bModifyChanged = true;
            }


        }

        /// <summary>
        /// Converts the lat/lng to a local pixel and uses the pixel overload, so the same limit and
        /// truncation apply; its true/false result is dropped.
        /// </summary>
        public void AddPoint(PointLatLng pointLatLng)
        {
            Point point = this.gmapControl.FromLatLngToLocal(pointLatLng);
            AddPoint(point);
        }

        #endregion

        #region Override

        /// <summary>
        /// Rubber-band selection: the polygon is selected if the tracker rectangle touches any
        /// vertex handle's rectangle; the outline itself is not tested. Hidden controls are
        /// skipped.
        /// </summary>
        public override void AutoSelect(Rect trackerRect)
        {
            if (Visibility != Visibility.Visible)
            {
                return;
            }

            bool isOverTracker = false;
            for (int i = 0; i < m_lstpointControl.Count; i++)
            {
                Rect objectRect = m_lstpointControl[i].GetLocalRect();

                if (trackerRect.IntersectsWith(objectRect))
                {
                    isOverTracker = true;
                    break;
                }
            }

            if (isOverTracker)
            {
                Select();
            }
            else
            {
                Unselect();
            }
        }

        /// <summary>
        /// Does nothing when polygon selection is turned off, or when editing a building and this
        /// control is not under a floor layer; otherwise it selects and shows all handles.
        /// </summary>
        public override void Select()
        {
            if (GMapEnvironment.EnableSelectPolygon == false)
            {
                return;
            }

            if (GMapConstSet.GMapEditMode == GMapEditMode.EditBuilding)
            {
                if (GMapLayerUtil.ParentIsFloorLayerControl(this) == false)
                {
                    return;
                }
            }

            base.Select();
            IsSelected = true;
          
            for (int i = 0; i < m_lstpointControl.Count; i++)
            {
                m_lstpointControl[i].Visibility = Visibility.Visible;
            }
            
        }

        /// <summary>
        /// Hidden rather than Collapsed, so the handles keep their place in the canvas layout.
        /// </summary>
        public override void Unselect()
        {
            base.Unselect();
            IsSelected = false;

            for (int i = 0; i < m_lstpointControl.Count; i++)
            {
                m_lstpointControl[i].Visibility = Visibility.Hidden;
            }
        }

        public override void ForceMove(Point newLeftTopPoint)
        {

        }

        public override void ForceResize(System.Windows.Rect originRect, double gapX, double gapY, GMapResizeType resizeType)
        {

        }

        public override void ForceResize(System.Windows.Rect newRect)
        {

        }

        public override void Modify(DllGoogleMapViewerMan.Model.GMapObject gmapObject)
        {

        }

        /// <summary>
        /// Handles become visible only if the polygon is selected; the outline is drawn from the
        /// positions Hide saved.
        /// </summary>
        public override void Show()
        {
            this.Visibility = Visibility.Visible;

            for (int i = 0; i < m_lstpointControl.Count; i++)
            {
                if (IsSelected)
                {
                    m_lstpointControl[i].Visibility = Visibility.Visible;
                }
                else
                {
                    m_lstpointControl[i].Visibility = Visibility.Hidden;
                }
            }

            List<PointLatLng> pointLatLngList = new List<PointLatLng>();
            for (int i = 0; i < savedPointLatLngList.Count; i++)
            {
                pointLatLngList.Add(new PointLatLng(savedPointLatLngList[i].Lat, savedPointLatLngList[i].Lng));
            }
            ResetPolygonMarker(pointLatLngList, LineColor, LineThicknessMiter);
        }

        /// <summary>
        /// Saves copies of the handle positions before the outline is cleared with an empty list,
        /// so Show can draw it again.
        /// </summary>
        public override void Hide()
        {
            this.Visibility = Visibility.Hidden;

            for (int i = 0; i < m_lstpointControl.Count; i++)
            {
                m_lstpointControl[i].Visibility = Visibility.Hidden;
            }

            savedPointLatLngList.Clear();
            for (int i = 0; i < m_lstpointControl.Count; i++)
            {
                savedPointLatLngList.Add(new PointLatLng(
                    m_lstpointControl[i].CenterLatLng.Lat,
                    m_lstpointControl[i].CenterLatLng.Lng));
            }

            List<PointLatLng> pointLatLngList = new List<PointLatLng>();

            ResetPolygonMarker(pointLatLngList, LineColor, LineThicknessMiter);
        }

        /// <summary>
        /// Takes every handle off the canvas and releases it; the list is cleared afterwards
        /// because the loop reads it by index.
        /// </summary>
        public override void Release()
        {
            for (int i = 0; i < m_lstpointControl.Count; i++)
            {
                if (xCanvasMain.Children.Contains(m_lstpointControl[i]))
                {
                    xCanvasMain.Children.Remove(m_lstpointControl[i]);
                }

                m_lstpointControl[i].Release();
            }

            m_lstpointControl.Clear();
        }

        /// <summary>
        /// After the map view changes, each handle repositions itself first, then the model and
        /// outline are rebuilt from the new handle positions, which also recomputes the pixel
        /// thickness for the new scale.
        /// </summary>
        public override void UpdateGMapObjectRect()
        {
            for (int i = 0; i < m_lstpointControl.Count; i++)
            {
                m_lstpointControl[i].UpdateGMapObjectRect();
            }
            
            ResetPolygonMarker();
        }

        #endregion
    }
}
