/*
 * Draws a camera as a map icon and links it to a separate camera view panel. The icon shows one of
 * three image sets for the camera's subtype: normal, gray for device status, or event images that
 * a timer blinks. When enabled in the environment, a small ellipse handle can be dragged to set
 * the angle of view, which rotates the icon and updates its caption. A double-click opens or
 * closes the linked view and its media, and moves, resizes and edits also reposition the view's
 * connecting line. Most members cast GMapObject to GMapCamera and use CameraViewControl, so that
 * property must be assigned before clicks, moves, hiding, blinking or status updates reach the
 * control.
 */
using CommonLib.Channels;
using CommonLib.Control;
using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.EventArguments;
using DllGoogleMapViewerMan.Model;
using DllGoogleMapViewerMan.Util;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace DllGoogleMapViewerMan.Controls
{
    /// <summary>
    /// CameraIconControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CameraIconControl : GMapObjectControl
    {
        #region Public Members
        /// <summary>
        /// Linked view panel, assigned from outside. Only Show checks it for null; the other
        /// members that use it call it directly.
        /// </summary>
        public CameraViewControl CameraViewControl { get; set; }

        /// <summary>
        /// Picks the normal icon for the camera's subtype, for example DOME gives xImageIconDome.
        /// FIXED, any subtype not listed, and a non-camera object all fall back to the None image.
        /// </summary>
        public Image CurrentImageIcon
        {
            get
            {
                GMapCamera gmapCamera = GMapObject as GMapCamera;
                if (gmapCamera == null)
                    return xImageIconNone;

                CHANNEL_SUB_TYPE channelSubType = gmapCamera.CameraSubType;
                switch (channelSubType)
                {
                    case CHANNEL_SUB_TYPE.FIXED: return xImageIconNone;
                    case CHANNEL_SUB_TYPE.BOX: return xImageIconBox;
                    case CHANNEL_SUB_TYPE.DOME: return xImageIconDome;
                    case CHANNEL_SUB_TYPE.PTZ: return xImageIconPTZ;
                    case CHANNEL_SUB_TYPE.PTZ_PANORAMA: return xImageIconPTDriver;
                    case CHANNEL_SUB_TYPE.TSCH: return xImageIconTSCh;
                    case CHANNEL_SUB_TYPE.IMMERVISION: return xImageIconImmervision;
                    case CHANNEL_SUB_TYPE.FISHEYE: return xImageIconFisheye;
                }
                return xImageIconNone;
            }
        }
        /// <summary>
        /// Same mapping as CurrentImageIcon but over the gray images; the constructor may replace
        /// the chosen image's Source with a grayscale conversion.
        /// </summary>
        public Image CurrentImageGrayIcon
        {
            get
            {
                GMapCamera gmapCamera = GMapObject as GMapCamera;
                if (gmapCamera == null)
                    return xImageGrayIconNone;

                CHANNEL_SUB_TYPE channelSubType = gmapCamera.CameraSubType;
                switch (channelSubType)
                {
                    case CHANNEL_SUB_TYPE.FIXED: return xImageGrayIconNone;
                    case CHANNEL_SUB_TYPE.BOX: return xImageGrayIconBox;
                    case CHANNEL_SUB_TYPE.DOME: return xImageGrayIconDome;
                    case CHANNEL_SUB_TYPE.PTZ: return xImageGrayIconPTZ;
                    case CHANNEL_SUB_TYPE.PTZ_PANORAMA: return xImageGrayIconPTDriver;
                    case CHANNEL_SUB_TYPE.TSCH: return xImageGrayIconTSCh;
                    case CHANNEL_SUB_TYPE.IMMERVISION: return xImageGrayIconImmervision;
                    case CHANNEL_SUB_TYPE.FISHEYE: return xImageGrayIconFisheye;
                }
                return xImageGrayIconNone;
            }
        }
        /// <summary>
        /// Same mapping over the event images, whose visibility blinkTimer toggles while an event
        /// is active.
        /// </summary>
        public Image CurrentImageEventIcon
        {
            get
            {
                GMapCamera gmapCamera = GMapObject as GMapCamera;
                if (gmapCamera == null)
                    return xImageEventIconNone;

                CHANNEL_SUB_TYPE channelSubType = gmapCamera.CameraSubType;
                switch (channelSubType)
                {
                    case CHANNEL_SUB_TYPE.FIXED: return xImageEventIconNone;
                    case CHANNEL_SUB_TYPE.BOX: return xImageEventIconBox;
                    case CHANNEL_SUB_TYPE.DOME: return xImageEventIconDome;
                    case CHANNEL_SUB_TYPE.PTZ: return xImageEventIconPTZ;
                    case CHANNEL_SUB_TYPE.PTZ_PANORAMA: return xImageEventIconPTDriver;
                    case CHANNEL_SUB_TYPE.TSCH: return xImageEventIconTSCh;
                    case CHANNEL_SUB_TYPE.IMMERVISION: return xImageEventIconImmervision;
                    case CHANNEL_SUB_TYPE.FISHEYE: return xImageEventIconFisheye;
                }
                return xImageEventIconNone;
            }
        }

        /// <summary>
        /// The getter returns 0 when the object is not a camera.
        /// </summary>
        public double AngleOfView
        {
            get
            {
                GMapCamera gmapCamera = GMapObject as GMapCamera;
                if (gmapCamera == null)
                    return 0;
                return gmapCamera.AngleOfView;
            }
            // The setter does nothing for a non-camera object. Otherwise the int cast truncates
            // toward zero (45.9 becomes 45), stores the value on the camera, rotates the icon
            // canvas by that many degrees and rewrites the caption as "Name : 45°". Any text set
            // through SetIconText is replaced.
            set
            {
                int angleOfView = (int)value;
                GMapCamera gmapCamera = GMapObject as GMapCamera;
                if (gmapCamera == null)
                    return;

                gmapCamera.AngleOfView = angleOfView;

                rotateTrans.Angle = angleOfView;
                xTextBlockInfo.Text = GMapObject.Name + " : " + angleOfView.ToString() + "°";
            }
        }

        #endregion

        #region Private Members
        /// <summary>
        /// True only when MakeGrayImage returned an image. HandleDeviceStatusUpdated uses it to
        /// choose between swapping normal and gray icons and showing the status grid with its two
        /// cross lines.
        /// </summary>
        private bool isSuccessConvertGrayIcon;
        /// <summary>
        /// While this timer runs, an event is treated as active: GetIsEnabled reports it and the
        /// instant player may open.
        /// </summary>
        private DispatcherTimer blinkTimer = new DispatcherTimer();

        /// <summary>
        /// Holds only rotateTrans and serves as the icon canvas's RenderTransform.
        /// </summary>
        private TransformGroup transGroup = new TransformGroup();
        private RotateTransform rotateTrans = new RotateTransform();
        #endregion

        #region Constructors
        /// <summary>
        /// InitializeComponent must run first, because every step after it uses elements declared
        /// in XAML.
        /// </summary>
        public CameraIconControl(GoogleMapControl gmapControl, GMapObject gmapObject) : base(gmapControl, gmapObject)
        {
            InitializeComponent();
            GMapObjectType = GMapObjectType.Camera;

            AttachResizeUI(xCanvasMain);

            SizeChanged += CameraIconControl_SizeChanged;
            xTextBlockInfo.SizeChanged += xTextBlockInfo_SizeChanged;

            // The angle handle gets its mouse handlers only when the environment flag is on.
            // Release checks the same flag so that it detaches exactly what was attached here.
            if (GMapEnvironment.EnableCameraAngleOfView)
            {
                xEllipseAngle.Visibility = Visibility.Visible;
                xEllipseAngle.MouseLeftButtonDown += xEllipseAngle_MouseLeftButtonDown;
                xEllipseAngle.MouseMove += xEllipseAngle_MouseMove;
                xEllipseAngle.MouseLeftButtonUp += xEllipseAngle_MouseLeftButtonUp;
            }
            else
                xEllipseAngle.Visibility = Visibility.Hidden;

            transGroup.Children.Add(rotateTrans);
            // A relative origin of (0.5, 0.5) makes the rotation turn the icon about its center at
            // any size.
            xCanvasIcon.RenderTransformOrigin = new Point(0.5, 0.5);
            xCanvasIcon.RenderTransform = transGroup;

            IsFitRatioWhenResizing = true;

            
            // Only the gray image chosen by the subtype at construction time is converted. Its
            // Source is replaced only when the conversion returns a result, and the flag records
            // that it did.
            BitmapSource grayIconSource = GMapImageUtil.MakeGrayImage(CurrentImageGrayIcon.Source as BitmapSource);
            if (grayIconSource != null)
            {
                isSuccessConvertGrayIcon = true;
                CurrentImageGrayIcon.Source = grayIconSource;
            }

            // A 0.3 s interval flips the event icon each tick, so one full on-off cycle of the
            // blink takes 0.6 s.
            blinkTimer.Interval = TimeSpan.FromSeconds(0.3);
            blinkTimer.Tick += blinkTimer_Tick;

            GMapCamera camera = GMapObject as GMapCamera;
            if (camera != null)
            {
                // Assigning the stored angle back through the property applies the rotation and
                // caption, which the field alone would not do.
                this.AngleOfView = camera.AngleOfView;
            }
            CurrentImageIcon.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Mirrors the constructor: it detaches the size, angle-handle and timer handlers, then
        /// releases the resize UI after the base release.
        /// </summary>
        public override void Release()
        {
            base.Release();

            SizeChanged -= CameraIconControl_SizeChanged;
            xTextBlockInfo.SizeChanged -= xTextBlockInfo_SizeChanged;

            if (GMapEnvironment.EnableCameraAngleOfView)
            {
                xEllipseAngle.MouseLeftButtonDown -= xEllipseAngle_MouseLeftButtonDown;
                xEllipseAngle.MouseMove -= xEllipseAngle_MouseMove;
                xEllipseAngle.MouseLeftButtonUp -= xEllipseAngle_MouseLeftButtonUp;
            }

            blinkTimer.Tick -= blinkTimer_Tick;

            ResizeRelease();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// True while an event blink is running.
        /// </summary>
        public bool GetIsEnabled()
        {
            return blinkTimer.IsEnabled;
        }

        /// <summary>
        /// Opens the instant player for the log stored by BlinkIcon, and only while blinking.
        /// </summary>
        public void xMenuItemInstantPlayer_Click()
        {
            if (blinkTimer.IsEnabled)
            {
                GMapMessenger.Instance.CommandShowInstantPlayer(eventLog);
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Each tick inverts the event icon's visibility, from Visible to Hidden or from anything
        /// else to Visible.
        /// </summary>
        private void blinkTimer_Tick(object sender, EventArgs e)
        {
            if (CurrentImageEventIcon.Visibility == Visibility.Visible)
            {
                CurrentImageEventIcon.Visibility = Visibility.Hidden;
                return;
            }

            CurrentImageEventIcon.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The event is marked handled before any early return, so even a press that is ignored
        /// goes no further.
        /// </summary>
        private void xEllipseAngle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            // If either object is not a camera, neither the double-click toggle nor the drag
            // happens.
            if (!(GMapObject is GMapCamera) || !(CameraViewControl.GMapObject is GMapCamera)) return;

            // A double-click opens the view when it is collapsed and closes it otherwise. The
            // flags on both cameras and the media state are changed to match.
            if (e.ClickCount > 1)
            {
                GMapCamera gmapCamera = GMapObject as GMapCamera;
                GMapCamera cameraViewCamera = CameraViewControl.GMapObject as GMapCamera;
                if (gmapCamera == null || cameraViewCamera == null)
                    return;

                if (CameraViewControl.Visibility == Visibility.Collapsed)
                {
                    // Caps open views at 64 active tiles. With 64 already active, a double-click
                    // returns here and no drag starts either.
                    if (CameraViewControl.currentActiveVideoTileNum >= 64)
                    {
                        return;
                    }

                    CameraViewControl.ToggleShow();
                    gmapCamera.IsVisibleCameraView = true;

                    cameraViewCamera.IsVisibleCameraView = true;
                    cameraViewCamera.IsVisible = true;

                    CameraViewControl.MediaOpen();
                }
                else
                {
                    CameraViewControl.ToggleShow();
                    gmapCamera.IsVisibleCameraView = false;

                    cameraViewCamera.IsVisibleCameraView = false;
                    cameraViewCamera.IsVisible = false;

                    CameraViewControl.MediaClose();
                }
            }

            // A single click, or a double-click that toggled the view, falls through to start
            // dragging the handle when the feature is on and the icon is not locked.
            if (!GMapEnvironment.EnableCameraAngleOfView)
                return;

            if (IsLocked)
                return;

            StartMove(e, xEllipseAngle);
        }

        /// <summary>
        /// Marks both cameras visible and opens media without ToggleShow and without the 64-tile
        /// check.
        /// </summary>
        public void InitializeCameraViewMediaOpen()
        {
            GMapCamera cameraIconCamera = GMapObject as GMapCamera;
            GMapCamera cameraViewCamera = CameraViewControl.GMapObject as GMapCamera;
            if (cameraIconCamera != null && cameraViewCamera != null)
            {
                cameraIconCamera.IsVisibleCameraView = true;

                cameraViewCamera.IsVisibleCameraView = true;
                cameraViewCamera.IsVisible = true;

                CameraViewControl.MediaOpen();
            }
        }

        /// <summary>
        /// Moves the handle by the pointer's offset from mouseDownPoint, measured in gmapControl
        /// coordinates, then turns the handle position into an angle.
        /// </summary>
        private void xEllipseAngle_MouseMove(object sender, MouseEventArgs e)
        {
            if (!isMouseDown)
                return;

            if (!GMapEnvironment.EnableCameraAngleOfView)
                return;

            if (IsLocked)
                return;

            Point curMousePos = e.GetPosition(gmapControl);
            // Example: mouseDownPoint (100,100) and a pointer at (110,95) give a gap of (10,-5),
            // so a handle whose mouseDownRect started at (40,40) goes to (50,35).
            double xGap = curMousePos.X - mouseDownPoint.X;
            double yGap = curMousePos.Y - mouseDownPoint.Y;

            Canvas.SetLeft(xEllipseAngle, mouseDownRect.X + xGap);
            Canvas.SetTop(xEllipseAngle, mouseDownRect.Y + yGap);

            // NaN means no angle yet. On the first move of a camera whose IsSetAngleOfView is
            // false the angle stays, but the flag is set just below, so later moves change it.
            double angle = UpdateViewOfAngleLine();
            if (!double.IsNaN(angle))
                AngleOfView = (int)angle;

            GMapCamera gmapCamera = GMapObject as GMapCamera;
            if (gmapCamera != null)
                gmapCamera.IsSetAngleOfView = true;

            e.Handled = true;
        }

        /// <summary>
        /// On release the handle snaps back to the center and the angle line shrinks to a point,
        /// while the stored angle is kept.
        /// </summary>
        private void xEllipseAngle_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            EndMove(e);
            GoAngleEllipseToCenterPosition();
        }

        /// <summary>
        /// Centers the handle on the main canvas, one pixel higher. Both line ends go to the
        /// center, so the line has zero length.
        /// </summary>
        private void GoAngleEllipseToCenterPosition()
        {
            Canvas.SetLeft(xEllipseAngle, xCanvasMain.ActualWidth / 2 - xEllipseAngle.Width / 2);
            Canvas.SetTop(xEllipseAngle, xCanvasMain.ActualHeight / 2 - xEllipseAngle.Height / 2 - 1);

            xLineViewOfAngle.X1 = xCanvasMain.ActualWidth / 2;
            xLineViewOfAngle.Y1 = xCanvasMain.ActualHeight / 2;

            xLineViewOfAngle.X2 = xCanvasMain.ActualWidth / 2;
            xLineViewOfAngle.Y2 = xCanvasMain.ActualHeight / 2;
        }

        /// <summary>
        /// Sizes the icon canvas, all 24 subtype images (eight subtypes, three sets each), the
        /// selection border and the status grid to the main canvas. It then redoes the status,
        /// resize handles, angle marker, angle and caption.
        /// </summary>
        private void CameraIconControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            xCanvasIcon.Width = xCanvasMain.ActualWidth;
            xCanvasIcon.Height = xCanvasMain.ActualHeight;

            #region UpdateUIImagesSize
            xImageIconNone.Width = xCanvasMain.ActualWidth;
            xImageIconNone.Height = xCanvasMain.ActualHeight;
            xImageGrayIconNone.Width = xCanvasMain.ActualWidth;
            xImageGrayIconNone.Height = xCanvasMain.ActualHeight;
            xImageEventIconNone.Width = xCanvasMain.ActualWidth;
            xImageEventIconNone.Height = xCanvasMain.ActualHeight;

            xImageIconBox.Width = xCanvasMain.ActualWidth;
            xImageIconBox.Height = xCanvasMain.ActualHeight;
            xImageGrayIconBox.Width = xCanvasMain.ActualWidth;
            xImageGrayIconBox.Height = xCanvasMain.ActualHeight;
            xImageEventIconBox.Width = xCanvasMain.ActualWidth;
            xImageEventIconBox.Height = xCanvasMain.ActualHeight;

            xImageIconDome.Width = xCanvasMain.ActualWidth;
            xImageIconDome.Height = xCanvasMain.ActualHeight;
            xImageGrayIconDome.Width = xCanvasMain.ActualWidth;
            xImageGrayIconDome.Height = xCanvasMain.ActualHeight;
            xImageEventIconDome.Width = xCanvasMain.ActualWidth;
            xImageEventIconDome.Height = xCanvasMain.ActualHeight;

            xImageIconPTZ.Width = xCanvasMain.ActualWidth;
            xImageIconPTZ.Height = xCanvasMain.ActualHeight;
            xImageGrayIconPTZ.Width = xCanvasMain.ActualWidth;
            xImageGrayIconPTZ.Height = xCanvasMain.ActualHeight;
            xImageEventIconPTZ.Width = xCanvasMain.ActualWidth;
            xImageEventIconPTZ.Height = xCanvasMain.ActualHeight;

            xImageIconPTDriver.Width = xCanvasMain.ActualWidth;
            xImageIconPTDriver.Height = xCanvasMain.ActualHeight;
            xImageGrayIconPTDriver.Width = xCanvasMain.ActualWidth;
            xImageGrayIconPTDriver.Height = xCanvasMain.ActualHeight;
            xImageEventIconPTDriver.Width = xCanvasMain.ActualWidth;
            xImageEventIconPTDriver.Height = xCanvasMain.ActualHeight;

            xImageIconTSCh.Width = xCanvasMain.ActualWidth;
            xImageIconTSCh.Height = xCanvasMain.ActualHeight;
            xImageGrayIconTSCh.Width = xCanvasMain.ActualWidth;
            xImageGrayIconTSCh.Height = xCanvasMain.ActualHeight;
            xImageEventIconTSCh.Width = xCanvasMain.ActualWidth;
            xImageEventIconTSCh.Height = xCanvasMain.ActualHeight;

            xImageIconImmervision.Width = xCanvasMain.ActualWidth;
            xImageIconImmervision.Height = xCanvasMain.ActualHeight;
            xImageGrayIconImmervision.Width = xCanvasMain.ActualWidth;
            xImageGrayIconImmervision.Height = xCanvasMain.ActualHeight;
            xImageEventIconImmervision.Width = xCanvasMain.ActualWidth;
            xImageEventIconImmervision.Height = xCanvasMain.ActualHeight;

            xImageIconFisheye.Width = xCanvasMain.ActualWidth;
            xImageIconFisheye.Height = xCanvasMain.ActualHeight;
            xImageGrayIconFisheye.Width = xCanvasMain.ActualWidth;
            xImageGrayIconFisheye.Height = xCanvasMain.ActualHeight;
            xImageEventIconFisheye.Width = xCanvasMain.ActualWidth;
            xImageEventIconFisheye.Height = xCanvasMain.ActualHeight;


            xBorderSelect.Width = xCanvasMain.ActualWidth;
            xBorderSelect.Height = xCanvasMain.ActualHeight;
            xGridStatus.Width = xCanvasMain.ActualWidth;
            xGridStatus.Height = xCanvasMain.ActualHeight;
            #endregion

            HandleDeviceStatusUpdated();

            RefreshResizeUIPosition(xCanvasMain);

            // The angle marker is a triangle with its apex at the top-center of the control and
            // its base 40 above it, 20 to each side. For Width 40 the points are (20,0), (0,-40),
            // (40,-40), and the apex again to close it.
            double 삼각형윗변 = 20;
            double 삼각형옆변 = 40;

            Point topPoint = new Point(Width / 2, 0);

            xAngleOfViewUI.Points = new PointCollection();
            xAngleOfViewUI.Points.Add(new Point(topPoint.X, topPoint.Y));
            xAngleOfViewUI.Points.Add(new Point(topPoint.X - 삼각형윗변, topPoint.Y - 삼각형옆변));
            xAngleOfViewUI.Points.Add(new Point(topPoint.X + 삼각형윗변, topPoint.Y - 삼각형옆변));
            xAngleOfViewUI.Points.Add(new Point(topPoint.X, topPoint.Y));

            GMapCamera camera = GMapObject as GMapCamera;
            if (camera == null)
                return;

            double angleEllipseLeft = camera.AngleEllipseLeft;
            double angleEllipseTop = camera.AngleEllipseTop;
            double angleOfView = camera.AngleOfView;

            // Recentering the handle and setting the stored angle again keeps the rotation and
            // caption in step with the new size.
            GoAngleEllipseToCenterPosition();
            this.AngleOfView = angleOfView;

            // Centers the caption over the control, 2 px above its top edge. For Width 40 and a
            // caption 100 wide, the left is -30.
            double textInfoLeft = (Width - xTextBlockInfo.ActualWidth) / 2;
            Canvas.SetLeft(xTextBlockInfo, textInfoLeft);
            Canvas.SetTop(xTextBlockInfo, -xTextBlockInfo.ActualHeight - 2);
        }

        /// <summary>
        /// Repeats the caption placement whenever the text's size changes, for example after the
        /// AngleOfView setter rewrites it.
        /// </summary>
        private void xTextBlockInfo_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double textInfoLeft = (Width - xTextBlockInfo.ActualWidth) / 2;
            Canvas.SetLeft(xTextBlockInfo, textInfoLeft);
            Canvas.SetTop(xTextBlockInfo, -xTextBlockInfo.ActualHeight - 2);
        }

        /// <summary>
        /// For a non-camera object, or a view without a camera, this returns before the base
        /// handler, so the press gets no base handling at all. A double-click toggles the view the
        /// same way the angle handle does, then passes on to the base.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if (!(GMapObject is GMapCamera) || !(CameraViewControl.GMapObject is GMapCamera)) return;

            if (e.ClickCount > 1)
            {
                GMapCamera gmapCamera = GMapObject as GMapCamera;
                GMapCamera cameraViewCamera = CameraViewControl.GMapObject as GMapCamera;
                if (gmapCamera == null || cameraViewCamera == null)
                    return;

                if (CameraViewControl.Visibility == Visibility.Collapsed)
                {
                    if (CameraViewControl.currentActiveVideoTileNum >= 64)
                    {
                        return;
                    }

                    CameraViewControl.ToggleShow();
                    gmapCamera.IsVisibleCameraView = true;

                    cameraViewCamera.IsVisibleCameraView = true;
                    cameraViewCamera.IsVisible = true;

                    CameraViewControl.MediaOpen();
                }
                else
                {
                    CameraViewControl.ToggleShow();
                    gmapCamera.IsVisibleCameraView = false;

                    cameraViewCamera.IsVisibleCameraView = false;
                    cameraViewCamera.IsVisible = false;

                    CameraViewControl.MediaClose();
                }
            }
            base.OnMouseLeftButtonDown(e);
        }

        /// <summary>
        /// The text lasts only until the AngleOfView setter next rewrites the caption.
        /// </summary>
        public void SetIconText(string name)
        {
            xTextBlockInfo.Text = name;
        }

        /// <summary>
        /// Marks the move handled after the base has processed it.
        /// </summary>
        protected override void Moving(MouseEventArgs e)
        {
            base.Moving(e);

            e.Handled = true;
        }

        /// <summary>
        /// The three ForceMove overloads act only in the ConfigurationManager application type.
        /// After the base move, each updates the view's connecting line and its distance from the
        /// icon.
        /// </summary>
        public override void ForceMove(Point newLeftTopPoint)
        {
            if (GMapConstSet.GMapApplicationType != GMapApplicationType.ConfigurationManager)
                return;

            base.ForceMove(newLeftTopPoint);

            CameraViewControl.UpdateConnectLinePosition();
            CameraViewControl.CalcDistanceFromIcon();
        }

        public override void ForceMove(Rect newRect)
        {
            if (GMapConstSet.GMapApplicationType != GMapApplicationType.ConfigurationManager)
                return;

            base.ForceMove(newRect);

            CameraViewControl.UpdateConnectLinePosition();
            CameraViewControl.CalcDistanceFromIcon();
        }

        public override void ForceMove(Rect mouseDownRect, double gapX, double gapY)
        {
            if (GMapConstSet.GMapApplicationType != GMapApplicationType.ConfigurationManager)
                return;

            base.ForceMove(mouseDownRect, gapX, gapY);

            CameraViewControl.UpdateConnectLinePosition();
            CameraViewControl.CalcDistanceFromIcon();
        }

        /// <summary>
        /// Resizes are blocked only by the lock, not by application type. Afterwards the view's
        /// line and distance are refreshed.
        /// </summary>
        public override void ForceResize(Rect originRect, double gapX, double gapY, GMapResizeType resizeType)
        {
            if (IsLocked)
                return;

            base.ForceResize(originRect, gapX, gapY, resizeType);

            CameraViewControl.UpdateConnectLinePosition();
            CameraViewControl.CalcDistanceFromIcon();
        }

        public override void ForceResize(Rect newRect)
        {
            if (IsLocked)
                return;

            base.ForceResize(newRect);

            CameraViewControl.UpdateConnectLinePosition();
            CameraViewControl.CalcDistanceFromIcon();
        }

        /// <summary>
        /// The view is refreshed only while the mouse is held down.
        /// </summary>
        protected override void Resizing(MouseEventArgs e)
        {
            if (IsLocked)
                return;

            base.Resizing(e);

            if (isMouseDown)
            {
                CameraViewControl.UpdateConnectLinePosition();
                CameraViewControl.CalcDistanceFromIcon();
            }
        }

        /// <summary>
        /// Keeps the icon square by raising the smaller side to the larger one, for example 30×50
        /// becomes 50×50. This also changes the object passed in. The values are then copied,
        /// including the pinned size.
        /// </summary>
        public override void Modify(GMapObject gmapObject)
        {
            GMapUIObject thisCameraIconObject = GMapObject as GMapUIObject;
            GMapUIObject newGMapObject = gmapObject as GMapUIObject;
            if (thisCameraIconObject == null || newGMapObject == null)
                return;

            if (IsLocked)
                return;

            if (newGMapObject.ObjectWidth > newGMapObject.ObjectHeight)
                newGMapObject.ObjectHeight = newGMapObject.ObjectWidth;
            else if (newGMapObject.ObjectWidth < newGMapObject.ObjectHeight)
                newGMapObject.ObjectWidth = newGMapObject.ObjectHeight;

            thisCameraIconObject.ObjectX = newGMapObject.ObjectX;
            thisCameraIconObject.ObjectY = newGMapObject.ObjectY;
            thisCameraIconObject.ObjectWidth = newGMapObject.ObjectWidth;
            thisCameraIconObject.ObjectHeight = newGMapObject.ObjectHeight;
            thisCameraIconObject.PinnedWidth = newGMapObject.ObjectWidth;
            thisCameraIconObject.PinnedHeight = newGMapObject.ObjectHeight;

            // Despite their names, these locals hold the new rectangle's center and its
            // bottom-right corner. They are truncated to whole pixels before being converted to
            // CenterLatLng and BoundLatLng.
            Point curMousePos = new Point(newGMapObject.ObjectX + (newGMapObject.ObjectWidth / 2),
                                          newGMapObject.ObjectY + (newGMapObject.ObjectHeight / 2));

            Point mouseDownPoint = new Point(newGMapObject.ObjectX + newGMapObject.ObjectWidth,
                                             newGMapObject.ObjectY + newGMapObject.ObjectHeight);

            this.CenterLatLng = this.gmapControl.FromLocalToLatLng((int)curMousePos.X, (int)curMousePos.Y);
            this.BoundLatLng = this.gmapControl.FromLocalToLatLng((int)mouseDownPoint.X, (int)mouseDownPoint.Y);

            UpdateGMapObjectRect();

            CameraViewControl.UpdateConnectLinePosition();
            CameraViewControl.CalcDistanceFromIcon();
        }

        /// <summary>
        /// The view is shown again only if the camera recorded it as open.
        /// </summary>
        public override void Show()
        {
            base.Show();

            GMapCamera camera = GMapObject as GMapCamera;
            if (camera == null)
                return;

            if (CameraViewControl != null && camera.IsVisibleCameraView)
                CameraViewControl.Show();
        }

        /// <summary>
        /// Hides the view every time, whatever its recorded state.
        /// </summary>
        public override void Hide()
        {
            base.Hide();

            CameraViewControl.Hide();
        }

        /// <summary>
        /// In building-edit mode, only icons whose parent is a floor layer can be selected.
        /// </summary>
        public override void Select()
        {
            if (GMapConstSet.GMapEditMode == GMapEditMode.EditBuilding && !GMapLayerUtil.ParentIsFloorLayerControl(this))
                return;

            base.Select();

            IsSelected = true;
            xBorderSelect.Visibility = Visibility.Visible;
        }

        public override void Unselect()
        {
            base.Unselect();

            IsSelected = false;
            xBorderSelect.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Stores the log that xMenuItemInstantPlayer_Click later passes on, then starts blinking.
        /// </summary>
        public override void BlinkIcon(Log eventLog)
        {
            this.eventLog = eventLog;
            blinkTimer.Start();
        }

        /// <summary>
        /// Hiding the event icon after stopping keeps it from staying visible if the timer stops
        /// during an on phase. The view's blinking rectangle stops too.
        /// </summary>
        public override void StopBlinkIcon()
        {
            blinkTimer.Stop();
            this.CurrentImageEventIcon.Visibility = Visibility.Hidden;
            CameraViewControl.StopBlinkRect();
        }

        /// <summary>
        /// Status is shown with the gray icon when the conversion succeeded, otherwise with the
        /// status grid and cross lines. The status is also copied to the view. NotAssigned
        /// unselects and hides the icon, and any other status makes it visible.
        /// </summary>
        protected override void HandleDeviceStatusUpdated()
        {
            if (isSuccessConvertGrayIcon)
            {
                HandleDeviceStatusUpdated_Internal(CurrentImageIcon, CurrentImageGrayIcon);
            }
            else
            {
                HandleDeviceStatusUpdated_Internal(xGridStatus, xLineRemoved01, xLineRemoved02);
            }

            CameraViewControl.DeviceStatus = DeviceStatus;
            if (DeviceStatus == GMapDeviceStatus.NotAssigned)
            {
                Unselect();
                this.Visibility = Visibility.Hidden;
            }
            else
            {
                this.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Returns NaN for a camera whose angle has not been set yet; non-camera objects go on.
        /// Otherwise it draws the line from the icon's local center to the handle's center and
        /// returns the angle between these two points.
        /// </summary>
        private double UpdateViewOfAngleLine()
        {
            GMapCamera camera = GMapObject as GMapCamera;
            if (camera != null && camera.IsSetAngleOfView == false)
                return double.NaN;

            Rect iconRect = this.GetLocalRect();
            Rect ellipseRect = new Rect();
            ellipseRect.X = Canvas.GetLeft(xEllipseAngle);
            ellipseRect.Y = Canvas.GetTop(xEllipseAngle);
            ellipseRect.Width = xEllipseAngle.Width;
            ellipseRect.Height = xEllipseAngle.Height;

            // Example: an icon 40×40 and a 10×10 handle at (30,15) give the center (20,20) and the
            // handle center (35,20).
            Point circlePoint = new Point(iconRect.Width / 2, iconRect.Height / 2);
            Point ellipsePoint = new Point(ellipseRect.X + (ellipseRect.Width / 2), ellipseRect.Y + (ellipseRect.Height / 2));

            // Any NaN coordinate, such as a Canvas position that was never set, leaves the line
            // unchanged and returns NaN.
            if (double.IsNaN(circlePoint.X) || double.IsNaN(circlePoint.Y) || double.IsNaN(ellipsePoint.X) || double.IsNaN(ellipsePoint.Y))
                return double.NaN;

            xLineViewOfAngle.X1 = circlePoint.X;
            xLineViewOfAngle.Y1 = circlePoint.Y;

            xLineViewOfAngle.X2 = ellipsePoint.X;
            xLineViewOfAngle.Y2 = ellipsePoint.Y;

            return GMapMath.CalcAngle(xLineViewOfAngle.X1, xLineViewOfAngle.Y1, xLineViewOfAngle.X2, xLineViewOfAngle.Y2);
        }

        #endregion
    }
}
