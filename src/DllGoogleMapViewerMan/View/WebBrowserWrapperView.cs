/*
 * Hosts a WPF WebBrowser inside a Window and drives a Google Maps page in it. The page comes from
 * an embedded HTML resource, with the license key and optional language spliced into its script
 * URL. .NET calls page functions through InvokeScript, and the page calls back into ScriptManager,
 * which forwards to MapUpdated, TileLoadCompleted and the geocoding handler. Pan and zoom requests
 * arrive through GMapMessenger events that CreateControl subscribes to and Release removes, so the
 * two calls must be paired. Script calls swallow exceptions and fall back to empty points, -1 or
 * no action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.Util;
using System.Windows.Controls;
using System.Runtime.InteropServices;
using DllGoogleMapViewerMan.EventArguments;
using System.Windows;
using System.Windows.Interop;
using System.Reflection;

namespace DllGoogleMapViewerMan.View
{
    public class WebBrowserWrapperView : Window
    {
        public event EventHandler<EventArgs> eMapUpdated;
        public event EventHandler<EventArgs> eTileLoadCompleted;

        /// <summary>
        /// Set by InitBrowser and cleared by Release. After Release, the script-calling members end
        /// up in their catch blocks and return defaults.
        /// </summary>
        public WebBrowser browser;

        /// <summary>
        /// ReloadMap sets this state and TileLoadCompleted consumes it once, to restore the center
        /// and zoom the page had before the reload.
        /// </summary>
        private bool mustApplySavedPositionAndZoom;
        private PointLatLng savedPosition = new PointLatLng();
        private int savedZoom;

        /// <summary>
        /// The pixel position from the page's GetPixelPosition reply, shifted up and left by half
        /// of a 55-pixel icon. MapUpdated updates it just before eMapUpdated fires.
        /// </summary>
        public int IconPointX;
        public int IconPointY;

        /// <summary>
        /// The getter reads the center from the page as a "lat,lng" string and parses it with
        /// invariant culture. A failed call, a null reply or fewer than two numbers gives a default
        /// PointLatLng. The setter passes both coordinates to SetCenterPosition as strings and
        /// ignores any failure.
        /// </summary>
        public PointLatLng Position
        {
            get 
            {
                object backObject = null;

                try
                {
                    backObject = browser.InvokeScript("GetCenterPosition");
                    if (backObject == null)
                    {
                        return new PointLatLng();
                    }
                }
                catch
                {
                }
                

                if (backObject == null)
                {
                    return new PointLatLng();
                }

                List<double> points = GMapJavaScriptResultParser.ParseDouble(backObject.ToString(), ',');
                if (points.Count < 2)
                {
                    return new PointLatLng();
                }
                    
                return new PointLatLng(points[0], points[1]);
            }
            set 
            {
                try
                {
                    browser.InvokeScript("SetCenterPosition", new object[] { value.Lat.ToString(), value.Lng.ToString() });
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// The getter returns -1 when the script call fails, returns null or returns text that is
        /// not an integer, so -1 means the zoom is unknown. The setter changes the level and then
        /// notifies the messenger with the level read back from the page, not the value requested.
        /// </summary>
        public int CurrentZoom
        {
            get
            {
                int result = -1;

                try
                {
                    object zoom = browser.InvokeScript("GetCurrentZoom");
                    if (zoom == null)
                    {
                        return -1;
                    }

                    if (int.TryParse(zoom.ToString(), out result) == false)
                    {
                        return -1;
                    }

                    return result;
                }
                catch
                {
                    return result;
                }
            }
            set
            {
                try
                {
                    browser.InvokeScript("SetCurrentZoom", new object[] { value.ToString() });
                    GMapMessenger.Instance.NotifyGMapZoom(this.CurrentZoom);
                }
                catch 
                {
                }               
            }
        }

        public WebBrowserWrapperView()
        {
            
        }

        /// <summary>
        /// Hooks the window's own events first, then builds the browser. It subscribes to the
        /// messenger only when that succeeds, so a false result leaves no messenger handlers
        /// attached. Each call adds another set of handlers.
        /// </summary>
        public bool CreateControl()
        {
            this.SizeChanged += new SizeChangedEventHandler(WebBrowserWrapperView_SizeChanged);
            this.Loaded += new RoutedEventHandler(GoogleMapWrapper_Loaded);

            bool bResult = InitBrowser();
            if (bResult == false)
            {
                return false;
            }

            GMapMessenger.Instance.eGMapPan += new EventHandler<GMapPanEventArgs>(Instance_eGMapPan);
            GMapMessenger.Instance.eGMapZoom += new EventHandler<GMapZoomEventArgs>(Instance_eGMapZoom);
            GMapMessenger.Instance.eGMapZoomLevel += new EventHandler<GMapZoomLevelEventArgs>(Instance_eGMapZoomLevel);
            GMapMessenger.Instance.eGMapLicenseKeyChanged += new EventHandler<GMapLicenseKeyChangedEventArgs>(Instance_eGMapLicenseKeyChanged);

            return true;
        }

        /// <summary>
        /// Removing handlers with newly built delegates works because delegate equality compares
        /// target and method. ObjectForScripting is cleared before Dispose, which drops the
        /// browser's reference to the ScriptManager.
        /// </summary>
        public void Release()
        {
            this.SizeChanged -= new SizeChangedEventHandler(WebBrowserWrapperView_SizeChanged);
            this.Loaded -= new RoutedEventHandler(GoogleMapWrapper_Loaded);

            GMapMessenger.Instance.eGMapPan -= new EventHandler<GMapPanEventArgs>(Instance_eGMapPan);
            GMapMessenger.Instance.eGMapZoom -= new EventHandler<GMapZoomEventArgs>(Instance_eGMapZoom);
            GMapMessenger.Instance.eGMapZoomLevel -= new EventHandler<GMapZoomLevelEventArgs>(Instance_eGMapZoomLevel);
            GMapMessenger.Instance.eGMapLicenseKeyChanged -= new EventHandler<GMapLicenseKeyChangedEventArgs>(Instance_eGMapLicenseKeyChanged);


            if (browser != null)
            {
                browser.ObjectForScripting = null; 
                browser.Dispose();
                browser = null;
            }
        }

        /// <summary>
        /// Stores the new key globally and reloads the page so that its script URL carries the new
        /// key.
        /// </summary>
        private void Instance_eGMapLicenseKeyChanged(object sender, GMapLicenseKeyChangedEventArgs e)
        {
            GMapConstSet.LicenseKey = e.LicenseKey;
            ReloadMap();
        }

        /// <summary>
        /// Rebuilds the page HTML with the current key and language; if that fails, the current
        /// page stays. Position and zoom are captured before navigating, and TileLoadCompleted puts
        /// them back once the new page reports its tiles loaded.
        /// </summary>
        public void ReloadMap()
        {
            if (browser == null)
            {
                return;
            }

            string html = GetGoogleMapHtmlData();
            if (string.IsNullOrWhiteSpace(html))
            {
                return;
            }

            savedPosition = this.Position;
            savedZoom = this.CurrentZoom;
            mustApplySavedPositionAndZoom = true;

            browser.NavigateToString(html);
        }

        /// <summary>
        /// Center requests are dropped here, so only the eight directions reach Pan.
        /// </summary>
        private void Instance_eGMapPan(object sender, GMapPanEventArgs e)
        {
            if (e.PanType == GoogleMapPanType.Center)
            {
                return;
            }
            Pan(e.PanType, e.DistanceLat, e.DistanceLng);
        }

        private void Instance_eGMapZoom(object sender, GMapZoomEventArgs e)
        {
            Zoom(e.ZoomType);
        }

        private void Instance_eGMapZoomLevel(object sender, GMapZoomLevelEventArgs e)
        {
            Zoom(e.ZoomLevel);
        }

        /// <summary>
        /// Runs on Loaded because it needs the window handle. It reads the window long at index
        /// -20, sets bit 128 and writes the value back.
        /// </summary>
        private void GoogleMapWrapper_Loaded(object sender, RoutedEventArgs e)
        {
            WindowInteropHelper helper = new WindowInteropHelper(this);
            int nCurrentStyle = (int)Win32APIUtil.GetWindowLong(helper.Handle, -20);
            nCurrentStyle |= 128;
            Win32APIUtil.SetWindowLong(helper.Handle, -20, (IntPtr)nCurrentStyle);
        }

        private void WebBrowserWrapperView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (browser != null)
            {
                browser.Width = this.Width;
                browser.Height = this.Height;
            }
        }

        /// <summary>
        /// The license check comes first. With no key, or with no Cap_Mapview_Google activation, it
        /// shows a topmost warning dialog and returns false without creating a browser. Otherwise
        /// it loads the page, makes the browser the window content and attaches ScriptManager as
        /// the object the page script can call.
        /// </summary>
        private bool InitBrowser()
        {
            if (CheckLicense() == false)
            {
                CommonMessageForms.OneBtnForm oneBtnForm = new CommonMessageForms.OneBtnForm(CommonLib.Language.GetInstance().
                    GetText("IDS_CMS_WARNING"),CommonMessageForms.MSG_IMAGE_TYPE.e_Warning_blk, 0u);
                oneBtnForm.TopMost = true;
                oneBtnForm.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_MSG_CONFIRM_SETTING");
                oneBtnForm.ShowDialog();
                oneBtnForm.Dispose();
                oneBtnForm = null;
                return false;
            }

            browser = new WebBrowser();
            browser.Width = this.Width;
            browser.Height = this.Height;

            string htmlData = GetGoogleMapHtmlData();
            if (string.IsNullOrWhiteSpace(htmlData))
            {
                return false;
            }

            browser.NavigateToString(htmlData);
            this.Content = browser;
            browser.ObjectForScripting = new ScriptManager(this);

            HideScriptErrors(this.browser, true);

            return true;
        }

        /// <summary>
        /// Sets the Silent property on the browser's underlying ActiveX object, reached through a
        /// non-public field, so that script errors do not show dialogs. If the field does not
        /// exist, nothing happens; if it exists but holds null, the call is retried when the
        /// browser raises Loaded.
        /// </summary>
        public void HideScriptErrors(WebBrowser wb, bool hide)
        {
            FieldInfo fld = typeof(WebBrowser).GetField("_axIWebBrowser2", BindingFlags.Instance | BindingFlags.NonPublic);
            if (fld == null)
            {
                return;
            }

            object obj = fld.GetValue(wb);
            if (obj == null)
            {
                wb.Loaded += new RoutedEventHandler((object o,RoutedEventArgs s) =>
                {
                    this.HideScriptErrors(wb, hide);
                });
                return;
            }
            obj.GetType().InvokeMember("Silent", BindingFlags.SetProperty, null, obj, new object[] { hide });
        }
		
		/// <summary>
		/// Splices the license key into the page's script URL. The marker is found
		/// case-insensitively, using an upper-cased copy. Everything from after key= up to the next
		/// &amp; is replaced by GMapConstSet.LicenseKey, so ...js?key=old&amp;v=3"&gt; with key NEW
		/// becomes ...js?key=NEW&amp;v=3"&gt;. With LanguageType ko, &amp;language=ko is then
		/// inserted before the closing quote. A missing marker, &amp; or closing "&gt; returns an
		/// empty string, which callers treat as failure.
		/// </summary>
		private string GetGoogleMapHtmlData()
        {
            string googleUrl = "src=\"http://maps.googleapis.com/maps/api/js?key=";

            string htmlData = Properties.Resources.GoogleMap;

            string googleUrlUpper = htmlData.ToUpper();

            int licenseKeyIndex = googleUrlUpper.IndexOf(googleUrl.ToUpper());
            if (licenseKeyIndex < 0)
            {
                return string.Empty;
            }

            licenseKeyIndex += googleUrl.Length;

            int nextUrlKeyIndex = googleUrlUpper.IndexOf("&", licenseKeyIndex);
            if (nextUrlKeyIndex < 0)
            {
                return string.Empty;
            }

            string removedGoogleMapKey = htmlData.Remove(licenseKeyIndex, nextUrlKeyIndex - licenseKeyIndex);
            string resultData = removedGoogleMapKey.Insert(licenseKeyIndex, GMapConstSet.LicenseKey);

            if (GMapConstSet.LanguageType != GMapLanguageType.DEFAULT)
            {
                int langIndex = resultData.IndexOf("\">", nextUrlKeyIndex);
                if (langIndex < 0)
                {
                    return string.Empty;
                }

                resultData = resultData.Insert(langIndex,"&language=" + GMapConstSet.LanguageType.ToString());
            }

            return resultData;
        }

        /// <summary>
        /// Both the key and the activation must pass; if either fails, InitBrowser shows its
        /// warning.
        /// </summary>
        private bool CheckLicense()
        {
            if (string.IsNullOrWhiteSpace(GMapConstSet.LicenseKey))
            {
                return false;
            }

            if (CommonLib.LicenseHandler.CheckActivation(CommonLib.LICENSE_CAP.Cap_Mapview_Google) == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Asks the page to geocode the address; the page reports results through
        /// ScriptManager.CallForm_GeocodingResult.
        /// </summary>
        public void CodeAddress(string address)
        {
            try
            {
                browser.InvokeScript("CodeAddress", new object[] { address });
            }
            catch
            {
            }
        }

        /// <summary>
        /// Converts a coordinate to a pixel point using the page's FromLatLngToLocal, parsing its
        /// "x,y" reply. Any failure yields (0,0), which cannot be told apart from a real top-left
        /// point.
        /// </summary>
        public Point FromLatLngToLocal(PointLatLng pointLatLng)
        {
            object backObject = null;

            try
            {
                backObject = browser.InvokeScript("FromLatLngToLocal", new object[] { pointLatLng.Lat, pointLatLng.Lng });
            }
            catch (Exception)
            {
                return new Point(0,0);
            }

            if (backObject == null)
            {
                return new Point(0,0);
            }

            List<double> points = GMapJavaScriptResultParser.ParseDouble(backObject.ToString(), ',');
            if (points.Count < 2)
            {
                return new Point(0, 0);
            }

            return new Point(points[0], points[1]);
        }

        /// <summary>
        /// The reverse of FromLatLngToLocal; any failure gives a default PointLatLng.
        /// </summary>
        public PointLatLng FromLocalToLatLng(Point point)
        {
            object backObject = null;

            try
            {
                backObject = browser.InvokeScript("FromLocalToLatLng", new object[] { point.X, point.Y });
            }
            catch
            {
                return new PointLatLng();
            }

            if (backObject == null)
            {
                return new PointLatLng();
            }

            List<double> points = GMapJavaScriptResultParser.ParseDouble(backObject.ToString(), ',');
            if (points.Count < 2)
            {
                return new PointLatLng();
            }

            return new PointLatLng(points[0], points[1]);
        }

        /// <summary>
        /// Sends the enum member name, for example Hybrid, to the page script.
        /// </summary>
        public void ChangeGoogleMapType(GoogleMapType googleMapType)
        {
            try
            {
                browser.InvokeScript("ChangeGoogleMapType", new object[] { googleMapType.ToString() });
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Called when the page reports its tiles loaded. After a ReloadMap, it restores the saved
        /// center and zoom exactly once, clearing the flag first so later tile loads do not repeat
        /// the restore. It then raises eTileLoadCompleted.
        /// </summary>
        public void TileLoadCompleted()
        {
            if (mustApplySavedPositionAndZoom)
            {
                mustApplySavedPositionAndZoom = false;
                this.Position = savedPosition;
                this.CurrentZoom = savedZoom;
            }

            if (eTileLoadCompleted != null)
            {
                eTileLoadCompleted(this, new EventArgs());
            }            
        }

        /// <summary>
        /// Turns the page's newline- and pipe-separated geocoder text into result items and passes
        /// them to the messenger. An empty reply gives an empty list, which is still broadcast.
        /// </summary>
        public void CallForm_GeocodingResult(string geocoderResult)
        {
            List<GMapGeocoderResultItem> result = GMapJavaScriptResultParser.ParseGeocoderResult(geocoderResult);

            GMapMessenger.Instance.NotifyGMapGeocoderResultReceived(result);
        }

        /// <summary>
        /// Asks the page's GetPixelPosition for a point, passing the literal argument "id", and
        /// stores its top-left corner for a 55-pixel square centred on that point. A reply of
        /// "300.7,200.2" gives (int)300.7 - 27 = 273 and 200 - 27 = 173, since 55/2 is 27 in
        /// integer math. A failed call, null reply, missing comma or unparsable number returns
        /// without changing the fields or raising eMapUpdated.
        /// </summary>
        public void MapUpdated()
        {
            object backObject = null;

            try
            {
                if (browser == null)
                {
                    return;
                }

                backObject = browser.InvokeScript("GetPixelPosition", new object[] { "id" });
                if (backObject == null)
                {
                    return;
                }
            }
            catch
            {
            }

            if (backObject == null)
            {
                return;
            }

            string strPoints = backObject.ToString();
            string[] strSplitPoints = strPoints.Split(new char[] { ',' });
            if (strSplitPoints.Length < 2)
            {
                return;
            }

            double X = 0.0;
            double Y = 0.0;

            if (double.TryParse(strSplitPoints[0], out X) == false)
            {
                return;
            }

            if (double.TryParse(strSplitPoints[1], out Y) == false)
            {
                return;
            }

            int iconSizeX = 55;
            int iconSizeY = 55;

            IconPointX = (int)X - (iconSizeX / 2);
            IconPointY = (int)Y - (iconSizeY / 2);

            if (eMapUpdated != null)
            {
                eMapUpdated(this, new EventArgs());
            }
            

            backObject = null;
            strSplitPoints = null;
        }

        /// <summary>
        /// Any value other than ZoomIn or ZoomOut sends nothing, but the messenger is still
        /// notified with the current zoom.
        /// </summary>
        public void Zoom(GoogleMapZoomType zoomType)
        {
            try
            {
                if (zoomType == GoogleMapZoomType.ZoomIn)
                {
                    browser.InvokeScript("Zoom", new object[] { "ZoomIn" });
                }
                else if (zoomType == GoogleMapZoomType.ZoomOut)
                {
                    browser.InvokeScript("Zoom", new object[] { "ZoomOut" });
                }

                GMapMessenger.Instance.NotifyGMapZoom(this.CurrentZoom);
            }
            catch
            {
            }  
        }

        /// <summary>
        /// Does nothing when the page already reports this level, skipping both the script call and
        /// the notification. An unknown zoom of -1 never matches a non-negative level, so in that
        /// case the call goes ahead.
        /// </summary>
        public void Zoom(int zoomLevel)
        {
            if (this.CurrentZoom == zoomLevel)
            {
                return;
            }

            try
            {
                browser.InvokeScript("ZoomLevel", new object[] { zoomLevel });
                GMapMessenger.Instance.NotifyGMapZoom(this.CurrentZoom);
            }
            catch 
            {
            }
        }

        /// <summary>
        /// The script receives the direction as "Pan" plus the member name (LeftUp becomes
        /// PanLeftUp), together with both distances.
        /// </summary>
        public void Pan(GoogleMapPanType panType, double distanceLat, double distanceLng)
        {
            try
            {
                string panTypeText = "Pan" + panType.ToString(); 
                browser.InvokeScript("Pan", new object[] { panTypeText, distanceLat, distanceLng });
            }
            catch
            {
            }            
        }

        /// <summary>
        /// winform 인스턴스의 OnMouseWheel 하고 이벤트 연결하지 마시오
        /// </summary>
        /// <param name="delta">마우스 휠값</param>
        public void OnMouseWheel(int delta)
        {
            // A negative delta zooms out, a positive delta zooms in and zero changes nothing. In
            // every case, the messenger is notified with the zoom read back from the page.
            try
            {
                if (delta < 0)// Wheel 을 밑으로
                {
                    CommonLib.DebugView.Trace(1, "[mapTrace10] 0보다 작음 !!");
                    browser.InvokeScript("Zoom", new object[] { "ZoomOut" });
                }
                else if (delta > 0)
                {
                    CommonLib.DebugView.Trace(1, "[mapTrace10] 0보다 큼 !!");
                    browser.InvokeScript("Zoom", new object[] { "ZoomIn" });
                }
                GMapMessenger.Instance.NotifyGMapZoom(this.CurrentZoom);
            }
            catch
            {
            }            
        }

        /// <summary>
        /// Dragging is a three-step sequence: StartDrag on press, Drag with pixel offsets on each
        /// move, and EndDrag on release.
        /// </summary>
        public void OnMouseDown()
        {
            try
            {
                browser.InvokeScript("StartDrag");
            }
            catch
            {
            }            
        }

        public void OnMouseMove(double gapX, double gapY)
        {
            try
            {
                // The offsets are truncated toward zero, so a move of less than one pixel sends 0.
                browser.InvokeScript("Drag", new object[] { (int)gapX, (int)gapY });
            }
            catch
            {
            }            
        }

        public void OnMouseUp()
        {
            try
            {
                browser.InvokeScript("EndDrag");
            }
            catch
            {
            }            
        }
    }

    /// <summary>
    /// Exposed to COM so the browser can hand it to the page script as its scripting object; the
    /// page calls its public methods by name. A 500 ms DispatcherTimer, started when tiles load,
    /// calls MapUpdated on the next two ticks and stops on the third.
    /// </summary>
    [ComVisible(true)]
    public class ScriptManager
    {
        private WebBrowserWrapperView control;
        private System.Windows.Threading.DispatcherTimer timer;
        private int timerTickCount;
        /// <summary>
        /// With a maximum of 2, MapUpdated runs at about 500 ms and 1000 ms, and the third tick
        /// stops the timer and resets the count.
        /// </summary>
        private int timerTickMaxCount = 2;

        public ScriptManager(WebBrowserWrapperView control)
        {
            this.control = control;

            timer = new System.Windows.Threading.DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(500);
            timer.Tick += new EventHandler(timer_Tick);
        }

        void timer_Tick(object sender, EventArgs e)
        {
            this.timerTickCount++;
            if (this.timerTickCount > this.timerTickMaxCount)
            {
                StopTimer();
                return;
            }

            this.control.MapUpdated();
            
            CommonLib.DebugView.Trace(1, "[mapTrace11] TimerTick() Count = {0}", this.timerTickCount);
        }

        /// <summary>
        /// Resetting the count gives each tiles-loaded report a fresh two-tick run.
        /// </summary>
        private void StartTimer()
        {
            this.timerTickCount = 0;
            this.timer.Start();
        }

        private void StopTimer()
        {
            this.timerTickCount = 0;
            this.timer.Stop();
        }

        //자바스크립트에서 호출하는 this 와 바인드도니 함수 이름은 동일해야한다
        public void CallForm(object msg)
        {
            // Shows whatever text the page sends in a message box. msg must not be null, because
            // ToString is called on it.
            MessageBox.Show(msg.ToString());
        }

        public void CallForm_GeocodingResult(object result)
        {
            control.CallForm_GeocodingResult(result.ToString());
        }

        public void CallForm_MapUpdated()
        {
            control.MapUpdated();
        }

        /// <summary>
        /// The zoom, bounds and idle reports all just refresh the icon position through MapUpdated;
        /// they differ only in their trace level.
        /// </summary>
        public void CallForm_ZoomChanged()
        {
            CommonLib.DebugView.Trace(1, "[mapTrace01] CallForm_ZoomChanged() !!");
            control.MapUpdated();
        }

        public void CallForm_BoundsChanged()
        {
            CommonLib.DebugView.Trace(2, "[mapTrace01] CallForm_BoundsChanged() !!");
            control.MapUpdated();
        }

        /// <summary>
        /// Restores any saved view and raises eTileLoadCompleted first, then starts the timer so
        /// that MapUpdated runs twice more afterwards.
        /// </summary>
        public void CallForm_TilesLoaded()
        {
            CommonLib.DebugView.Trace(3, "[mapTrace01] CallForm_TilesLoaded() !!");
            control.TileLoadCompleted();
            StartTimer();
        }
        public void CallForm_Idle()
        {
            CommonLib.DebugView.Trace(4, "[mapTrace01] CallForm_Idle() !!");
            control.MapUpdated();
        }
        public void CallTrace(object msg)
        {
            CommonLib.DebugView.Trace(1, "[mapTrace10] {0}", msg.ToString());
        }
    }
}
