/*
 * Shows a sensor as one of several icon images chosen by its alarm-in sub type, with a name label
 * centred above it, a selection border and a status overlay. Each sub type has a normal, a gray
 * and an event image in the XAML, and the three CurrentImage properties pick which one to use.
 * Intercom images are instead loaded from pack URIs according to the intercom status. BlinkIcon
 * starts a timer that toggles the event image, a double-click during blinking opens the stored
 * log, and StopBlinkIcon settles the icons by AlarmStatusOn. Size changes rescale every image and
 * reapply the device status display.
 */
using CommonLib.Channels;
using CommonLib.Control;
using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.Model;
using DllGoogleMapViewerMan.Util;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;


namespace DllGoogleMapViewerMan.Controls
{
    public partial class SensorControl : GMapObjectControl
    {
        /// <summary>
        /// Drives the event icon blink that BlinkIcon starts and StopBlinkIcon stops. Its running
        /// state also tells OnMouseLeftButtonDown whether a double-click should open the event log.
        /// </summary>
        private DispatcherTimer blinkTimer = new DispatcherTimer();
        /// <summary>
        /// Set in the constructor when the gray icon could be converted. It decides whether
        /// HandleDeviceStatusUpdated works with the gray icon or falls back to the status grid and
        /// its two line elements.
        /// </summary>
        private bool isSuccessConvertGrayIcon = false;


        /// <summary>
        /// Returns the normal icon for the object's sub type. It falls back to the None image when
        /// the object is not a GMapAlarmIn or the sub type is not listed.
        /// </summary>
        public Image CurrentImageIcon
        {
            get
            {
                GMapAlarmIn gmapAlarmIn = this.GMapObject as GMapAlarmIn;
                if (gmapAlarmIn == null) return xImageIconNone;

                switch (gmapAlarmIn.AlarmInSubType)
                {
                    case CHANNEL_SUB_TYPE.NONE:
                        return xImageIconNone;
                    case CHANNEL_SUB_TYPE.IR:
                        return xImageIconIR;
                    case CHANNEL_SUB_TYPE.ID:
                        return xImageIconID;
                    case CHANNEL_SUB_TYPE.ACS:
                        return xImageIconACS;
                    case CHANNEL_SUB_TYPE.INTERCOM:
                        // Intercom icons are rebuilt on every read. The file follows
                        // IntercomStatus (NORMAL gives idle, CONNECT gives calling, OFF gives
                        // missed), and the bitmap is assigned to the intercom image before that
                        // image is returned.
                        BitmapImage bitmapImage = new BitmapImage();

                        bitmapImage.BeginInit();
                        if (this.IntercomStatus == INTERCOM_STATUS.NORMAL)
                        {
                            bitmapImage.UriSource = new Uri("/DllGoogleMapViewerMan;component/View/Images/intercom_idle_normal.png", UriKind.Relative);
                        }
                        else if (this.IntercomStatus == INTERCOM_STATUS.CONNECT)
                        {
                            bitmapImage.UriSource = new Uri("/DllGoogleMapViewerMan;component/View/Images/intercom_calling_normal.png", UriKind.Relative);
                        }
                        else if (this.IntercomStatus == INTERCOM_STATUS.OFF)
                        {
                            bitmapImage.UriSource = new Uri("/DllGoogleMapViewerMan;component/View/Images/intercom_missed_normal.png", UriKind.Relative);
                        }
                        bitmapImage.EndInit();

                        xImageIconIntercom.Source = bitmapImage;

                        return xImageIconIntercom;
                    default:
                        return xImageIconNone;

                }
            }
        }

        /// <summary>
        /// Makes the same selection as CurrentImageIcon, but from the gray image set.
        /// </summary>
        public Image CurrentImageGrayIcon
        {
            get
            {
                GMapAlarmIn gmapAlarmIn = this.GMapObject as GMapAlarmIn;
                if (gmapAlarmIn == null) return xImageGrayIconNone;

                switch (gmapAlarmIn.AlarmInSubType)
                {
                    case CHANNEL_SUB_TYPE.NONE:
                        return xImageGrayIconNone;
                    case CHANNEL_SUB_TYPE.IR:
                        return xImageGrayIconIR;
                    case CHANNEL_SUB_TYPE.ID:
                        return xImageGrayIconID;
                    case CHANNEL_SUB_TYPE.ACS:
                        return xImageGrayIconACS;
                    case CHANNEL_SUB_TYPE.INTERCOM:
                        BitmapImage bitmapImage = new BitmapImage();

                        bitmapImage.BeginInit();
                        if (this.IntercomStatus == INTERCOM_STATUS.NORMAL)
                        {
                            bitmapImage.UriSource = new Uri("/DllGoogleMapViewerMan;component/View/Images/intercom_idle_normal.png", UriKind.Relative);
                        }
                        else if (this.IntercomStatus == INTERCOM_STATUS.CONNECT)
                        {
                            bitmapImage.UriSource = new Uri("/DllGoogleMapViewerMan;component/View/Images/intercom_calling_normal.png", UriKind.Relative);
                        }
                        else if (this.IntercomStatus == INTERCOM_STATUS.OFF)
                        {
                            bitmapImage.UriSource = new Uri("/DllGoogleMapViewerMan;component/View/Images/intercom_missed_normal.png", UriKind.Relative);
                        }
                        bitmapImage.EndInit();

                        // MakeGrayImage may return null. In that case the coloured bitmap is used
                        // as it is, so the gray intercom image still gets a source.
                        xImageGrayIconIntercom.Source = GMapImageUtil.MakeGrayImage(bitmapImage) ?? bitmapImage;

                        return xImageGrayIconIntercom;
                    default:
                        return xImageGrayIconNone;
                }
            }
        }

        /// <summary>
        /// Makes the same selection from the event image set; the intercom case loads the event
        /// variants of the three status images.
        /// </summary>
        public Image CurrentImageEventIcon
        {
            get
            {
                GMapAlarmIn gmapAlarmIn = this.GMapObject as GMapAlarmIn;
                if (gmapAlarmIn == null) return xImageEventIconNone;

                switch (gmapAlarmIn.AlarmInSubType)
                {
                    case CHANNEL_SUB_TYPE.NONE:
                        return xImageEventIconNone;
                    case CHANNEL_SUB_TYPE.IR:
                        return xImageEventIconIR;
                    case CHANNEL_SUB_TYPE.ID:
                        return xImageEventIconID;
                    case CHANNEL_SUB_TYPE.ACS:
                        return xImageEventIconACS;
                    case CHANNEL_SUB_TYPE.INTERCOM:
                        BitmapImage bitmapImage = new BitmapImage();

                        bitmapImage.BeginInit();
                        if (this.IntercomStatus == INTERCOM_STATUS.NORMAL)
                        {
                            bitmapImage.UriSource = new Uri("/DllGoogleMapViewerMan;component/View/Images/intercom_idle_event.png", UriKind.Relative);
                        }
                        else if (this.IntercomStatus == INTERCOM_STATUS.CONNECT)
                        {
                            bitmapImage.UriSource = new Uri("/DllGoogleMapViewerMan;component/View/Images/intercom_calling_event.png", UriKind.Relative);
                        }
                        else if (this.IntercomStatus == INTERCOM_STATUS.OFF)
                        {
                            bitmapImage.UriSource = new Uri("/DllGoogleMapViewerMan;component/View/Images/intercom_missed_event.png", UriKind.Relative);
                        }
                        bitmapImage.EndInit();

                        xImageEventIconIntercom.Source = bitmapImage;

                        return xImageEventIconIntercom;
                    default:
                        return xImageEventIconNone;
                }
            }
        }



        public SensorControl(GoogleMapControl gmapControl, GMapObject gmapObject) : base(gmapControl, gmapObject)
        {
            // InitializeComponent must run first, because every later step uses the named XAML
            // elements.
            InitializeComponent();
            
            this.GMapObjectType = GMapObjectType.Sensor;

            this.xTextBlockInfo.Text = gmapObject.Name;
            this.AttachResizeUI(this.xCanvasMain);

            this.SizeChanged += SensorControl_SizeChanged;
            this.xTextBlockInfo.SizeChanged += xTextBlockInfo_SizeChanged;
            // Converts the current gray image's source to grayscale. When this returns null, the
            // flag stays false and the status display uses the overlay grid instead of the gray
            // icon.
            BitmapSource bitmapSource = GMapImageUtil.MakeGrayImage(this.CurrentImageGrayIcon.Source as BitmapSource);
            if (bitmapSource != null)
            {
                isSuccessConvertGrayIcon = true;
                this.CurrentImageGrayIcon.Source = bitmapSource;
            }
            

            // Each tick flips the event image, so at 0.3 s one full hidden-and-shown cycle takes
            // 0.6 s.
            blinkTimer.Interval = TimeSpan.FromSeconds(0.3);
            blinkTimer.Tick += blinkTimer_Tick;

            this.CurrentImageIcon.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Detaches the two SizeChanged handlers and the resize UI that the constructor attached.
        /// </summary>
        public override void Release()
        {
            base.Release();

            this.SizeChanged -= SensorControl_SizeChanged;
            this.xTextBlockInfo.SizeChanged -= xTextBlockInfo_SizeChanged;
            this.ResizeRelease();
        }

        /// <summary>
        /// Toggles only the event image between Visible and Hidden; the normal icon's visibility is
        /// not touched here.
        /// </summary>
        private void blinkTimer_Tick(object sender, EventArgs e)
        {
            if (this.CurrentImageEventIcon.Visibility == System.Windows.Visibility.Visible)
            {
                this.CurrentImageEventIcon.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                this.CurrentImageEventIcon.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Keeps every icon image, the selection border and the status grid the same size as the
        /// main canvas. It then reapplies the device status so the right image shows at the new
        /// size, and moves the resize handles.
        /// </summary>
        private void SensorControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.xImageIconNone.Width = this.xCanvasMain.ActualWidth;
            this.xImageIconNone.Height = this.xCanvasMain.ActualHeight;

            this.xImageGrayIconNone.Width = this.xCanvasMain.ActualWidth;
            this.xImageGrayIconNone.Height = this.xCanvasMain.ActualHeight;

            this.xImageEventIconNone.Width = this.xCanvasMain.ActualWidth;
            this.xImageEventIconNone.Height = this.xCanvasMain.ActualHeight;

            this.xImageIconIR.Width = this.xCanvasMain.ActualWidth;
            this.xImageIconIR.Height = this.xCanvasMain.ActualHeight;

            this.xImageGrayIconIR.Width = this.xCanvasMain.ActualWidth;
            this.xImageGrayIconIR.Height = this.xCanvasMain.ActualHeight;

            this.xImageEventIconIR.Width = this.xCanvasMain.ActualWidth;
            this.xImageEventIconIR.Height = this.xCanvasMain.ActualHeight;

            this.xImageIconACS.Width = this.xCanvasMain.ActualWidth;
            this.xImageIconACS.Height = this.xCanvasMain.ActualHeight;

            this.xImageGrayIconACS.Width = this.xCanvasMain.ActualWidth;
            this.xImageGrayIconACS.Height = this.xCanvasMain.ActualHeight;

            this.xImageEventIconACS.Width = this.xCanvasMain.ActualWidth;
            this.xImageEventIconACS.Height = this.xCanvasMain.ActualHeight;

            this.xImageIconID.Width = this.xCanvasMain.ActualWidth;
            this.xImageIconID.Height = this.xCanvasMain.ActualHeight;

            this.xImageGrayIconID.Width = this.xCanvasMain.ActualWidth;
            this.xImageGrayIconID.Height = this.xCanvasMain.ActualHeight;

            this.xImageEventIconID.Width = this.xCanvasMain.ActualWidth;
            this.xImageEventIconID.Height = this.xCanvasMain.ActualHeight;

            this.xImageIconIntercom.Width = this.xCanvasMain.ActualWidth;
            this.xImageIconIntercom.Height = this.xCanvasMain.ActualHeight;

            this.xImageGrayIconIntercom.Width = this.xCanvasMain.ActualWidth;
            this.xImageGrayIconIntercom.Height = this.xCanvasMain.ActualHeight;

            this.xImageEventIconIntercom.Width = this.xCanvasMain.ActualWidth;
            this.xImageEventIconIntercom.Height = this.xCanvasMain.ActualHeight;

            this.xBorderSelect.Width = this.xCanvasMain.ActualWidth;
            this.xBorderSelect.Height = this.xCanvasMain.ActualHeight;

            this.xGridStatus.Width = this.xCanvasMain.ActualWidth;
            this.xGridStatus.Height = this.xCanvasMain.ActualHeight;

            this.HandleDeviceStatusUpdated();

            this.RefreshResizeUIPosition(this.xCanvasMain);

            // Centres the label over the control and places it 22 units above the canvas top. For
            // example, a Width of 40 with a 100-wide label gives a left of -30, so the label
            // overhangs 30 on each side.
            double nLeft = (this.Width - this.xTextBlockInfo.ActualWidth) / 2.0;
            Canvas.SetLeft(this.xTextBlockInfo, nLeft);
            Canvas.SetTop(this.xTextBlockInfo, -22);
        }

        /// <summary>
        /// Recentres the label whenever its own width changes, using the same formula as
        /// SensorControl_SizeChanged.
        /// </summary>
        private void xTextBlockInfo_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double nLeft = (this.Width - this.xTextBlockInfo.ActualWidth) / 2.0;
            Canvas.SetLeft(this.xTextBlockInfo, nLeft);
            Canvas.SetTop(this.xTextBlockInfo, -22);
        }

        public override void Modify(GMapObject gmapObject)
        {
            base.Modify(gmapObject);
        }

        public override void Select()
        {
            // In building edit mode a sensor outside a floor layer control cannot be selected, and
            // its border stays hidden.
            if (GMapConstSet.GMapEditMode == GMapEditMode.EditBuilding && GMapLayerUtil.ParentIsFloorLayerControl(this) == false)
            {
                return;
            }

            base.Select();
            this.IsSelected = true;
            this.xBorderSelect.Visibility = System.Windows.Visibility.Visible;


        }

        protected override void StartMove(MouseButtonEventArgs e, FrameworkElement mouseCaptureElement)
        {
            base.StartMove(e, mouseCaptureElement);
        }

        protected override void EndMove(MouseButtonEventArgs e)
        {
            base.EndMove(e);
        }

        public override void Unselect()
        {
            base.Unselect();
            this.IsSelected = false;
            this.xBorderSelect.Visibility = System.Windows.Visibility.Hidden;
        }
      
        /// <summary>
        /// Stores the log in the base class so that a double-click while blinking can open it, then
        /// starts the blink timer.
        /// </summary>
        public override void BlinkIcon(Log eventLog)
        {
            base.eventLog = eventLog;
            this.blinkTimer.Start();
        }
        /// <summary>
        /// Stops the blink and settles the icons by AlarmStatusOn: when it is true the event image
        /// is shown and the normal one hidden, otherwise the reverse, whatever state the last tick
        /// left.
        /// </summary>
        public override void StopBlinkIcon()
        {
            this.blinkTimer.Stop();
            if (this.AlarmStatusOn == true)
            {
                this.CurrentImageEventIcon.Visibility = System.Windows.Visibility.Visible;
                this.CurrentImageIcon.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                this.CurrentImageIcon.Visibility = System.Windows.Visibility.Visible;
                this.CurrentImageEventIcon.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        protected override void HandleDeviceStatusUpdated()
        {
            // When a gray icon is available, the base overload is given the normal and gray icons.
            // Otherwise it gets the status grid and its two line elements.
            if (isSuccessConvertGrayIcon)
            {
                HandleDeviceStatusUpdated_Internal(this.CurrentImageIcon, CurrentImageGrayIcon);
            }
            else
            {
                HandleDeviceStatusUpdated_Internal(this.xGridStatus, this.xLineRemoved01, this.xLineRemoved02);
            }
            
        
            // An unassigned sensor is unselected before it is hidden, so no hidden control stays
            // selected. Any other status makes the sensor visible again.
            if (this.DeviceStatus == GMapDeviceStatus.NotAssigned)
            {
                this.Unselect();
                this.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                this.Visibility = System.Windows.Visibility.Visible;
            }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // A double-click opens the instant viewer only while the icon is blinking, using the
            // log stored by BlinkIcon. The base handler still runs for every click.
            if (e.ClickCount > 1)
            {
                if (this.blinkTimer.IsEnabled == true)
                {
                    // Event Instant Viewer
                    GMapMessenger.Instance.CommandShowInstantViewer(eventLog);
                }
            }
            base.OnMouseLeftButtonDown(e);
        }
    }
}
