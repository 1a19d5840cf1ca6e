/*
 * Shows an alarm output channel as a map marker in WPF, with a label, a selection border, a
 * right-click menu and a blinking alarm state. Three getters choose which image element is current
 * for the channel's sub type: a normal icon, a gray icon and an event icon. The constructor tries
 * once to make the gray icon, and the result decides which elements HandleDeviceStatusUpdated
 * hands to the base handler. A DispatcherTimer swaps the normal and event icons while blinking;
 * StopBlinkIcon then settles on one of them by AlarmStatusOn. Menu items send on/off commands
 * through GMapMessenger, using the object's ID parsed as a Guid.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.Model;
using DllGoogleMapViewerMan.Util;
using System.Windows.Threading;
using CommonLib.Control;
using CommonLib;
using CommonLib.Channels;

namespace DllGoogleMapViewerMan.Controls
{
    public partial class AlarmControl : GMapObjectControl
    {
        /// <summary>
        /// Picks the normal-state image for the sub type. An object that is not a GMapAlarmOut gets
        /// the light icon, and a sub type outside the four cases gets the none icon. For DOOR,
        /// every read builds a new BitmapImage and reassigns xImageIconDoor.Source, so the picture
        /// follows AlarmStatusOn at the moment of the read.
        /// </summary>
        public System.Windows.Controls.Image CurrentImageIcon
        {
            get
            {
                DllGoogleMapViewerMan.Model.GMapAlarmOut alarmOut = this.GMapObject as DllGoogleMapViewerMan.Model.GMapAlarmOut;
                if(alarmOut == null)
                    return xImageIconLight;

                switch(alarmOut.AlarmOutSubType)
                {
                    case CHANNEL_SUB_TYPE.NONE: return xImageIconNone;
                    case CHANNEL_SUB_TYPE.SIREN: return xImageIconSiren;
                    case CHANNEL_SUB_TYPE.LIGHT: return xImageIconLight;
                    case CHANNEL_SUB_TYPE.DOOR:
                        {
                            BitmapImage imgSource = new BitmapImage();
                            // UriSource can only be set between BeginInit and EndInit, and EndInit
                            // is what makes the bitmap load from the pack URI.
                            imgSource.BeginInit();
                            if(AlarmStatusOn == true)
                            {
                                imgSource.UriSource = new Uri("/DllGoogleMapViewerMan;component/View/Images/Door_Open_Purple.png", UriKind.Relative);
                                imgSource.EndInit();

                                xImageIconDoor.Source = imgSource;
                            }
                            else
                            {
                                imgSource.UriSource = new Uri("/DllGoogleMapViewerMan;component/View/Images/Door_Close_Purple.png", UriKind.Relative);
                                imgSource.EndInit();

                                xImageIconDoor.Source = imgSource;
                            }

                            return xImageIconDoor;
                        }
                }

                return xImageIconNone;
            }
        }

        /// <summary>
        /// Same choice as CurrentImageIcon but for the gray elements. In the DOOR case the purple
        /// image goes through MakeGrayImage, and if that returns null the coloured image is used
        /// unchanged through the ?? fallback.
        /// </summary>
        public System.Windows.Controls.Image CurrentImageGrayIcon
        {
            get
            {
                DllGoogleMapViewerMan.Model.GMapAlarmOut alarmOut = this.GMapObject as DllGoogleMapViewerMan.Model.GMapAlarmOut;
                if(alarmOut == null)
                    return xImageGrayIconLight;

                switch(alarmOut.AlarmOutSubType)
                {
                    case CHANNEL_SUB_TYPE.NONE: return xImageGrayIconNone;
                    case CHANNEL_SUB_TYPE.SIREN: return xImageGrayIconSiren;
                    case CHANNEL_SUB_TYPE.LIGHT: return xImageGrayIconLight;
                    case CHANNEL_SUB_TYPE.DOOR:
                        {
                            BitmapImage imgSource = new BitmapImage();
                            imgSource.BeginInit();
                            if(AlarmStatusOn == true)
                            {
                                imgSource.UriSource = new Uri("/DllGoogleMapViewerMan;component/View/Images/Door_Open_Purple.png", UriKind.Relative);
                                imgSource.EndInit();

                                xImageGrayIconDoor.Source = GMapImageUtil.MakeGrayImage(imgSource) ?? imgSource;
                            }
                            else
                            {
                                imgSource.UriSource = new Uri("/DllGoogleMapViewerMan;component/View/Images/Door_Close_Purple.png", UriKind.Relative);
                                imgSource.EndInit();

                                xImageGrayIconDoor.Source = GMapImageUtil.MakeGrayImage(imgSource) ?? imgSource;
                            }

                            return xImageGrayIconDoor;
                        }
                }

                return xImageGrayIconNone;
            }
        }

        /// <summary>
        /// Event variant of the same choice. The DOOR case uses the red open and closed images
        /// where the other two getters use purple ones.
        /// </summary>
        public System.Windows.Controls.Image CurrentImageEventIcon
        {
            get
            {
                DllGoogleMapViewerMan.Model.GMapAlarmOut alarmOut = this.GMapObject as DllGoogleMapViewerMan.Model.GMapAlarmOut;
                if(alarmOut == null)
                    return xImageEventIconLight;

                switch(alarmOut.AlarmOutSubType)
                {
                    case CHANNEL_SUB_TYPE.NONE: return xImageEventIconNone;
                    case CHANNEL_SUB_TYPE.SIREN: return xImageEventIconSiren;
                    case CHANNEL_SUB_TYPE.LIGHT: return xImageEventIconLight;
                    case CHANNEL_SUB_TYPE.DOOR:
                        {
                            BitmapImage imgSource = new BitmapImage();
                            imgSource.BeginInit();
                            if(AlarmStatusOn == true)
                            {
                                imgSource.UriSource = new Uri("/DllGoogleMapViewerMan;component/View/Images/Door_Open_Red.png", UriKind.Relative);
                                imgSource.EndInit();

                                xImageEventIconDoor.Source = imgSource;
                            }
                            else
                            {
                                imgSource.UriSource = new Uri("/DllGoogleMapViewerMan;component/View/Images/Door_Close_Red.png", UriKind.Relative);
                                imgSource.EndInit();

                                xImageEventIconDoor.Source = imgSource;
                            }

                            return xImageEventIconDoor;
                        }
                }

                return xImageEventIconNone;
            }
        }

        /// <summary>
        /// Becomes true only when the constructor's gray conversion returns a non-null image.
        /// HandleDeviceStatusUpdated reads it to decide which elements get the status display.
        /// </summary>
        private bool isSuccessConvertGrayIcon = false;

        /// <summary>
        /// A DispatcherTimer raises Tick on the UI thread, so its handler can set Visibility
        /// directly.
        /// </summary>
        private DispatcherTimer blinkTimer = new DispatcherTimer();

        public AlarmControl(GoogleMapControl gmapControl, GMapObject gmapObject)
            : base(gmapControl, gmapObject)
        {
            InitializeComponent();

            GMapObjectType = GMapObjectType.Alarm;

            xTextBlockInfo.Text = gmapObject.Name;
            // The canvas passed here is also the one whose ActualWidth and ActualHeight drive all
            // element sizes in AlarmControl_SizeChanged.
            AttachResizeUI(xCanvasMain);

            //Event
            this.SizeChanged += AlarmControl_SizeChanged;
            xTextBlockInfo.SizeChanged += xTextBlockInfo_SizeChanged;

            // Converts the source of whichever gray element the sub type selects. For DOOR the
            // getter has already set that element's source on this read, and it sets it again on
            // the read two lines down before the converted image is stored.
            BitmapSource grayImageSource = GMapImageUtil.MakeGrayImage(this.CurrentImageGrayIcon.Source as BitmapSource);
            if(null != grayImageSource)
            {
                isSuccessConvertGrayIcon = true;

                CurrentImageGrayIcon.Source = grayImageSource;
            }

            // At 0.3 seconds per tick the two icons swap about three times a second, so one full
            // on/off cycle takes 0.6 seconds.
            blinkTimer.Interval = TimeSpan.FromSeconds(0.3);
            blinkTimer.Tick += blinkTimer_Tick;

            CurrentImageIcon.Visibility = Visibility.Visible;

            // Click handlers are attached only in the NEVER_MIND viewer outside
            // ConfigurationManager. ContextMenu_Opened hides the menu under exactly the opposite
            // condition.
            if(GMapMessenger.m_vieweType == GMapViewerType.NEVER_MIND &&
                GMapConstSet.GMapApplicationType != GMapApplicationType.ConfigurationManager)
            {
                xMenuItemAlarmOutOn.Click += xMenuItemAlarmOutOn_Click;
                xMenuItemAlarmOutOff.Click += xMenuItemAlarmOutOff_Click;
                xMenuItemDoorOpen.Click += xMenuItemDoorOpen_Click;
                xMenuItemDoorClose.Click += xMenuItemDoorClose_Click;
            }
        }

        /// <summary>
        /// Undoes the SizeChanged subscriptions and the resize UI that the constructor set up,
        /// after the base release.
        /// </summary>
        public override void Release()
        {
            base.Release();

            this.SizeChanged -= AlarmControl_SizeChanged;
            xTextBlockInfo.SizeChanged -= xTextBlockInfo_SizeChanged;
            ResizeRelease();
        }

        /// <summary>
        /// Uses the event icon's visibility as the blink state, showing exactly one of the two
        /// icons per tick. For DOOR, each of these getter reads reloads the door bitmap.
        /// </summary>
        private void blinkTimer_Tick(object sender, EventArgs e)
        {
            if(this.CurrentImageEventIcon.Visibility == System.Windows.Visibility.Visible)
            {
                CurrentImageIcon.Visibility = Visibility.Visible;
                CurrentImageEventIcon.Visibility = Visibility.Hidden;
            }
            else
            {
                CurrentImageEventIcon.Visibility = Visibility.Visible;
                CurrentImageIcon.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Stretches each icon variant, the selection border and the status grid to the canvas's
        /// actual size. It then reruns status handling, which can hide the control, and repositions
        /// the resize handles.
        /// </summary>
        private void AlarmControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            xImageIconNone.Width = xCanvasMain.ActualWidth;
            xImageIconNone.Height = xCanvasMain.ActualHeight;

            xImageGrayIconNone.Width = xCanvasMain.ActualWidth;
            xImageGrayIconNone.Height = xCanvasMain.ActualHeight;

            xImageEventIconNone.Width = xCanvasMain.ActualWidth;
            xImageEventIconNone.Height = xCanvasMain.ActualHeight;

            xImageIconSiren.Width = xCanvasMain.ActualWidth;
            xImageIconSiren.Height = xCanvasMain.ActualHeight;

            xImageGrayIconSiren.Width = xCanvasMain.ActualWidth;
            xImageGrayIconSiren.Height = xCanvasMain.ActualHeight;

            xImageEventIconSiren.Width = xCanvasMain.ActualWidth;
            xImageEventIconSiren.Height = xCanvasMain.ActualHeight;

            xImageIconLight.Width = xCanvasMain.ActualWidth;
            xImageIconLight.Height = xCanvasMain.ActualHeight;

            xImageGrayIconLight.Width = xCanvasMain.ActualWidth;
            xImageGrayIconLight.Height = xCanvasMain.ActualHeight;

            xImageEventIconLight.Width = xCanvasMain.ActualWidth;
            xImageEventIconLight.Height = xCanvasMain.ActualHeight;

            xImageIconDoor.Width = xCanvasMain.ActualWidth;
            xImageIconDoor.Height = xCanvasMain.ActualHeight;

            xImageGrayIconDoor.Width = xCanvasMain.ActualWidth;
            xImageGrayIconDoor.Height = xCanvasMain.ActualHeight;

            xImageEventIconDoor.Width = xCanvasMain.ActualWidth;
            xImageEventIconDoor.Height = xCanvasMain.ActualHeight;

            xBorderSelect.Width = xCanvasMain.ActualWidth;
            xBorderSelect.Height = xCanvasMain.ActualHeight;

            xGridStatus.Width = xCanvasMain.ActualWidth;
            xGridStatus.Height = xCanvasMain.ActualHeight;

            this.HandleDeviceStatusUpdated();
            this.RefreshResizeUIPosition(xCanvasMain);

            double left;
            // Centers the label over the control. With Width 40 and a label 100 wide, left is (40
            // − 100) / 2 = −30, so the label overhangs 30 on each side; a top of −22 puts it above
            // the icon.
            left = ((this.Width - xTextBlockInfo.ActualWidth) / 2);
            System.Windows.Controls.Canvas.SetLeft(xTextBlockInfo, left);
            System.Windows.Controls.Canvas.SetTop(xTextBlockInfo, -22);
        }

        /// <summary>
        /// Re-centers the label when its own width changes, for example after a longer name is
        /// shown, because the control's SizeChanged does not fire then.
        /// </summary>
        private void xTextBlockInfo_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double left;
            left = ((this.Width - xTextBlockInfo.ActualWidth) / 2);
            System.Windows.Controls.Canvas.SetLeft(xTextBlockInfo, left);
            System.Windows.Controls.Canvas.SetTop(xTextBlockInfo, -22);
        }

        /// <summary>
        /// Adds nothing to the base behaviour.
        /// </summary>
        public override void Modify(GMapObject gmapObject)
        {
            base.Modify(gmapObject);
        }

        /// <summary>
        /// In EditBuilding mode, selection is refused unless the control sits in a floor layer.
        /// Otherwise the base selects first, and then the flag and the border are set.
        /// </summary>
        public override void Select()
        {
            if (GMapConstSet.GMapEditMode == GMapEditMode.EditBuilding &&
                false == GMapLayerUtil.ParentIsFloorLayerControl(this))
                return;

            base.Select();

            IsSelected = true;
            xBorderSelect.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Mirrors Select: the border is Hidden rather than Collapsed, so the layout does not
        /// change.
        /// </summary>
        public override void Unselect()
        {
            base.Unselect();

            IsSelected = false;
            xBorderSelect.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// The log argument is not read; blinking only starts the timer, and the Tick handler does
        /// the swapping.
        /// </summary>
        public override void BlinkIcon(Log eventLog)
        {
            blinkTimer.Start();
        }

        /// <summary>
        /// After stopping, the display reflects the alarm state, whichever icon the last tick left
        /// visible. When the alarm is on the event icon stays; otherwise the normal icon returns.
        /// </summary>
        public override void StopBlinkIcon()
        {
            blinkTimer.Stop();

            if(AlarmStatusOn == true)
            {
                CurrentImageEventIcon.Visibility = Visibility.Visible;
                CurrentImageIcon.Visibility = Visibility.Hidden;
            }
            else
            {
                CurrentImageIcon.Visibility = Visibility.Visible;
                CurrentImageEventIcon.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// When the gray conversion worked, the base receives the three icon elements. Otherwise it
        /// gets the status grid and the two line elements. A NotAssigned device is unselected
        /// before being hidden, which clears IsSelected and the border with it.
        /// </summary>
        protected override void HandleDeviceStatusUpdated()
        {
            if(isSuccessConvertGrayIcon == true)
            {
                HandleDeviceStatusUpdated_Internal(CurrentImageIcon, CurrentImageGrayIcon, CurrentImageEventIcon);
            }
            else
            {
                HandleDeviceStatusUpdated_Internal(xGridStatus, xLineRemoved01, xLineRemoved02);
            }

            if(this.DeviceStatus == GMapDeviceStatus.NotAssigned)
            {
                this.Unselect();
                this.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                this.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Runs each time the menu opens. All four items are disabled first; then, only for a
        /// Connected device, the items for the opposite of the current state are enabled. For
        /// example, connected and on enables Door Close and Alarm Out Off. In any other status all
        /// four stay disabled.
        /// </summary>
        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            if (GMapMessenger.m_vieweType != GMapViewerType.NEVER_MIND ||
                GMapConstSet.GMapApplicationType == GMapApplicationType.ConfigurationManager)
            {
                this.xContextMenu.Visibility = System.Windows.Visibility.Hidden;
            }

            // A non-alarm-out object leaves the items as they were, after the visibility check
            // above.
            DllGoogleMapViewerMan.Model.GMapAlarmOut alarmOut = this.GMapObject as DllGoogleMapViewerMan.Model.GMapAlarmOut;
            if(alarmOut == null)
                return;

            xMenuItemDoorOpen.IsEnabled = false;
            xMenuItemDoorClose.IsEnabled = false;
            xMenuItemAlarmOutOn.IsEnabled = false;
            xMenuItemAlarmOutOff.IsEnabled = false;

            if(this.DeviceStatus == GMapDeviceStatus.Connected)
            {
                if(AlarmStatusOn == true)
                {
                    xMenuItemDoorClose.IsEnabled = true;
                    xMenuItemAlarmOutOff.IsEnabled = true;
                }
                else
                {
                    xMenuItemDoorOpen.IsEnabled = true;
                    xMenuItemAlarmOutOn.IsEnabled = true;
                }
            }

            // Door channels show the door pair and other sub types show the on/off pair, each with
            // localized headers. The unused pair is Hidden, so it still takes up menu space.
            if(alarmOut.AlarmOutSubType == CHANNEL_SUB_TYPE.DOOR)
            {
                xMenuItemDoorOpen.Header = CommonLib.Language.GetInstance().GetText("IDS_CMS_DOOR_OPEN");
                xMenuItemDoorClose.Header = CommonLib.Language.GetInstance().GetText("IDS_CMS_DOOR_CLOSE");
                xMenuItemDoorOpen.Visibility = Visibility.Visible;
                xMenuItemDoorClose.Visibility = Visibility.Visible;

                xMenuItemAlarmOutOn.Visibility = Visibility.Hidden;
                xMenuItemAlarmOutOff.Visibility = Visibility.Hidden;
            }
            else
            {
                xMenuItemAlarmOutOn.Header = CommonLib.Language.GetInstance().GetText("IDS_CMS_ALARM_OUT_ON");
                xMenuItemAlarmOutOff.Header = CommonLib.Language.GetInstance().GetText("IDS_CMS_ALARM_OUT_OFF");
                xMenuItemAlarmOutOn.Visibility = Visibility.Visible;
                xMenuItemAlarmOutOff.Visibility = Visibility.Visible;


                xMenuItemDoorOpen.Visibility = Visibility.Hidden;
                xMenuItemDoorClose.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Guid.Parse throws FormatException if the object's ID is not a valid GUID string.
        /// </summary>
        private void xMenuItemAlarmOutOn_Click(object sender, RoutedEventArgs e)
        {
            GMapMessenger.Instance.CommandAlarmOutOn(Guid.Parse(this.GMapObject.ID));
        }

        private void xMenuItemAlarmOutOff_Click(object sender, RoutedEventArgs e)
        {
            GMapMessenger.Instance.CommandAlarmOutOff(Guid.Parse(this.GMapObject.ID));
        }

        /// <summary>
        /// Door Open and Alarm Out On send the same CommandAlarmOutOn; the door items differ only
        /// in header and when they are shown.
        /// </summary>
        private void xMenuItemDoorOpen_Click(object sender, RoutedEventArgs e)
        {
            GMapMessenger.Instance.CommandAlarmOutOn(Guid.Parse(this.GMapObject.ID));
        }

        /// <summary>
        /// Door Close shares CommandAlarmOutOff with the Alarm Out Off item in the same way.
        /// </summary>
        private void xMenuItemDoorClose_Click(object sender, RoutedEventArgs e)
        {
            GMapMessenger.Instance.CommandAlarmOutOff(Guid.Parse(this.GMapObject.ID));
        }
    }
}
