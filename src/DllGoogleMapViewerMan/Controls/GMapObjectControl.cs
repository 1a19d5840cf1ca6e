/*
 * Puts a map object on a WPF canvas over a GoogleMapControl and keeps it placed by geographic
 * coordinates. Its geometry is a CenterLatLng and a BoundLatLng (the bottom-right corner).
 * UpdateGMapObjectRect turns these into Canvas position and size, and the ForceMove overloads and
 * Modify turn pixel rectangles back into them. Mouse handlers drive selection and dragging: each
 * press, drag or release is sent to GMapMessenger as a notification. In building edit mode a drag
 * that ends outside the floor polygon is rolled back. Setting the device status, alarm or intercom
 * properties calls a virtual hook that subclasses use to restyle themselves.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using CommonLib.Control;
using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.Controls.LayerControls;
using DllGoogleMapViewerMan.EventArguments;
using DllGoogleMapViewerMan.Model;
using DllGoogleMapViewerMan.Util;
using System;

namespace DllGoogleMapViewerMan.Controls
{
    public partial class GMapObjectControl : UserControl
    {
        #region Res. of Resize

        private GMapObjectType gmapObjectType;

        /// <summary>
        /// Starts from the shared image path constant; protected so derived controls can read or
        /// change it.
        /// </summary>
        protected string iconDirPath = GMapConstSet.GMapImagePath;

        private bool alarmStatusOn;
        /// <summary>
        /// Starts as Connected, so the status helpers below show the normal look until a status is
        /// assigned.
        /// </summary>
        private GMapDeviceStatus deviceStatus = GMapDeviceStatus.Connected;

        private INTERCOM_STATUS intercomStatus;

        // move
        protected Point mouseDownPoint = new Point();

        /// <summary>
        /// Position and size of the dragged element, in gmapControl pixels, taken when the drag
        /// starts; reset to an empty Rect on release.
        /// </summary>
        protected Rect mouseDownRect = new Rect();
        protected GoogleMapControl gmapControl;
        private PointLatLng centerLatLng;

        // bound of shape
        public PointLatLng BoundLatLng;

        // flag of selection
        private bool isSelected;


        public Log eventLog;
        /// <summary>
        /// Snapshots taken when a drag starts so EndMove can roll the object back if it was dropped
        /// outside its floor polygon.
        /// </summary>
        private PointLatLng m_beforeCenter = PointLatLng.Empty;
        private PointLatLng m_beforeBound = PointLatLng.Empty;
        private Rect m_beforeRect = Rect.Empty;

        #endregion Res. of Resize


        #region Prop.

        public GMapObject GMapObject { get; protected set; }

        public GMapUIObject GMapUIObject
        {
            // Null when the model object is not a GMapUIObject; callers below check for null
            // before using pinned size, lock or visibility.
            get { return GMapObject as GMapUIObject; }
        }

        public GMapObjectType GMapObjectType
        {
            get { return gmapObjectType; }
            set { gmapObjectType = value; }
        }

        public GMapDeviceStatus DeviceStatus
        {
            get { return deviceStatus; }

            set
            {
                // The hook runs only on a real change, so setting the same status again does no
                // restyling.
                if (deviceStatus != value)
                {
                    deviceStatus = value;
                    HandleDeviceStatusUpdated();
                }
            }
        }

        public bool AlarmStatusOn
        {
            get { return alarmStatusOn; }

            set
            {
                if (alarmStatusOn != value)
                {
                    alarmStatusOn = value;
                    HandleDeviceStatusUpdated();
                }
            }
        }

        public INTERCOM_STATUS IntercomStatus
        {
            get { return intercomStatus; }

            set
            {
                if (intercomStatus != value)
                {
                    intercomStatus = value;
                    HandleDeviceStatusUpdated();
                }
            }
        }

        public string ID
        {
            // Reads and writes the model directly, so GMapObject must not be null here.
            get { return GMapObject.ID; }
            set { GMapObject.ID = value; }
        }

        public string ParentID
        {
            get { return GMapObject.ParentID; }
        }

        public string NameExt
        {
            get
            {
                return GMapObject.Name;
            }

            set
            {
                GMapObject.Name = value;
            }
        }

        public string Description
        {
            get { return GMapObject.Description; }
            set { GMapObject.Description = value; }
        }

        public PointLatLng CenterLatLng
        {
            get { return centerLatLng; }

            set
            {
                centerLatLng = value;

                // For icons the new center is also copied onto the GMapIcon model, so the model
                // follows moves made through this property. Other object types keep the center
                // only in this control.
                if (gmapObjectType == GMapObjectType.Icon)
                {
                    var iconControl = GMapObject as GMapIcon;

                    if (iconControl != null)
                        iconControl.CenterLatLng = value;
                }
            }
        }

        public bool IsSelected
        {
            get { return isSelected; }

            set
            {
                if (isSelected != value)
                {
                    isSelected = value;
                    // Sent only when the value flips, so repeated Select calls on a selected
                    // object produce one notification.
                    GMapMessenger.Instance.NotifyGMapObjectSelectionChanged(
                        ID);
                }
            }
        }

        public bool IsLocked
        {
            get
            {
                var _obj = GMapObject as GMapUIObject;
                // Objects that are not GMapUIObjects count as unlocked, and setting IsLocked on
                // them does nothing.
                return (_obj != null && _obj.IsLocked);
            }


            set
            {
                var _obj = GMapObject as GMapUIObject;
                if (_obj != null) _obj.IsLocked = value;
            }
        }

        #endregion Prop.

        #region ctor

        public GMapObjectControl(GoogleMapControl gmapControl, GMapObject gmapObject)
        {
            this.gmapControl = gmapControl;
            GMapObject = gmapObject;

            // Names are copied only when the model has a non-blank ID; otherwise Name and NameExt
            // keep their defaults.
            if (!string.IsNullOrWhiteSpace(gmapObject.ID))
            {
                this.ID = gmapObject.ID;
                try
                {
                    // ToString throws on a null model name, and WPF throws for a string it will
                    // not accept as an element Name. In either case the catch leaves Name empty
                    // but still stores the raw model name in NameExt.
                    Name = gmapObject.Name.ToString();
                    NameExt = gmapObject.Name.ToString();
                }
                catch
                {
                    Name = string.Empty;
                    NameExt = gmapObject.Name;
                }
            }
            if (GMapUIObject != null)
            {
                // A pinned size of NaN is replaced with the default icon size, so GetLocalRect and
                // UpdateGMapObjectRect never give a pinned object a NaN size.
                if (Double.IsNaN(GMapUIObject.PinnedWidth))
                {
                    GMapUIObject.PinnedWidth = GMapConstSet.IconObjectDefaultWidth;
                }

                if (Double.IsNaN(GMapUIObject.PinnedHeight))
                {
                    GMapUIObject.PinnedHeight = GMapConstSet.IconObjectDefaultHeight;
                }
            }


            // A new control starts selected, which raises a selection-changed notification for its
            // ID during construction.
            IsSelected = true;
            CreateResizeUI();

            var _obj = GMapObject as GMapUIObject;
            if (_obj != null)
            {
                // Initial visibility follows the model's IsVisible flag; a non-UI model keeps
                // WPF's default visibility.
                if (_obj.IsVisible)
                {
                    this.Visibility = Visibility.Visible;
                }
                else
                {
                    this.Visibility = Visibility.Collapsed;
                }
            }
        }

        #endregion ctor

        #region Event

        #region Parent Event

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            // The control itself is passed as the capture element, so the drag rectangle comes
            // from GetLocalRect.
            StartMove(e, this);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            Moving(e);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);

            EndMove(e);
        }

        #endregion Parent Event

        /// <summary>
        /// 마우스를 누르고 조금이라도 움직이면 이벤트가 발생한다.
        /// </summary>
        protected virtual void StartMove(MouseButtonEventArgs e, FrameworkElement mouseCaptureElement)
        {
            // Marked handled first, so a press on the object never falls through to the map. Ctrl
            // toggles selection and Shift adds to it; neither starts a drag. A plain press first
            // makes this the only selection if it was not already selected, then prepares a drag.
            e.Handled = true;

            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                if (this.IsSelected)
                {
                    Unselect();
                }
                else
                {
                    Select();
                }
            }
            else if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
            {
                Select();
            }
            else
            {
                if (!IsSelected)
                {
                    SelectOnlyMe();
                }

                // When moving is switched off globally, only a Console application may still drag,
                // and only unlocked objects.
                if (!GMapEnvironment.EnableGMapObjectMove)
                {
                    if (GMapConstSet.GMapApplicationType != GMapApplicationType.Console)
                        return;
                    if (IsLocked)
                        return;
                }

                // The Configuration Manager always clears the lock before a drag, so the Moving
                // check below cannot stop it there.
                if (GMapConstSet.GMapApplicationType == GMapApplicationType.ConfigurationManager)
                    IsLocked = false;

                isMouseDown = true;
                mouseDownPoint = e.GetPosition(gmapControl);

                if (mouseCaptureElement == this)
                {
                    // With a different capture element (a handle, for example), the rectangle is
                    // read from that element's Canvas position and its declared Width and Height
                    // instead.
                    mouseDownRect = GetLocalRect();
                }
                else
                {
                    mouseDownRect.X = Canvas.GetLeft(mouseCaptureElement);
                    mouseDownRect.Y = Canvas.GetTop(mouseCaptureElement);
                    mouseDownRect.Width = mouseCaptureElement.Width;
                    mouseDownRect.Height = mouseCaptureElement.Height;
                }

                //여러개 한번에 움직일때 설정함.
                GMapMessenger.Instance.NotifyGMapObjectStartMove();

                Mouse.Capture(mouseCaptureElement);

                // These snapshots must come after the lock and permission checks, so they are
                // taken only when a drag really starts.
                m_beforeCenter = this.CenterLatLng;
                m_beforeBound = this.BoundLatLng;
                m_beforeRect = this.GetLocalRect();
            }
        }

        protected virtual void Moving(MouseEventArgs e)
        {
            // Needs a prior StartMove to set the flag; moves without a press are ignored.
            if (!isMouseDown) return; // don't use bool IsMouseCatured { get { return Mouse.Captured == this; } }
            if (IsLocked)
                return;

            Point mouseMovingPoint = e.GetPosition(gmapControl);

            // The gap is measured from the press point, not the last move. Pressing at (100,100)
            // and moving to (130,90) gives gapX 30 and gapY -10.
            double gapX = mouseMovingPoint.X - mouseDownPoint.X;
            double gapY = mouseMovingPoint.Y - mouseDownPoint.Y;

            // This control is not moved here; the offset goes to the messenger so every selected
            // object can be moved by the same amount.
            GMapMessenger.Instance.NotifyGMapObjectMoving(gapX, gapY);

            e.Handled = true;
        }

        protected virtual void EndMove(MouseButtonEventArgs e)
        {
            // Runs on every left-button release, even when no drag was started, and clears the
            // drag state and mouse capture.
            GMapMessenger.Instance.NotifyGMapObjectEndMove();

            isMouseDown = false;
            Mouse.Capture(null);
            mouseDownPoint = new Point();
            mouseDownRect = new Rect();
            e.Handled = true;
            
            // In building edit mode the drop is checked against the parent floor layer. The
            // object's center is tested as (Lat, Lng) against that layer's polygon, rotated by its
            // angle.
            if (GMapConstSet.GMapEditMode == GMapEditMode.EditBuilding)
            {
                FloorLayerControl _flc = GMapLayerUtil.GetParentFollorLayerControl(this);

                if (_flc == null) return;

                Point[] _bldPts = _flc.GetPoints(_flc.m_dAngle);
                Point _ptGmapObject = new Point(centerLatLng.Lat, centerLatLng.Lng);
                Console.WriteLine(_ptGmapObject + " " + this.NameExt);
                var _bInside = GMapCommonUtil.PointInPolygon(_ptGmapObject.X, _ptGmapObject.Y, _bldPts);
                if (!_bInside)
                {
                    Console.WriteLine("건물 밖을 벗어남 22");
                    // Outside the polygon, the center, bound and canvas rectangle saved at
                    // StartMove are restored.
                    CenterLatLng = this.m_beforeCenter;
                    BoundLatLng = this.m_beforeBound;
                    ForceMove(m_beforeRect);
                }
            }
        }

        #endregion Event

        #region Method

        #region 강제로 이동
        
        /// <summary>
        /// 지도에 위치를 강제로 설정한다.
        /// </summary>
        /// <param name="newLeftTopPoint"></param>
        public virtual void ForceMove(Point newLeftTopPoint)
        {
            // Locked objects are fixed only in the Console application; in other application types
            // ForceMove still moves them.
            if (IsLocked && GMapConstSet.GMapApplicationType == GMapApplicationType.Console)
                return;

            Rect originRect = GetLocalRect();
            // The current size is kept and only the top-left corner moves. With corner (10.7,
            // 20.2) and size 40x30, the center is (30.7, 35.2) and becomes pixel (30, 35); the
            // bound (50.7, 50.2) becomes (50, 50), since the int casts truncate.
            var rect = new Rect()
            {
                X = newLeftTopPoint.X,
                Y = newLeftTopPoint.Y,
                Width = originRect.Width,
                Height = originRect.Height
            };

            var center = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            var bound = new Point(rect.Right, rect.Bottom);

            CenterLatLng = gmapControl.FromLocalToLatLng((int) center.X, (int) center.Y);
            BoundLatLng = gmapControl.FromLocalToLatLng((int) bound.X, (int) bound.Y);

            // Converting back to canvas coordinates snaps the control to the whole-pixel position
            // that was just stored.
            UpdateGMapObjectRect();

            Console.WriteLine("ForceMove(Point newLeftTopPoint) 수행 " + this.NameExt + " " + this.GetPoint());
        }

        public virtual void ForceMove(PointLatLng center)
        {
            if (IsLocked && GMapConstSet.GMapApplicationType == GMapApplicationType.Console)
                return;
            // Writes only the backing field, skipping the CenterLatLng setter, so an icon model's
            // center, BoundLatLng and the canvas position stay as they were.
            this.centerLatLng = center;
        }

        /// <summary>
        /// 지도에 Rect를 강제로 조정한다.
        /// </summary>
        /// <param name="newRect"></param>
        public virtual void ForceMove(Rect newRect)
        {
            if (IsLocked && GMapConstSet.GMapApplicationType == GMapApplicationType.Console)
                return;

            // The rectangle's center and bottom-right corner become CenterLatLng and BoundLatLng,
            // the pair that GetRect and UpdateGMapObjectRect later read back.
            var center = new Point(newRect.X + newRect.Width / 2, newRect.Y + newRect.Height / 2);
            var bound = new Point(newRect.Right, newRect.Bottom);

            CenterLatLng = gmapControl.FromLocalToLatLng((int) center.X, (int) center.Y);
            BoundLatLng = gmapControl.FromLocalToLatLng((int) bound.X, (int) bound.Y);

            UpdateGMapObjectRect();
        }

        /// <summary>
        /// 마우스를 처음 누른 시점부터 이동거리만큼 이동한다.
        /// </summary>
        /// <param name="mouseDownRect"></param>
        /// <param name="gapX"></param>
        /// <param name="gapY"></param>
        public virtual void ForceMove(Rect mouseDownRect, double gapX, double gapY)
        {
            if (IsLocked && GMapConstSet.GMapApplicationType == GMapApplicationType.Console)
                return;

            var width = mouseDownRect.Width;
            var height = mouseDownRect.Height;
            // Adds the drag offset to the rectangle recorded at press time rather than to the
            // current one, so rounding does not build up over many mouse moves.
            var x = mouseDownRect.X + gapX;
            var y = mouseDownRect.Y + gapY;

            var rect = new Rect()
            {
                X = x,
                Y = y,
                Width = width,
                Height = height
            };

            ForceMove(rect);
        }

        #endregion 강제로 이동

        /// <summary>
        /// 속성을 변경하는 메서드.
        /// </summary>
        /// <param name="gmapObject"></param>
        public virtual void Modify(GMapObject gmapObject)
        {
            var _obj = this.GMapObject as GMapUIObject;
            var _modObj = gmapObject as GMapUIObject;
            // Does nothing if either object is not a GMapUIObject, or if this control is locked,
            // whatever the application type.
            if (_obj == null || _modObj == null) return;
            if (IsLocked) return;


            _obj.ObjectX = _modObj.ObjectX;
            _obj.ObjectY = _modObj.ObjectY;
            _obj.ObjectWidth = _modObj.ObjectWidth;
            _obj.ObjectHeight = _modObj.ObjectHeight;
            // The pinned size is set to the new object size, so a pinned object keeps the edited
            // size when UpdateGMapObjectRect lays it out.
            _obj.PinnedWidth = _modObj.ObjectWidth;
            _obj.PinnedHeight = _modObj.ObjectHeight;

            // Model coordinates are treated as local map pixels. X 100, Y 40, width 20, height 10
            // give center (110, 45) and bound (120, 50) before conversion to latitude and
            // longitude.
            var center = new Point(_modObj.ObjectX + _modObj.ObjectWidth / 2,
                _modObj.ObjectY + _modObj.ObjectHeight / 2);
            var bound = new Point(_modObj.ObjectX + _modObj.ObjectWidth, _modObj.ObjectY + _modObj.ObjectHeight);

            CenterLatLng = gmapControl.FromLocalToLatLng((int) center.X, (int) center.Y);
            BoundLatLng = gmapControl.FromLocalToLatLng((int) bound.X, (int) bound.Y);

            UpdateGMapObjectRect();
        }

        #region 선택하기

        /// <summary>
        /// 선택하기
        /// </summary>
        public virtual void Select()
        {
            // In building edit mode only objects under a floor layer can be selected; others
            // ignore Select.
            if (GMapConstSet.GMapEditMode == GMapEditMode.EditBuilding)
            {
                if (GMapLayerUtil.ParentIsFloorLayerControl(this) == false)
                    return;
            }

            IsSelected = true;
        }

        /// <summary>
        /// 선택취소
        /// </summary>
        public virtual void Unselect()
        {
            IsSelected = false;
        }

        public virtual void SelectOnlyMe()
        {
            // Clears the selection everywhere through the messenger, then selects this object.
            GMapMessenger.Instance.ClearGMapObjectSelection();
            Select();
        }

        public virtual void AutoSelect(Rect trackerRect)
        {
            // Hidden or collapsed objects are skipped, so a rubber-band selection neither selects
            // nor unselects them.
            if (this.Visibility != Visibility.Visible) return;

            Rect originRect = GetLocalRect();
            // Any overlap counts, not full containment, and non-overlapping visible objects are
            // unselected.
            if (trackerRect.IntersectsWith(originRect))
            {
                Select();
            }
            else
            {
                Unselect();
            }
        }

        #endregion 선택하기

        #region 표시하기

        public virtual void Show()
        {
            Visibility = Visibility.Visible;
        }

        public virtual void Hide()
        {
            Visibility = Visibility.Collapsed;
        }


        public virtual void BlinkIcon(Log eventLog)
        {
        }

        public virtual void StopBlinkIcon()
        {
        }

        public virtual void ChangeVisible(bool isVisible)
        {
            var _obj = GMapObject as GMapUIObject;
            if (_obj != null)
            {
                // Returns early when the model already has this visibility, so the control is not
                // changed again.
                if (_obj.IsVisible == isVisible)
                    return;
                _obj.IsVisible = isVisible;
                if (isVisible)
                {
                    Show();
                }
                else
                {
                    Hide();
                }
            }
        }

        public virtual void ShowVisible(bool isVisible)
        {
            var _obj = GMapObject as GMapUIObject;
            if (_obj != null)
            {
                // Shows the control whatever flag is passed; ShowVisible and HideVisible store the
                // flag in the model but ignore it when choosing visibility.
                _obj.IsVisible = isVisible;
                Show();
            }
        }

        public virtual void HideVisible(bool isVisible)
        {
            var _obj = GMapObject as GMapUIObject;
            if (_obj != null)
            {
                _obj.IsVisible = isVisible;
                Hide();
            }
        }

        #endregion 표시하기

        public virtual void Release()
        {
        }

        #region Event Handler

        /// <summary>
        /// Empty here; derived controls override it and usually call one of the helpers below with
        /// their own elements.
        /// </summary>
        protected virtual void HandleDeviceStatusUpdated()
        {
        }

        protected void HandleDeviceStatusUpdated_Internal(FrameworkElement element)
        {
            if (element == null) return;

            // Disconnected, Removed and NotAssigned share one dimmed look at 0.6 opacity; every
            // other status is fully opaque.
            if (DeviceStatus == GMapDeviceStatus.Disconnected || DeviceStatus == GMapDeviceStatus.Removed ||
                DeviceStatus == GMapDeviceStatus.NotAssigned)
            {
                element.Opacity = 0.6;
            }
            else
            {
                element.Opacity = 1.0;
            }
        }

        protected void HandleDeviceStatusUpdated_Internal(FrameworkElement connectedElement,
            FrameworkElement disconnectedElement)
        {
            if (DeviceStatus == GMapDeviceStatus.Disconnected || DeviceStatus == GMapDeviceStatus.Removed ||
                DeviceStatus == GMapDeviceStatus.NotAssigned)
            {
                // Exactly one of the two elements is shown, picked by the same three down states.
                disconnectedElement.Visibility = Visibility.Visible;
                connectedElement.Visibility = Visibility.Collapsed;
            }
            else
            {
                connectedElement.Visibility = Visibility.Visible;
                disconnectedElement.Visibility = Visibility.Collapsed;
            }
        }

        protected void HandleDeviceStatusUpdated_Internal(FrameworkElement connectedElement,
            FrameworkElement disconnectedElement, FrameworkElement eventElement)
        {
            // A down status wins over an alarm, and an alarm wins over Connected. Any other status
            // that is not down and has no alarm leaves all three elements as they were.
            if (DeviceStatus == GMapDeviceStatus.Disconnected || DeviceStatus == GMapDeviceStatus.Removed ||
                DeviceStatus == GMapDeviceStatus.NotAssigned)
            {
                disconnectedElement.Visibility = Visibility.Visible;
                connectedElement.Visibility = Visibility.Collapsed;
                eventElement.Visibility = Visibility.Collapsed;
            }
            else if (AlarmStatusOn)
            {
                eventElement.Visibility = Visibility.Visible;
                connectedElement.Visibility = Visibility.Collapsed;
                disconnectedElement.Visibility = Visibility.Collapsed;
            }
            else if (DeviceStatus == GMapDeviceStatus.Connected)
            {
                connectedElement.Visibility = Visibility.Visible;
                disconnectedElement.Visibility = Visibility.Collapsed;
                eventElement.Visibility = Visibility.Collapsed;
            }
        }

        protected void HandleDeviceStatusUpdated_Internal(Grid xGridStatus, Line xLineRemoved01, Line xLineRemoved02)
        {
            if (DeviceStatus == GMapDeviceStatus.Disconnected || DeviceStatus == GMapDeviceStatus.Removed ||
                DeviceStatus == GMapDeviceStatus.NotAssigned)
            {
                xGridStatus.Visibility = Visibility.Visible;

                // The two lines draw an X across the status grid: one from top-left to
                // bottom-right, the other from top-right to bottom-left.
                xLineRemoved01.X1 = 0;
                xLineRemoved01.Y1 = 0;
                // When no explicit Width or Height is set, the rendered size is used, so the cross
                // fits a grid sized by layout.
                if (Double.IsNaN(xGridStatus.Width) || Double.IsNaN(xGridStatus.Height))
                {
                    xLineRemoved01.X2 = xGridStatus.ActualWidth;
                    xLineRemoved01.Y2 = xGridStatus.ActualHeight;
                }
                else
                {
                    xLineRemoved01.X2 = xGridStatus.Width;
                    xLineRemoved01.Y2 = xGridStatus.Height;
                }

                xLineRemoved02.Y1 = 0;
                xLineRemoved02.X2 = 0;
                if (Double.IsNaN(xGridStatus.Width) || Double.IsNaN(xGridStatus.Height))
                {
                    xLineRemoved02.X1 = xGridStatus.ActualWidth;
                    xLineRemoved02.Y2 = xGridStatus.ActualHeight;
                }
                else
                {
                    xLineRemoved02.X1 = xGridStatus.Width;
                    xLineRemoved02.Y2 = xGridStatus.Height;
                }

                xLineRemoved01.Visibility = Visibility.Visible;
                xLineRemoved02.Visibility = Visibility.Visible;

                // Stroke color shows which down state applies: dark red, red or blue.
                if (DeviceStatus == GMapDeviceStatus.Disconnected)
                {
                    xLineRemoved01.Stroke = Brushes.DarkRed;
                    xLineRemoved02.Stroke = Brushes.DarkRed;
                }
                else if (DeviceStatus == GMapDeviceStatus.Removed)
                {
                    xLineRemoved01.Stroke = Brushes.Red;
                    xLineRemoved02.Stroke = Brushes.Red;
                }
                else if (DeviceStatus == GMapDeviceStatus.NotAssigned)
                {
                    xLineRemoved01.Stroke = Brushes.Blue;
                    xLineRemoved02.Stroke = Brushes.Blue;
                }
            }
            else
            {
                // Only the grid is collapsed; the lines keep their coordinates and visibility.
                xGridStatus.Visibility = Visibility.Collapsed;
            }
        }

        #endregion Event Handler

        public Point GetPoint()
        {
            // Top-left corner of the rectangle worked out from latitude and longitude, not the
            // Canvas.Left/Top of the control.
            Rect rect = GetRect();
            var result = new Point(rect.X, rect.Y);
            return result;
        }

        public Point GetCenter()
        {
            Rect rect = GetRect();
            var result = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            return result;
        }

        public Point[] GetPoints(double angle)
        {
            // Builds the four corners in latitude/longitude space, with X as Lat and Y as Lng. The
            // box is symmetric about the center only when the bound lies at lower Lat and higher
            // Lng, as a bottom-right screen point does. Center (37.5, 127.0) and bound (37.4,
            // 127.2) give wG 0.2 and hG 0.4, and corners (37.4,126.8), (37.6,126.8), (37.6,127.2),
            // (37.4,127.2), which are then rotated by angle degrees around the center.
            Point[] pts = new Point[4];
            var center = new Point(CenterLatLng.Lat, CenterLatLng.Lng);
            var wG = Math.Abs(BoundLatLng.Lat - CenterLatLng.Lat) * 2.0;
            var hG = Math.Abs(BoundLatLng.Lng - CenterLatLng.Lng) * 2.0;

            var p1 = new Point(BoundLatLng.Lat, BoundLatLng.Lng);
            var p2 = new Point(p1.X, p1.Y - hG);
            var p3 = new Point(p2.X + wG, p2.Y);
            var p4 = new Point(p3.X, p1.Y);

            var objPt1 = RotatePoint(center, p2, angle);
            var objPt2 = RotatePoint(center, p3, angle);
            var objPt3 = RotatePoint(center, p4, angle);
            var objPt4 = RotatePoint(center, p1, angle);

            pts[0] = objPt1;
            pts[1] = objPt2;
            pts[2] = objPt3;
            pts[3] = objPt4;

            return pts;
        }

        /// <summary>
        /// 위도,경도를 포함하여 정사각형의 형태의 좌표를 생성하는 역활을 한다.
        /// </summary>
        /// <returns></returns>
        public Rect GetRect()
        {
            // The result is centered on the center point and twice the center-to-bound distance on
            // each axis. Center (100,50) and bound (130,70) give X 70, Y 30, width 60, height 40.
            var ptCenter = gmapControl.FromLatLngToLocal(this.centerLatLng);
            var ptBound = gmapControl.FromLatLngToLocal(this.BoundLatLng);
            var wG = Math.Abs(ptBound.X - ptCenter.X) * 2;
            var hG = Math.Abs(ptBound.Y - ptCenter.Y) * 2;
            var gX = ptCenter.X - wG / 2;
            var gY = ptCenter.Y - hG / 2;


            var rect = new Rect()
            {
                X = gX,
                Y = gY,
                Height = hG,
                Width = wG
            };

            return rect;
        }

        public virtual Rect GetLocalRect()
        {
            Rect result;
            result = new Rect();
            // The result is NaN when Canvas.Left or Top has not been set on this control.
            result.X = Canvas.GetLeft(this);
            result.Y = Canvas.GetTop(this);
            result.Width = Width;
            result.Height = Height;

            // A pinned object is reported at its pinned size, centered on the middle of the canvas
            // rectangle.
            if (this.GMapUIObject != null && this.GMapUIObject.IsPinned)
            {
                var centerX = result.X + (result.Width/2);
                var centerY = result.Y + (result.Height/2);

                result.X = centerX - GMapUIObject.PinnedWidth/2;
                result.Y = centerY - GMapUIObject.PinnedHeight/2;
                result.Width = GMapUIObject.PinnedWidth;
                result.Height = GMapUIObject.PinnedHeight;
            }

            return result;
        }

        public virtual void UpdateGMapObjectRect()
        {
            // Places the control on the canvas from the geographic pair. A pinned object keeps its
            // fixed pinned size centered on CenterLatLng; any other object gets a size of twice
            // the center-to-bound offset. Needs to run again whenever the map view or either
            // coordinate changes.
            Point center = gmapControl.FromLatLngToLocal(CenterLatLng);
            Point bound = gmapControl.FromLatLngToLocal(BoundLatLng);
            double gapX = Math.Abs(bound.X - center.X)*2;
            double gapY = Math.Abs(bound.Y - center.Y)*2;
            if (this.GMapUIObject != null && this.GMapUIObject.IsPinned)
            {
                Canvas.SetLeft(this, center.X - GMapUIObject.PinnedWidth/2);
                Canvas.SetTop(this, center.Y - GMapUIObject.PinnedHeight/2);
                Width = GMapUIObject.PinnedWidth;
                Height = GMapUIObject.PinnedHeight;
            }
            else
            {
                Canvas.SetLeft(this, center.X - gapX/2);
                Canvas.SetTop(this, center.Y - gapY/2);
                this.Width = gapX;
                this.Height = gapY;
            }

            // For pinned objects the final canvas rectangle is written back to the model, so
            // ObjectX/Y/Width/Height follow the screen.
            var _pin = this.GMapObject as GMapUIObject;
            if (_pin != null && this.GMapUIObject.IsPinned)
            {
                var left = Canvas.GetLeft(this);
                var top = Canvas.GetTop(this);
                _pin.ObjectX = left;
                _pin.ObjectY = top;
                _pin.ObjectWidth = Width;
                _pin.ObjectHeight = Height;
            }
        }

        public enum INTERCOM_STATUS
        {
            NORMAL,
            CONNECT,
            OFF
        };


        public bool IsContains(Rect layerRect, Rect ObjectRect)
        {
            var _x = layerRect.X + layerRect.Width;
            var _y = layerRect.Y + layerRect.Height;
            
            // Only the object's top-left corner is tested, edges included. Layer (0,0,100,100)
            // contains an object at (100,50) even if it reaches past the right edge.
            if (layerRect.X <= ObjectRect.X && ObjectRect.X <= _x)
            {
                if (layerRect.Y <= ObjectRect.Y && ObjectRect.Y <= _y)
                {
                    return true;
                }
            }

            return false;
        }
        public void UpdateIntenalBuildingObject(BuildingLayerControl layer)
        {
            if (layer == null) return;
            // Skipped while the messenger flag says building controls are being moved as a group.
            if (GMapMessenger.m_bMoveBuildingControls) return;

            Point[] _bldPts = layer.GetPoints(layer.RotateAngle);
            Point _ptGmapObject = new Point(centerLatLng.Lat, centerLatLng.Lng);

            // When the object's center lies outside the rotated building outline, the center is
            // reset to the building's center and the object is moved there.
            var _bInside = GMapCommonUtil.PointInPolygon(_ptGmapObject.X, _ptGmapObject.Y, _bldPts);
            if (!_bInside)
            {
                Console.WriteLine("건물 밖을 벗어남 11 ");
                this.CenterLatLng = layer.CenterLatLng;
                
                // The lock is lifted for the move, because ForceMove returns early for locked
                // objects in the Console application, and then put back.
                var _iTemp = this.IsLocked;
                this.IsLocked = false;
                ForceMove(layer.GetCenter());
                this.IsLocked = _iTemp;
            }
        }

        public void ForceMove(double dX, double dY)
        {
            var _iTemp = this.IsLocked;
            this.IsLocked = false;
            // The pixel shift is applied to the top-left worked out from latitude and longitude.
            // Moving (50,20) by dX 5, dY -3 gives (55,17), with the size kept.
            var _pt = this.GetPoint();
            _pt.X += dX;
            _pt.Y += dY;
            this.ForceMove(_pt);
            this.IsLocked = _iTemp;
        }

        public void ForceMoveLatLngGap(double lat, double lng)
        {
            var _isLocked = this.IsLocked;
            this.IsLocked = false;

            var _centerLatLng = this.CenterLatLng;
            // The same latitude and longitude offsets are added to the center and the bound, so
            // the object moves without changing its extent.
            _centerLatLng.Lat = _centerLatLng.Lat + lat;
            _centerLatLng.Lng = _centerLatLng.Lng + lng;
            this.CenterLatLng = _centerLatLng;

            BoundLatLng.Lat = BoundLatLng.Lat + lat;
            BoundLatLng.Lng = BoundLatLng.Lng + lng;

            this.UpdateGMapObjectRect();
            this.IsLocked = _isLocked;
        }

        public static double DegToRad(double degrees)
        {
            // Degrees to radians: 180 gives π and 90 gives π/2.
            return degrees / 180.0 * Math.PI ;
        }

        public Point RotatePoint(Point center, Point target, double angle)
        {
            double cosT = Math.Cos(DegToRad(angle));
            double sinT = Math.Sin(DegToRad(angle));

            Point pt2 = target;
            Point ptCenter = center;

            // Standard 2D rotation about the center, counter-clockwise for positive angles on y-up
            // axes. Center (0,0), target (1,0) and 90 degrees give about (0,1), with small
            // floating-point leftovers.
            double x2 = (pt2.X - ptCenter.X) * cosT - (pt2.Y - ptCenter.Y) * sinT + ptCenter.X;
            double y2 = (pt2.X - ptCenter.X) * sinT + (pt2.Y - ptCenter.Y) * cosT + ptCenter.Y;

            return new Point(x2, y2);
        }
        public void ForceMoveLatLngGap(PointLatLng center, double angle)
        {
            var _isLocked = this.IsLocked;
            this.IsLocked = false;

            var _centerLatLng = this.CenterLatLng;

            Console.WriteLine("Current Center PointLatLng  " + _centerLatLng);

            double cosT = Math.Cos(DegToRad(angle));
            double sinT = Math.Sin(DegToRad(angle));

            PointLatLng pt2 = _centerLatLng;
            PointLatLng ptCenter = center;

            // Rotates this object's center around the given pivot in the (Lat, Lng) plane. Pivot
            // (0,0), center (1,0) and 90 degrees give about (0,1), a shift of (-1, +1).
            double x2 = (pt2.Lat - ptCenter.Lat) * cosT - (pt2.Lng - ptCenter.Lng) * sinT + ptCenter.Lat;
            double y2 = (pt2.Lat - ptCenter.Lat) * sinT + (pt2.Lng - ptCenter.Lng) * cosT + ptCenter.Lng;

            Console.WriteLine("x " + x2 + " y " + y2);

            var _lat = x2 - _centerLatLng.Lat;
            var _lng = y2 - _centerLatLng.Lng;

            Console.WriteLine("xGap " + _lat + " yGap " + _lng);

            var _centerLatLng_rotated = new PointLatLng(x2, y2);
            this.CenterLatLng = _centerLatLng_rotated;
            Console.WriteLine("New Current Center PointLatLng " + _centerLatLng_rotated);


            var _boundLatLng = this.BoundLatLng;
            Console.WriteLine("Current Bound PointLatLng " + _boundLatLng);
            // The bound is moved by that same shift and not rotated, so the object's box keeps its
            // orientation and size and only its position goes around the pivot.
            _boundLatLng.Lat = _boundLatLng.Lat + _lat;
            _boundLatLng.Lng = _boundLatLng.Lng + _lng;
            this.BoundLatLng = _boundLatLng;

            Console.WriteLine("New Bound PointLatLng " + _boundLatLng);

            this.UpdateGMapObjectRect();
            this.IsLocked = _isLocked;
        }

        #endregion Method
    }
}
