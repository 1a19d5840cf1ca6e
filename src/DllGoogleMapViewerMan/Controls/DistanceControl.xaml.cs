/*
 * Draws a measured path on the map. Each added point is stored as a latitude/longitude in the
 * GMapDistance model and mirrored by a hidden PointControl, and a polyline drawn in local pixel
 * coordinates joins the points. AddPoint is the single way new points come in: it appends to the
 * model, creates the point control (which refreshes the red distance label) and then rebuilds the
 * polyline. The label adds up the kilometre distance between each pair of consecutive points, so
 * it shows the path length rather than a straight-line span. The polyline and label hold screen
 * positions, so UpdateGMapObjectRect has to run after the map view changes to reproject them.
 */
using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.EventArguments;
using DllGoogleMapViewerMan.Util;
using DllGoogleMapViewerMan.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Resources;
using System.Windows.Documents;
using System.Collections.Generic;
using System.Windows.Controls.Primitives;
using CommonLib;
using CommonMessageForms;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace DllGoogleMapViewerMan.Controls
{
    /// <summary>
    /// DistanceControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class DistanceControl : GMapObjectControl
    {
        /// <summary>
        /// Its Points are screen pixels for the current map view, and ResetDistanceMarker replaces
        /// the whole collection each time.
        /// </summary>
        private Polyline polyline = null;
        /// <summary>
        /// Distance label, created lazily by RefreshTextBlockDistance when the first point arrives;
        /// it stays null until then.
        /// </summary>
        private TextControl textControl = null;
        /// <summary>
        /// Holds one entry per model point, in the same order; the distance total is computed from
        /// their CenterLatLng values.
        /// </summary>
        private List<PointControl> pointControlList = new List<PointControl>();
        /// <summary>
        /// Half of each value is used as the pixel offset for a point control's BoundLatLng.
        /// </summary>
        private double ellipseWidth = GMapConstSet.PolygonControlEllipseWidth;
        private double ellipseHeight = GMapConstSet.PolygonControlEllipseHeight;

        #region Distance Marker User Control Properties
        public double LineThickness
        {
            get
            {
                GMapDistance gmapDistance = this.GMapObject as GMapDistance;
                if (gmapDistance != null)
                    return gmapDistance.LineThickness;
                else
                    return 0;
            }
            set
            {
                GMapDistance gmapDistance = this.GMapObject as GMapDistance;
                if (gmapDistance != null)
                {
                    double lineThickness = value;

                    // Thickness below 1 is raised to 1, so 0 or a negative value gives a 1-pixel
                    // line.
                    if (value < 1)
                        lineThickness = 1;

                    gmapDistance.LineThickness = lineThickness;
                }
            }
        }
        /// <summary>
        /// The model keeps the colour as text. Each read parses it into a new brush, and the setter
        /// stores the brush's ToString form (for example #FFFF0000), so the two round-trip.
        /// </summary>
        public SolidColorBrush LineColor
        {
            get
            {
                GMapDistance gmapDistance = this.GMapObject as GMapDistance;
                if (gmapDistance != null)
                    return new BrushConverter().ConvertFromString(gmapDistance.LineColor) as SolidColorBrush;
                else
                    return new SolidColorBrush();
            }
            set
            {
                GMapDistance gmapDistance = this.GMapObject as GMapDistance;
                if (gmapDistance != null)
                    gmapDistance.LineColor = value.ToString();
            }
        }
        public double LineOpacity
        {
            get
            {
                GMapDistance gmapDistance = this.GMapObject as GMapDistance;
                if (gmapDistance != null)
                    return gmapDistance.LineOpacity;
                else
                    return 0;
            }
            set
            {
                GMapDistance gmapDistance = this.GMapObject as GMapDistance;
                if (gmapDistance != null)
                {
                    double lineOpacity = value;
                    // Clamped to the 0 to 1 opacity range: -0.5 becomes 0 and 1.5 becomes 1.
                    if (value < 0)
                        lineOpacity = 0;
                    if (value > 1)
                        lineOpacity = 1;

                    gmapDistance.LineOpacity = lineOpacity;
                }
            }
        }
        #endregion

        #region Constructor
        public DistanceControl(GoogleMapControl gmapControl, GMapObject gmapObject)
            : base(gmapControl, gmapObject)
        {
            this.InitializeComponent();
            this.GMapObjectType = GMapObjectType.Polygon;

            // The polyline is created empty and added to the canvas before any point is added,
            // because AddPoint redraws it through ResetDistanceMarker.
            this.polyline = new Polyline();
            this.polyline.Points = new PointCollection();
            this.polyline.StrokeLineJoin = PenLineJoin.Round;
            this.polyline.StrokeStartLineCap = PenLineCap.Square;
            this.polyline.StrokeEndLineCap = PenLineCap.Square;
            this.xCanvasMain.Children.Add(this.polyline);

            GMapDistance gmapDistance = gmapObject as GMapDistance;
            if (gmapDistance != null)
            {
                if (gmapDistance.PointLatLngList != null)
                {
                    // The stored coordinates are copied out and the model list cleared, because
                    // AddPoint appends to that same list and enforces the 20-point limit; without
                    // the clear, every coordinate would be duplicated. Each point goes through a
                    // pixel conversion with integer truncation, so stored coordinates snap to
                    // whole pixels of the current view, and any entries after the twentieth are
                    // rejected with one message each.
                    List<PointLatLng> tempPointLatLngList = new List<PointLatLng>();
                    tempPointLatLngList.AddRange(gmapDistance.PointLatLngList);
                    gmapDistance.PointLatLngList.Clear();

                    for (int i = 0; i < tempPointLatLngList.Count; i++)
                    {
                        Point point = gmapControl.FromLatLngToLocal(tempPointLatLngList[i]);
                        AddPoint(point);
                    }
                }
            }
        }
        #endregion

        #region Mouse Event
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Marking the event handled stops the routed event here, so handlers further up the
            // element tree do not also react to clicks on the path.
            e.Handled = true;
            this.Select();
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Move and button-up events are swallowed the same way, and this control does nothing
            // else with them.
            e.Handled = true;
        }
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
        #endregion

        #region Common Function
        private void AddPointControl(Point point)
        {
            // The point's pixel becomes the point control's CenterLatLng, and the pixel shifted by
            // half the ellipse size becomes its BoundLatLng. For example, with a 10 by 10 ellipse
            // at (100, 50), the bound is taken at (105, 55).
            PointLatLng pointLatLngLeftTop = this.gmapControl.FromLocalToLatLng((int)point.X, (int)point.Y);
            PointLatLng pointLatLngRightBottom = this.gmapControl.FromLocalToLatLng((int)(point.X + this.ellipseWidth / 2), (int)(point.Y + this.ellipseHeight / 2));

            // Each point control gets a new GUID as its identifier.
            GMapUIObject gmapUIObject = new GMapUIObject(System.Guid.NewGuid().ToString(), "Point", GMapObjectType.Point, "", null, true, false, true,
                GMapConstSet.PolygonControlEllipseWidth, GMapConstSet.PolygonControlEllipseHeight, 20, 30, 36, 36);
            GMapObjectControl gmapObjectControl = new PointControl(this.gmapControl, gmapUIObject);
            gmapObjectControl.CenterLatLng = pointLatLngLeftTop;
            gmapObjectControl.BoundLatLng = pointLatLngRightBottom;
            (gmapObjectControl as PointControl).EllipseFill = System.Windows.Media.Brushes.LightGreen;
            gmapObjectControl.UpdateGMapObjectRect();
            // The control is kept hidden; here it holds the point's coordinate for the distance
            // total and for MoveFirstPoint.
            gmapObjectControl.Visibility = Visibility.Hidden;

            this.pointControlList.Add(gmapObjectControl as PointControl);
            this.RefreshTextBlockDistance();
        }

        private void RefreshTextBlockDistance()
        {
            // Nothing is shown until there is at least one point.
            if (this.pointControlList.Count <= 0)
                return;

            // The label is placed only once, 10 pixels right of the first point in the view
            // current at creation; later calls change only its text.
            if (this.textControl == null)
            {
                Point point = this.gmapControl.FromLatLngToLocal(this.pointControlList[0].CenterLatLng);
                PointLatLng pointLatLng = this.gmapControl.FromLocalToLatLng((int)point.X + 10, (int)point.Y);
                GMapText gmapText = new GMapText(System.Guid.NewGuid().ToString(), "Text", true, true, null, true, 200, 30);
                this.textControl = new TextControl(this.gmapControl, gmapText);
                this.textControl.TextColor = System.Windows.Media.Brushes.Red;
                this.textControl.CenterLatLng = pointLatLng;
                this.textControl.UpdateGMapObjectRect();
                this.xCanvasMain.Children.Add(this.textControl);
            }
            if (this.textControl != null)
            {
                if (this.pointControlList.Count > 1)
                {
                    double distance = 0;
                    // Sums leg by leg, from point i-1 to point i, in kilometres. For example, legs
                    // of 1.2 km and 0.5 km give "Distance : 1.700 km", formatted to three
                    // decimals.
                    for (int i = 1; i < this.pointControlList.Count; i++)
                    {
                        PointLatLng pointLatLngSource = this.pointControlList[i - 1].CenterLatLng;
                        PointLatLng pointLatLngTarget = this.pointControlList[i].CenterLatLng;
                        double tempDistance = GMapMath.GetDistance(pointLatLngSource.Lat, pointLatLngSource.Lng, pointLatLngTarget.Lat, pointLatLngTarget.Lng, GMapMath.MeasureUnits.Kilometers);
                        distance += tempDistance;
                    }
                    string distanceString = string.Format("{0:F3}", distance);
                    this.textControl.Text = "Distance : " + distanceString + " km";
                }
                else
                {
                    // A single point has no leg, so the label shows zero.
                    this.textControl.Text = "Distance : 0 km";
                }
            }
        }

        public void ResetDistanceMarker()
        {
            // Rebuilds the polyline from a copy of the model's coordinates, using the current
            // LineColor and LineThickness.
            GMapDistance gmapDistance = this.GMapObject as GMapDistance;
            if (gmapDistance != null)
            {
                List<PointLatLng> pointLatLngList = new List<PointLatLng>();
                pointLatLngList.AddRange(gmapDistance.PointLatLngList);
                ResetDistanceMarker(pointLatLngList, this.LineColor, this.LineThickness);
            }
        }
        private void ResetDistanceMarker(List<PointLatLng> pointLatLngList, SolidColorBrush lineColor, double lineThickness)
        {
            // Every coordinate is reprojected against the current map view and a new collection is
            // assigned, so the line follows pans and zooms; the stroke settings are reapplied at
            // the same time.
            PointCollection pointCollection = new PointCollection();
            for (int i = 0; i < pointLatLngList.Count; i++)
            {
                PointLatLng pointLatLng = pointLatLngList[i];
                Point point = this.gmapControl.FromLatLngToLocal(pointLatLng);
                pointCollection.Add(point);
            }
            this.polyline.Points = pointCollection;
            this.polyline.Stroke = lineColor;
            this.polyline.StrokeThickness = lineThickness;
        }

        public void MoveFirstPoint()
        {
            if (this.pointControlList.Count > 0)
            {
                // Recentres the map on the first point; does nothing when there are no points.
                this.gmapControl.Position = this.pointControlList[0].CenterLatLng;
            }
        }
        /// <summary>
        /// Selects on a left click and marks the event handled, the same as OnMouseLeftButtonDown.
        /// </summary>
        private void PolygonControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Select();
            e.Handled = true;
        }

        public void AddPoint(Point point)
        {
            GMapDistance gmapDistance = this.GMapObject as GMapDistance;
            if (gmapDistance == null)
                return;
            // A path holds at most 20 points. When the model already has 20, a localised message
            // is shown and the new point is ignored.
            if (gmapDistance.PointLatLngList != null && gmapDistance.PointLatLngList.Count == 20)
            {
                MessageBox.Show(CommonLib.Language.GetInstance().GetText("IDS_CMS_DISTANCE_POINT_MAX"));
                return;
            }
            // The pixel is truncated to whole numbers before conversion, and the point itself is
            // truncated below, so the stored coordinate and the point control refer to the same
            // pixel.
            PointLatLng pointLatLng = this.gmapControl.FromLocalToLatLng((int)point.X, (int)point.Y);
            if (gmapDistance.PointLatLngList == null)
                gmapDistance.PointLatLngList = new List<PointLatLng>();

            // Order matters here. The coordinate goes into the model before ResetDistanceMarker,
            // so the redrawn polyline includes it, while AddPointControl refreshes the label from
            // the point controls.
            gmapDistance.PointLatLngList.Add(pointLatLng);

            point.X = (int)point.X;
            point.Y = (int)point.Y;
            this.AddPointControl(point);
            this.ResetDistanceMarker();
        }

        public void AddPoint(PointLatLng pointLatLng)
        {
            // The coordinate is first converted to a pixel of the current view and then handled
            // like a click, so it also snaps to a whole pixel.
            Point point = this.gmapControl.FromLatLngToLocal(pointLatLng);
            this.AddPoint(point);
        }

        public override void AutoSelect(Rect trackerRect)
        {
            // Rectangle selection always deselects this control, whatever the tracker rectangle
            // is.
            this.Unselect();
        }

        public override void Select()
        {
            // In building-edit mode, only a control under a floor layer gets past this check.
            // Neither path calls base.Select or sets IsSelected to true.
            if (GMapConstSet.GMapEditMode == GMapEditMode.EditBuilding)
            {
                if (GMapLayerUtil.ParentIsFloorLayerControl(this) == false)
                    return;
            }

            this.IsSelected = false;     //최초 선택시 강제 Unselect() 메서드 호출하기 위해서 State 강제 변경.
        }

        public override void Unselect()
        {
            base.Unselect();
            this.IsSelected = false;
        }

        public override void Show()
        {
            this.Visibility = System.Windows.Visibility.Visible;
        }

        public override void Hide()
        {
            // Hidden keeps the control's layout space, unlike Collapsed.
            this.Visibility = System.Windows.Visibility.Hidden;
        }

        public override void Release()
        {
            // Releases each point control and empties the list, then releases the label if it was
            // ever created.
            for (int i = 0; i < this.pointControlList.Count; i++)
            {
                this.pointControlList[i].Release();
            }
            this.pointControlList.Clear();

            if (this.textControl != null)
            {
                this.textControl.Release();
            }
        }
        public override void UpdateGMapObjectRect()
        {
            // The point controls and the label refresh their own positions first, then the
            // polyline is reprojected. Call this after any map pan or zoom.
            for (int i = 0; i < this.pointControlList.Count; i++)
            {
                this.pointControlList[i].UpdateGMapObjectRect();
            }

            if (this.textControl != null)
                this.textControl.UpdateGMapObjectRect();
            this.ResetDistanceMarker();
        }
        #endregion
    }
}
