/*
 * Draws a route point on the map as an ellipse that can be selected but not dragged or
 * box-selected: the press, move and release overrides and AutoSelect are empty, and Select and
 * Unselect only recolour the ellipse. The constructor marks a UI-backed object as pinned, sizes
 * the ellipse from its pinned width and height, and then starts the control unselected.
 */
using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.Model;
using DllGoogleMapViewerMan.Util;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace DllGoogleMapViewerMan.Controls
{
    public partial class RoutePointControl: GMapObjectControl
    {
        public RoutePointControl(GoogleMapControl gmapControl, GMapObject gmapObject) : base(gmapControl, gmapObject)
        {
            InitializeComponent();

            GMapObjectType = GMapObjectType.RoutePoint;

            // Objects that are not a GMapUIObject keep the ellipse size set in the XAML.
            var uiObject = gmapObject as GMapUIObject;
            if (uiObject != null)
            {
                uiObject.IsPinned = true;

                if (uiObject.IsPinned)
                {
                    xEllipse.Width = uiObject.PinnedWidth;
                    xEllipse.Height = uiObject.PinnedHeight;
                }
            }            

            this.IsLocked = false;
            Unselect();
        }

        /// <summary>
        /// This override is empty and has no base call, so the base class's press handling does not
        /// run for route points.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
          
        }

        protected override void StartMove(MouseButtonEventArgs e, FrameworkElement mouseCaptureElement)
        {
            base.StartMove(e, mouseCaptureElement);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            
        }

        public override void AutoSelect(Rect trackerRect)
        {
           
        }

        public override void Select()
        {
            // In building edit mode only points inside a floor layer control can be selected. A
            // point whose parent is not one returns here and keeps its light green fill.
            if (GMapConstSet.GMapEditMode==GMapEditMode.EditBuilding && GMapLayerUtil.ParentIsFloorLayerControl(this)==false)
            {
                return;
            }
            
            base.Select();
            IsSelected = true;
            xEllipse.Stroke = Brushes.Red;            
            xEllipse.Fill = Brushes.Blue;
        }

        public override void Unselect()
        {
            base.Unselect();
            IsSelected = false;
            xEllipse.Stroke = Brushes.Red;
            xEllipse.Fill = Brushes.LightGreen;
            xEllipse.Opacity = 0.9;
        }


        public override void UpdateGMapObjectRect()
        {
            base.UpdateGMapObjectRect();
        }
    }
}
