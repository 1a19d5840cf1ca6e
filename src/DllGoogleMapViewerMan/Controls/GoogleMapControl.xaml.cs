/*
 * A WPF user control that shows a map hosted in a separate browser window it creates, by capturing
 * that window's image in OnRender and drawing it on itself. CreateControls must succeed first: it
 * checks the installed Internet Explorer version, writes browser emulation registry values,
 * creates and shows the wrapper window, and subscribes to its events. Mouse, wheel, position, zoom
 * and coordinate calls are passed through to the wrapper. When the wrapper reports a map update or
 * finished tile load, the control invalidates itself to recapture the image and re-raises the
 * event. Dispose unsubscribes and releases the wrapper.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.Util;

using Microsoft.Win32;
using CommonLib;
using LogLib;

namespace DllGoogleMapViewerMan.Controls
{
    public partial class GoogleMapControl : UserControl
    {
        /// <summary>
        /// Captures the wrapper's browser window into an image on every render.
        /// </summary>
        private GMapScreenCapture screenCapture = new GMapScreenCapture();
        /// <summary>
        /// Point where the current pan began, in this control's coordinates; reset to (0,0) on
        /// button release.
        /// </summary>
        protected Point mouseDownPoint = new Point();
        /// <summary>
        /// Null until CreateControls runs, and again after Dispose; most members below dereference
        /// it without checking.
        /// </summary>
        public View.WebBrowserWrapperView googleMapWrapper;
        /// <summary>
        /// When true, a left-button drag pans only while Ctrl is held; when false, it pans only
        /// while Ctrl is not held.
        /// </summary>
        public bool UseCtrlKeyWhenPanning = false;
        /// <summary>
        /// Set on a panning button-down and cleared on button-up; OnMouseMove ignores moves while
        /// false.
        /// </summary>
        protected bool isMouseDown;

        public event EventHandler<EventArgs> eMapUpdated = null;
        public event EventHandler<EventArgs> eTileLoadCompleted = null;

        public PointLatLng Position
        {
            get
            {
                return googleMapWrapper.Position;
            }
            set
            {
                googleMapWrapper.Position = value;
            }
        }

        public int Zoom
        {
            get
            {
                return googleMapWrapper.CurrentZoom;
            }
            set
            {
                googleMapWrapper.CurrentZoom = value;
            }
        }

        public int MaxZoom
        {
            get
            {
                // Fixed constants, not read from the wrapper, so setting Zoom outside this range
                // is not blocked here.
                return GMapConstSet.DefaultMaxZoom;
            }
        }

        public int MinZoom
        {
            get
            {
                return GMapConstSet.DefaultMinZoom;
            }
        }

        public double Left
        {
            get
            {
                return googleMapWrapper.Left;
            }
            set
            {
                googleMapWrapper.Left = value;
            }
        }

        public double Top
        {
            get
            {
                return googleMapWrapper.Top;
            }
            set
            {
                googleMapWrapper.Top = value;
            }
        }

        public GoogleMapControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps the wrapper window at x=10000 and sizes it larger than this control by the frame,
        /// caption and a 30-pixel margin. Example: a new width of 800 with a 4-pixel border gives
        /// 800 + 8 + 30 = 838.
        /// </summary>
        private void GoogleMapControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double windowTitleBarHeight = SystemParameters.CaptionHeight;
            double borderThickness = SystemParameters.ResizeFrameVerticalBorderWidth;
            double borderTopBottom = SystemParameters.ResizeFrameHorizontalBorderHeight;

            googleMapWrapper.Left = 10000;
            googleMapWrapper.Top = 0;
            googleMapWrapper.Width = e.NewSize.Width + borderThickness * 2 + 30;
            googleMapWrapper.Height = e.NewSize.Height + windowTitleBarHeight + borderTopBottom * 2 + 30;
        }

        /// <summary>
        /// Returns the larger major version found in the Version and svcVersion values. Example:
        /// "9.11.x" gives 9 and "11.0.x" gives 11, so 11 is returned. A missing key, a value with
        /// no dot before it or a non-numeric part throws or is skipped, and any exception returns
        /// 0.
        /// </summary>
        private int GetIEVersion()
        {
            try
            {
                int normalIeVersion = 0;
                int safeIeVersion = 0;

                RegistryKey key = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Internet Explorer");
                string[] keys = key.GetValueNames();
                if (Array.IndexOf(keys, "Version") != -1)
                {
                    string normalIeVersionString = key.GetValue("Version").ToString();
                    if (normalIeVersionString != null)
                    {
                        int index = normalIeVersionString.IndexOf('.');
                        if (index > 0)
                        {
                            normalIeVersion = Convert.ToInt16(normalIeVersionString.Substring(0, index));
                        }
                    }
                }

                if (Array.IndexOf(keys, "svcVersion") != -1)
                {
                    string safeIeVersionString = key.GetValue("svcVersion").ToString();
                    if (safeIeVersionString != null)
                    {
                        int index = safeIeVersionString.IndexOf('.');
                        if (index > 0)
                        {
                            safeIeVersion = Convert.ToInt16(safeIeVersionString.Substring(0, index));
                        }
                    }
                }

                return normalIeVersion > safeIeVersion ? normalIeVersion : safeIeVersion;
            }
            catch (Exception)
            {
            }

            return 0;
        }

        /// <summary>
        /// Only 9, 10 and 11 map to a nonzero emulation value. Version 9 shows a warning and still
        /// writes its value; 10 and 11 write silently; any other version, including 0 from a failed
        /// lookup, shows the warning and then a second message instead of writing anything.
        /// </summary>
        private void SetRegistryIEVersion(int ieVersion)
        {
            int wantIE = 0;
            
            bool showMessage = false;
            switch (ieVersion)
            {
                case 9:
                    wantIE = 9999;
                    showMessage = true;
                    break;
                case 10:
                    wantIE = 10001;
                    break;
                case 11:
                    wantIE = 11001;
                    break;
                default:
                    showMessage = true;
                    break;
            }

            if (showMessage)
            {
                CommonMessageForms.OneBtnForm msg = new CommonMessageForms.OneBtnForm(CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"), CommonMessageForms.MSG_IMAGE_TYPE.MIT_WARNING, 0);
                msg.TopMost = true;
                msg.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_MSG_CONFIRM_IE_VERSION") + "\n" + CommonLib.Language.GetInstance().GetText("IDS_CMS_MSG_GOOGLE_IE_VERSION");
                msg.ShowDialog();
                msg.Dispose();
                msg = null;
            }

            if (wantIE != 0)
            {
                // Writes the same value under two executable names; Registry.SetValue throws if
                // the process cannot write to HKEY_LOCAL_MACHINE, and nothing here catches it.
                Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Internet Explorer\\MAIN\\FeatureControl\\FEATURE_BROWSER_EMULATION", "ConsoleStudio.exe", wantIE);
                Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Internet Explorer\\MAIN\\FeatureControl\\FEATURE_BROWSER_EMULATION", "ConfigurationManager.exe", wantIE);
            }
            else
            {
                var msg = new CommonMessageForms.OneBtnForm(CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"), CommonMessageForms.MSG_IMAGE_TYPE.MIT_WARNING, 0);
                msg.TopMost = true;
                msg.MessageText = "Internet Explorer" + "\n" + CommonLib.Language.GetInstance().GetText("IDS_CMS_MSG_CONFIRM_SETTING");
                msg.ShowDialog();
                msg.Dispose();
                msg = null;
            }
        }

        /// <summary>
        /// The registry step runs before the wrapper is created, so the emulation value is in place
        /// when its browser starts. Returns false, leaving an unshown wrapper assigned and no
        /// events subscribed, if the wrapper's CreateControl fails.
        /// </summary>
        public bool CreateControls()
        {
            int ieVersion = GetIEVersion();
            SetRegistryIEVersion(ieVersion);

            googleMapWrapper = new View.WebBrowserWrapperView();
            googleMapWrapper.Left = 10000;
            googleMapWrapper.Top = 0;
            googleMapWrapper.Width = 0;
            googleMapWrapper.Height = 0;

            bool bResult = googleMapWrapper.CreateControl();
            if (bResult == false)
            {
                return false;
            }

            googleMapWrapper.ShowInTaskbar = false;
            googleMapWrapper.WindowStyle = WindowStyle.None;
            googleMapWrapper.ResizeMode = System.Windows.ResizeMode.NoResize;

            googleMapWrapper.Show();
            googleMapWrapper.eMapUpdated += new EventHandler<EventArgs>(googleMapWrapper_eMapUpdated);
            googleMapWrapper.eTileLoadCompleted += new EventHandler<EventArgs>(googleMapWrapper_eTileLoadCompleted);
            // Subscribed only after the wrapper exists, because the handler dereferences it.
            SizeChanged += new SizeChangedEventHandler(GoogleMapControl_SizeChanged);

            return true;
        }
        public void SetLanguage(GMapLanguageType language)
        {
            if (googleMapWrapper != null)
            {
                // Changes a shared static setting before reloading, so it affects every map that
                // reads GMapConstSet.
                GMapConstSet.LanguageType = language;
                googleMapWrapper.ReloadMap();
            }
        }

        /// <summary>
        /// Draws a fresh capture of the browser window at its own pixel size each time WPF renders;
        /// failures are logged and base rendering still runs in finally.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            try
            {
                if (googleMapWrapper != null)
                {
                    using (System.Drawing.Image printWindowImg = screenCapture.PrintWindow(googleMapWrapper.browser.Handle))
                    {
                        if (printWindowImg != null)
                        {
                            ImageSource imageSource = Win32APIUtil.GetImageStream(printWindowImg);
                            if (imageSource != null)
                            {
                                drawingContext.DrawImage(imageSource, new Rect(0, 0, printWindowImg.Size.Width, printWindowImg.Size.Height));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.OutputDebugString(LOG_TYPE.LOG_ERROR, null, "***** GoogleMapViewerMan.Controls.GoogleMapControl.OnRender" + ex.ToString(), SUB_LOG_TYPE.STABILITY);
            }
            finally
            {
                base.OnRender(drawingContext);
            }
        }

        public void CodeAddress(string address)
        {
            googleMapWrapper.CodeAddress(address);
        }

        public Point FromLatLngToLocal(PointLatLng pointLatLng)
        {
            return googleMapWrapper.FromLatLngToLocal(pointLatLng);
        }

        public PointLatLng FromLocalToLatLng(Point point)
        {
            return googleMapWrapper.FromLocalToLatLng(point);
        }

        public PointLatLng FromLocalToLatLng(double x, double y)
        {
            Point tempPoint = new Point(x, y);
            return googleMapWrapper.FromLocalToLatLng(tempPoint);
        }

        public PointLatLng FromLocalToLatLng(int x, int y)
        {
            Point tempPoint = new Point(x, y);
            return googleMapWrapper.FromLocalToLatLng(tempPoint);
        }

        public void ChangeGoogleMapType(GoogleMapType googleMapType)
        {
            googleMapWrapper.ChangeGoogleMapType(googleMapType);
        }

        /// <summary>
        /// The raw wheel delta is forwarded without scaling.
        /// </summary>
        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            googleMapWrapper.OnMouseWheel(e.Delta);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            //check if ctrl keyboard button was pressed
            bool isKeyboardCtrlPressed = false;
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                isKeyboardCtrlPressed = true;
            }

            bool proceedPanning = false;
            // With UseCtrlKeyWhenPanning false, a Ctrl+click does not pan, which leaves Ctrl+click
            // to other handlers.
            if (UseCtrlKeyWhenPanning == false && isKeyboardCtrlPressed == false)
            {
                proceedPanning = true;
            }
            else if (UseCtrlKeyWhenPanning == true)
            {
                if (isKeyboardCtrlPressed == true)
                {
                    proceedPanning = true;
                }

            }

            CommonLib.DebugView.Trace(3, "[tracer25] GoogleMapControl ProceedPanning = {0}", proceedPanning);

            if (proceedPanning == false)
            {
                return;
            }

            e.Handled = true;
            isMouseDown = true;

            mouseDownPoint = e.GetPosition(this);
            // Marks the event handled and captures the mouse so moves and the release still arrive
            // here when the pointer leaves the control.
            googleMapWrapper.OnMouseDown();

            GMapMessenger.Instance.NotifyGMapClicked();

            Mouse.Capture(this);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (isMouseDown == false)
            {
                return;
            }

            // The gap is the total offset from the button-down point, not the change since the
            // last move. Example: down at (100,100), now at (130,90), gives (30,-10).
            Point curPos = e.GetPosition(this);
            double gapX = curPos.X - mouseDownPoint.X;
            double gapY = curPos.Y - mouseDownPoint.Y;

            CommonLib.DebugView.Trace(1, "[tracer02] GapX = {0}, GapY = {1}", gapX, gapY);

            googleMapWrapper.OnMouseMove(gapX, gapY);
            e.Handled = true;
        }

        /// <summary>
        /// Runs on every left release, even when no pan started, so the wrapper's OnMouseUp can be
        /// called without a matching OnMouseDown.
        /// </summary>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            isMouseDown = false;
            Mouse.Capture(null);
            mouseDownPoint = new Point();
            googleMapWrapper.OnMouseUp();
            e.Handled = true;
        }

        private void googleMapWrapper_eMapUpdated(object sender, EventArgs e)
        {
            // Invalidating makes WPF call OnRender again, which recaptures the updated browser
            // image before subscribers are told.
            InvalidateVisual();
            if (eMapUpdated != null)
            {
                eMapUpdated(this, e);
            }
        }

        private void googleMapWrapper_eTileLoadCompleted(object sender, EventArgs e)
        {
            InvalidateVisual();
            if (eTileLoadCompleted != null)
            {
                eTileLoadCompleted(this, e);
            }
        }

        /// <summary>
        /// Returns the wrapper's current IconPointX and IconPointY.
        /// </summary>
        public Point GetObjectPoint(string id)
        {
            return new Point(googleMapWrapper.IconPointX, googleMapWrapper.IconPointY);
        }

        /// <summary>
        /// Unsubscribing with new delegate instances works because delegates compare equal by
        /// target and method. After this, the wrapper is null, so any later call that uses it
        /// throws.
        /// </summary>
        public void Dispose()
        {
            googleMapWrapper.Close();
            googleMapWrapper.eMapUpdated -= new EventHandler<EventArgs>(googleMapWrapper_eMapUpdated);
            googleMapWrapper.eTileLoadCompleted -= new EventHandler<EventArgs>(googleMapWrapper_eTileLoadCompleted);
            googleMapWrapper.Release();
            googleMapWrapper = null;
            SizeChanged -= new SizeChangedEventHandler(GoogleMapControl_SizeChanged);
        }
    }
}
