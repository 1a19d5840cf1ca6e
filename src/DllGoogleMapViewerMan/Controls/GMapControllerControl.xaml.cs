/*
 * A map navigation overlay that turns button and slider actions into requests published through
 * the GMapMessenger singleton instead of calling the map directly. Zoom always goes through the
 * slider: the zoom buttons step its value by one, each value change is sent out as an integer zoom
 * request, and zoom-level notifications from the messenger are written back into the slider only
 * when they differ. Pan buttons turn a fixed pixel distance into latitude and longitude deltas
 * using the map handed to SetGoogleMapControl, so that method must run before any pan button is
 * clicked. The control stays almost invisible until the mouse enters it, and Release detaches
 * every handler the constructor attached.
 */
namespace DllGoogleMapViewerMan.Controls
{
    using DllGoogleMapViewerMan.Common;
    using DllGoogleMapViewerMan.EventArguments;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public partial class GMapControllerControl : UserControl
    {
        /// <summary>
        /// Map used to read zoom limits and to convert screen points to coordinates; it stays null
        /// until SetGoogleMapControl is called, and the pan handlers dereference it.
        /// </summary>
        private GoogleMapControl googleMapControl;
        public GMapControllerControl()
        {
            this.InitializeComponent();
            // Starts in the hidden state, so the control only appears once the mouse enters it.
            this.Hide();
            this.xButtonPanLeft.Click   +=new RoutedEventHandler(xButtonPanLeft_Click);
            this.xButtonPanRight.Click  +=new RoutedEventHandler(xButtonPanRight_Click);
            this.xButtonPanTop.Click    +=new RoutedEventHandler(xButtonPanTop_Click);
            this.xButtonPanBottom.Click +=new RoutedEventHandler(xButtonPanBottom_Click);
            this.xButtonPanLeftUp.Click +=new RoutedEventHandler(xButtonPanLeftUp_Click);
            this.xButtonPanLeftDown.Click +=new RoutedEventHandler(xButtonPanLeftDown_Click);
            this.xButtonPanRightUp.Click+=new RoutedEventHandler(xButtonPanRightUp_Click);
            this.xButtonPanRightDown.Click+=new RoutedEventHandler(xButtonPanRightDown_Click);
            this.xButtonPanCenter.Click +=new RoutedEventHandler(xButtonPanCenter_Click);
            this.xButtonZoomIn.Click    +=new RoutedEventHandler(xButtonZoomIn_Click);
            this.xButtonZoomOut.Click   +=new RoutedEventHandler(xButtonZoomOut_Click);

            this.xSlider.ValueChanged += new RoutedPropertyChangedEventHandler<double>(xSlider_ValueChanged);
            this.MouseEnter += new MouseEventHandler(GMapControllerControl_MouseEnter);
            this.MouseLeave += new MouseEventHandler(GMapControllerControl_MouseLeave);
            // The singleton's event keeps a reference to this control until Release removes the
            // handler.
            GMapMessenger.Instance.eGMapZoomLevel += new System.EventHandler<GMapZoomLevelEventArgs>(Instance_eGMapZoomLevel);
        }

        /// <summary>
        /// Mirrors the constructor's subscriptions one for one. Removing with a new delegate works
        /// because delegates compare equal when their target and method match.
        /// </summary>
        public void Release()
        {
            this.xButtonPanLeft.Click -= new RoutedEventHandler(xButtonPanLeft_Click);
            this.xButtonPanRight.Click -= new RoutedEventHandler(xButtonPanRight_Click);
            this.xButtonPanTop.Click -= new RoutedEventHandler(xButtonPanTop_Click);
            this.xButtonPanBottom.Click -= new RoutedEventHandler(xButtonPanBottom_Click);
            this.xButtonPanLeftUp.Click -= new RoutedEventHandler(xButtonPanLeftUp_Click);
            this.xButtonPanLeftDown.Click -= new RoutedEventHandler(xButtonPanLeftDown_Click);
            this.xButtonPanRightUp.Click -= new RoutedEventHandler(xButtonPanRightUp_Click);
            this.xButtonPanRightDown.Click -= new RoutedEventHandler(xButtonPanRightDown_Click);
            this.xButtonPanCenter.Click -= new RoutedEventHandler(xButtonPanCenter_Click);
            this.xButtonZoomIn.Click -= new RoutedEventHandler(xButtonZoomIn_Click);
            this.xButtonZoomOut.Click -= new RoutedEventHandler(xButtonZoomOut_Click);

            this.xSlider.ValueChanged -= new RoutedPropertyChangedEventHandler<double>(xSlider_ValueChanged);
            this.MouseEnter -= new MouseEventHandler(GMapControllerControl_MouseEnter);
            this.MouseLeave -= new MouseEventHandler(GMapControllerControl_MouseLeave);
            GMapMessenger.Instance.eGMapZoomLevel -= new System.EventHandler<GMapZoomLevelEventArgs>(Instance_eGMapZoomLevel);
        }

        private void Instance_eGMapZoomLevel(object sender, GMapZoomLevelEventArgs e)
        {
            // When the slider already shows the level, nothing is assigned. Assigning a different
            // value raises xSlider_ValueChanged, which publishes the level again as a zoom
            // request.
            if (this.xSlider.Value == e.ZoomLevel)
                return;

            this.xSlider.Value = e.ZoomLevel;
        }

        void GMapControllerControl_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Show();
        }

        void GMapControllerControl_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Hide();
        }

        private void Show()
        {
            this.Opacity = 1;
        }

        private void Hide()
        {
            // Uses a tiny non-zero opacity instead of changing Visibility, so the control keeps
            // its place in layout and can still receive MouseEnter to show itself again.
            this.Opacity = 0.00001;
        }

        /// <summary>
        /// GMap 초기화 시 설정...
        /// </summary>
        public void SetGoogleMapControl(GoogleMapControl googleMapControl)
        {
            this.googleMapControl = googleMapControl;
            // The limits are set before Value, so the map's current zoom is checked against the
            // map's own range and not the slider's earlier one. Setting Value can raise
            // ValueChanged and send a zoom request.
            this.xSlider.Minimum = this.googleMapControl.MinZoom;
            this.xSlider.Maximum = this.googleMapControl.MaxZoom;
            this.xSlider.Value = this.googleMapControl.Zoom;
        }

        private void xSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The cast truncates fractional slider positions. For example, a dragged value of 12.7
            // is sent as zoom 12.
            GMapMessenger.Instance.NotifyGMapZoom((int)this.xSlider.Value);
        }

        private void xButtonZoomOut_Click(object sender, RoutedEventArgs e)
        {
            // The slider clamps to its Minimum and Maximum. At MinZoom, clicking zoom out leaves
            // the value unchanged and sends nothing.
            this.xSlider.Value -= 1;
        }

        private void xButtonZoomIn_Click(object sender, RoutedEventArgs e)
        {
            this.xSlider.Value += 1;
        }

        /// <summary>
        /// Measures how far a diagonal offset of DefaultPanDistancePixel pixels from the local
        /// origin moves in latitude and longitude. Every pan direction gets the same pair, and the
        /// GoogleMapPanType decides how it is applied. The incoming ref values are overwritten,
        /// never read.
        /// </summary>
        private void GetPanDistanceLatLng(ref double distanceLat, ref double distanceLng)
        {
            PointLatLng p1 = this.googleMapControl.FromLocalToLatLng(new Point(0,0));
            PointLatLng p2 = this.googleMapControl.FromLocalToLatLng(new Point(GMapConstSet.DefaultPanDistancePixel,GMapConstSet.DefaultPanDistancePixel));
            distanceLat = p2.Lat - p1.Lat;
            distanceLng = p2.Lng - p1.Lng;
        }

        private void xButtonPanLeft_Click(object sender, RoutedEventArgs e)
        {
            double lat = 0;
            double lng = 0;
            this.GetPanDistanceLatLng(ref lat, ref lng);
            // Sends both deltas even for a horizontal pan; the receiver of the pan type picks
            // which component to use.
            GMapMessenger.Instance.NotifyGMapPan(GoogleMapPanType.Left, lat, lng);
        }

        private void xButtonPanRight_Click(object sender, RoutedEventArgs e)
        {
            double lat = 0;
            double lng = 0;
            this.GetPanDistanceLatLng(ref lat, ref lng);
            GMapMessenger.Instance.NotifyGMapPan(GoogleMapPanType.Right, lat, lng);

        }

        private void xButtonPanTop_Click(object sender, RoutedEventArgs e)
        {
            double lat = 0;
            double lng = 0;
            this.GetPanDistanceLatLng(ref lat, ref lng);
            GMapMessenger.Instance.NotifyGMapPan(GoogleMapPanType.Top, lat, lng);
        }

        private void xButtonPanBottom_Click(object sender, RoutedEventArgs e)
        {
            double lat = 0;
            double lng = 0;
            this.GetPanDistanceLatLng(ref lat, ref lng);
            GMapMessenger.Instance.NotifyGMapPan(GoogleMapPanType.Bottom, lat, lng);
        }


        private void xButtonPanLeftUp_Click(object sender, RoutedEventArgs e)
        {
            double lat = 0;
            double lng = 0;
            this.GetPanDistanceLatLng(ref lat, ref lng);
            GMapMessenger.Instance.NotifyGMapPan(GoogleMapPanType.LeftUp, lat, lng);
        }

        private void xButtonPanRightUp_Click(object sender, RoutedEventArgs e)
        {
            double lat = 0;
            double lng = 0;
            this.GetPanDistanceLatLng(ref lat, ref lng);
            GMapMessenger.Instance.NotifyGMapPan(GoogleMapPanType.RightUp, lat, lng);
        }

        private void xButtonPanLeftDown_Click(object sender, RoutedEventArgs e)
        {
            double lat = 0;
            double lng = 0;
            this.GetPanDistanceLatLng(ref lat, ref lng);
            GMapMessenger.Instance.NotifyGMapPan(GoogleMapPanType.LeftDown, lat, lng);
        }

        private void xButtonPanRightDown_Click(object sender, RoutedEventArgs e)
        {
            double lat = 0;
            double lng = 0;
            this.GetPanDistanceLatLng(ref lat, ref lng);
            GMapMessenger.Instance.NotifyGMapPan(GoogleMapPanType.RightDown, lat, lng);
        }

        private void xButtonPanCenter_Click(object sender, RoutedEventArgs e)
        {
            // The center button sends a go-home command and does not pan by any distance.
            GMapMessenger.Instance.CommandGMapGoHome();
        }
        
    }
}
