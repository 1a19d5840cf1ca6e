/*
 * Displays one building on the map as a WPF control: an icon (a file from the icon folder or one
 * of four packaged images), an optional name label placed around the icon, a selection border and
 * a red/blue blink overlay. Every setting is read from and written to the GMapBuilding model held
 * by the base class, and each label-related setter redraws the label through RefreshText. A left
 * click starts a drag in the base class and records the start center, and EndMove hands the
 * lat/lng offset to m_buildinglayerCtrl. Move and resize overrides do nothing while the global
 * edit mode is EditBuilding; otherwise they raise eBuildingControlStatusChanged.
 * BuildingLayerControlStatusChanged works the other way, taking a rotation and a new center from
 * the layer.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.EventArguments;
using DllGoogleMapViewerMan.Model;
using DllGoogleMapViewerMan.Util;
using DllGoogleMapViewerMan.Controls.LayerControls;

namespace DllGoogleMapViewerMan.Controls
{
    /// <summary>
    /// BuildingControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class BuildingControl : GMapObjectControl
    {
        #region - Ctor

        /// <summary>
        /// Raised on a double click, except while the global edit mode is EditBuilding.
        /// </summary>
        public event EventHandler<MouseButtonEventArgs> eBuildingControlDoubleClicked;
        /// <summary>
        /// Raised after each ForceMove or ForceResize that is not blocked by EditBuilding mode.
        /// </summary>
        public event EventHandler<EventArgs> eBuildingControlStatusChanged;
        /// <summary>
        /// Receives the drag offset in EndMove, so it must be assigned before any drag of this
        /// control ends.
        /// </summary>
        public BuildingLayerControl m_buildinglayerCtrl = null;
        private bool isEditModeBuilding = false;
        DispatcherTimer blinkTimer = new DispatcherTimer();
        /// <summary>
        /// Center captured when a drag starts, so that EndMove can work out how far the icon
        /// travelled.
        /// </summary>
        PointLatLng m_CenterPointLatLng = new PointLatLng();

        public BuildingControl(GoogleMapControl gmapControl, GMapObject gmapObject)
            : base(gmapControl, gmapObject)
        {
            InitializeComponent();
            GMapObjectType = GMapObjectType.Building;

            // Assigning the matching property here writes the same name back to the model and
            // loads the image: a packaged image for predefined icons, otherwise a file read from
            // disk.
            GMapBuilding gmap = gmapObject as GMapBuilding;
            if (gmap != null)
            {
                if (gmap.IsUsePredefinedIconFile)
                {
                    PredefinedIconFileNameExtOnly = gmap.PredefinedIconFileNameExtOnly;
                }
                else
                {
                    FileNameExtOnly = gmap.FileNameExtOnly;
                }
            }

            // At this point the text block has no layout size, so only its text, color and font
            // are set; its position is set later by the SizeChanged handlers.
            RefreshText();

            AttachResizeUI(xCanvasMain);

            // Label placement depends on both the canvas size and the text size, so a change in
            // either one repositions the label.
            this.xCanvasMain.SizeChanged += new SizeChangedEventHandler(xCanvasMain_SizeChanged);
            this.xCanvasMain.MouseLeftButtonDown += new MouseButtonEventHandler(xCanvasMain_MouseLeftButtonDown);
            this.xTextBlockText.SizeChanged += new SizeChangedEventHandler(xTextBlockText_SizeChanged);

            // The timer is only configured here; it runs only between StartBlink and StopBlink.
            blinkTimer.Interval = TimeSpan.FromSeconds(1);
            blinkTimer.Tick += new EventHandler(blinkTimer_Tick);
        }

        public override void Release()
        {
            base.Release();

            // Removing a freshly created delegate still detaches the handler, because delegates
            // compare equal when they have the same target and method.
            this.xCanvasMain.SizeChanged -= new SizeChangedEventHandler(xCanvasMain_SizeChanged);
            this.xCanvasMain.MouseLeftButtonDown -= new MouseButtonEventHandler(xCanvasMain_MouseLeftButtonDown);
            this.xTextBlockText.SizeChanged -= new SizeChangedEventHandler(xTextBlockText_SizeChanged);

            ResizeRelease();

            xImageIcon.Source = null;
        }

        /// <summary>
        /// Runs when the drag finishes: it clears the global move flag and passes the center's
        /// offset to the layer control. For example, a start center of (37.50, 127.00) and an end
        /// center of (37.51, 126.98) gives MoveObject(0.01, -0.02).
        /// </summary>
        protected override void EndMove(MouseButtonEventArgs e)
        {

            base.EndMove(e);
            GMapMessenger.m_bMoveBuildingControls = false;
            Console.WriteLine("Building Icon End Move");

            PointLatLng received = CenterLatLng;
            double moveLat = received.Lat - m_CenterPointLatLng.Lat;
            double moveLng = received.Lng - m_CenterPointLatLng.Lng;
            m_buildinglayerCtrl.MoveObject(moveLat, moveLng);
        }

        #endregion- Ctor

        #region - Variable
        #endregion- Variable

        #region - Property

        /// <summary>
        /// The model stores only the name; the full path is rebuilt from iconDirPath when the value
        /// is set.
        /// </summary>
        public string FileNameExtOnly
        {
            get
            {
                GMapBuilding building = GMapObject as GMapBuilding;
                if (building == null)
                {
                    return "";
                }

                return building.FileNameExtOnly;
            }
            set
            {
                // Plain concatenation, so the value is taken relative to iconDirPath with no
                // separator added.
                string iconFilePath = iconDirPath + value;

                // If the file is missing, a localized message is shown and both the model and the
                // image are left as they were.
                if (!File.Exists(iconFilePath))
                {
                    MessageBox.Show(CommonLib.Language.GetInstance().GetText("IDS_CMS_FILE_NOT_FOUND"));
                    return;
                }
                
                GMapBuilding building = GMapObject as GMapBuilding;
                if (building != null)
                {
                    building.FileNameExtOnly = value;
                }
                xImageIcon.Source = GMapImageUtil.CreateBitmapFromUri(new Uri(iconFilePath));
            }
        }
        /// <summary>
        /// The setter stores the value in the model before matching it, so an unknown name is saved
        /// but the shown image stays the same. Matching ignores case, so "hospital" picks the
        /// Hospital image.
        /// </summary>
        public string PredefinedIconFileNameExtOnly
        {
            get
            {
                GMapBuilding building = GMapObject as GMapBuilding;
                if (building == null)
                {
                    return "";
                }

                return building.PredefinedIconFileNameExtOnly;
            }
            set
            {
                GMapBuilding building = GMapObject as GMapBuilding;
                if (building != null)
                {
                    building.PredefinedIconFileNameExtOnly = value;
                }
                
                Uri bitmapImageFilePath = null;
                if (value.ToUpper() == GoogleMapBuildingType.Apartment.ToString().ToUpper())
                {
                    bitmapImageFilePath = new Uri("pack://application:,,,/DllGoogleMapViewerMan;component/Resources/BuildingIcon_Apartment_normal.png");
                }
                else if (value.ToUpper() == GoogleMapBuildingType.Building.ToString().ToUpper())
                {
                    bitmapImageFilePath = new Uri("pack://application:,,,/DllGoogleMapViewerMan;component/Resources/BuildingIcon_Building_normal.png");
                }
                else if (value.ToUpper() == GoogleMapBuildingType.Hospital.ToString().ToUpper())
                {
                    bitmapImageFilePath = new Uri("pack://application:,,,/DllGoogleMapViewerMan;component/Resources/BuildingIcon_Hospital_normal.png");
                }
                else if (value.ToUpper() == GoogleMapBuildingType.Plant.ToString().ToUpper())
                {
                    bitmapImageFilePath = new Uri("pack://application:,,,/DllGoogleMapViewerMan;component/Resources/BuildingIcon_Plant_normal.png");
                }
                else
                {
                    return;
                }

                // The pack URI has to be assigned between BeginInit and EndInit for the image to
                // load from the assembly resources.
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.UriSource = bitmapImageFilePath;
                image.EndInit();

                xImageIcon.Source = image;
            }
        }
        public string LinkedBuildingLayerControlID
        {
            get
            {
                GMapBuilding building = GMapObject as GMapBuilding;
                if (building == null)
                {
                    return "";
                }

                return building.LinkedBuildingLayerControlID;
            }
            set
            {
                GMapBuilding building = GMapObject as GMapBuilding;
                if (building != null)
                {
                    building.LinkedBuildingLayerControlID = value;
                }
            }
        }

        /// <summary>
        /// Backed by the model's Name; setting it redraws the label.
        /// </summary>
        public string Text
        {
            get
            {
                GMapBuilding building = GMapObject as GMapBuilding;
                if (building == null)
                {
                    return "";
                }

                return building.Name;
            }
            set
            {
                GMapBuilding building = GMapObject as GMapBuilding;
                if (building != null)
                {
                    building.Name = value;
                }

                RefreshText();
            }
        }
        /// <summary>
        /// Defaults to true when there is no model. The setter does nothing without a model,
        /// whereas the other label setters still redraw.
        /// </summary>
        public bool IsVisibleText
        {
            get
            {
                GMapBuilding building = GMapObject as GMapBuilding;
                if (building == null)
                {
                    return true;
                }

                return building.IsVisibleText;
            }
            set
            {
                GMapBuilding building = GMapObject as GMapBuilding;
                if (building == null)
                {
                    return;
                }
                building.IsVisibleText = value;
                RefreshText();
            }
        }
        public GMapTextPosition TextAlign
        {
            get
            {
                GMapBuilding building = GMapObject as GMapBuilding;
                if (building == null)
                {
                    return GMapTextPosition.Top;
                }

                return building.TextAlign;
            }
            set
            {
                GMapBuilding building = GMapObject as GMapBuilding;
                if (building != null)
                {
                    building.TextAlign = value;
                }

                RefreshText();
            }
        }
        /// <summary>
        /// The color is kept in the model as a string and parsed again on every get, so each call
        /// returns a new brush.
        /// </summary>
        public SolidColorBrush TextColor
        {
            get
            {
                GMapBuilding building = GMapObject as GMapBuilding;
                if (building == null)
                {
                    return new SolidColorBrush(Colors.Black);
                }

                return new BrushConverter().ConvertFromString(building.TextColor) as SolidColorBrush;
            }
            set
            {
                GMapBuilding building = GMapObject as GMapBuilding;
                if (building != null)
                {
                    // A SolidColorBrush's ToString gives its color in #AARRGGBB form, which
                    // BrushConverter can parse back in the getter.
                    building.TextColor = value.ToString();
                }

                RefreshText();
            }
        }
        public double TextSize
        {
            get
            {
                GMapBuilding building = GMapObject as GMapBuilding;
                if (building == null)
                {
                    return 15;
                }

                return building.TextSize;
            }
            set
            {
                GMapBuilding building = GMapObject as GMapBuilding;
                if (building != null)
                {
                    building.TextSize = value;
                }

                RefreshText();
            }
        }

        #endregion- Property

        #region - Function

        /// <summary>
        /// Places the label around the icon according to TextAlign, with a 2 px gap. The position
        /// is only computed once the text has a layout size; before that only its content is
        /// updated. Example: a 40x40 canvas and 60x16 text with Top alignment gives left =
        /// (40-60)/2 = -10 and top = -16-2 = -18. Hidden, unlike Collapsed, keeps the text's layout
        /// size.
        /// </summary>
        void RefreshText()
        {
            if (IsVisibleText)
            {
                xTextBlockText.Visibility = Visibility.Visible;

                xTextBlockText.Text = Text;
                xTextBlockText.Foreground = TextColor;
                xTextBlockText.FontSize = this.TextSize;

                if (xTextBlockText.ActualHeight > 0 &&
                    xTextBlockText.ActualWidth > 0)
                {
                    double left = 0;
                    double top = 0;

                    // 좌측
                    if (TextAlign == GMapTextPosition.Left)
                    {
                        // The text's right edge sits 2 px left of the canvas, and the text is
                        // centered vertically.
                        left = -xTextBlockText.ActualWidth - 2;
                        top = xCanvasMain.ActualHeight / 2 - xTextBlockText.ActualHeight / 2;
                    }
                    // 우측
                    else if (TextAlign == GMapTextPosition.Right)
                    {
                        left = xCanvasMain.ActualWidth + 2;
                        top = xCanvasMain.ActualHeight / 2 - xTextBlockText.ActualHeight / 2;
                    }
                    // 상단
                    else if (TextAlign == GMapTextPosition.Top)
                    {
                        left = (xCanvasMain.ActualWidth - xTextBlockText.ActualWidth) / 2;
                        top = -xTextBlockText.ActualHeight - 2;
                    }
                    // 하단
                    else if (TextAlign == GMapTextPosition.Bottom)
                    {
                        left = (xCanvasMain.ActualWidth - xTextBlockText.ActualWidth) / 2;
                        top = xCanvasMain.ActualHeight + 2;
                    }
                    // 가운데
                    else if (TextAlign == GMapTextPosition.Center)
                    {
                        left = (xCanvasMain.ActualWidth - xTextBlockText.ActualWidth) / 2;
                        top = xCanvasMain.ActualHeight / 2 - xTextBlockText.ActualHeight / 2;
                    }

                    Canvas.SetLeft(xTextBlockText, left);
                    Canvas.SetTop(xTextBlockText, top);
                }
            }
            else
            {
                xTextBlockText.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Copies the display settings of another building model into this control's model. It
        /// returns unchanged unless both objects are GMapBuilding. Most values go through the
        /// properties so that the label and icon redraw; the base class then takes the remaining
        /// data and the rect is recomputed.
        /// </summary>
        public override void Modify(GMapObject gmapObject)
        {
            GMapBuilding gmapExist = this.GMapObject as GMapBuilding;
            GMapBuilding gmapNew = gmapObject as GMapBuilding;
            if (gmapExist == null ||
                gmapObject == null ||
                gmapNew == null)
            {
                return;
            }

            GMapBuilding building = gmapExist as GMapBuilding;
            GMapBuilding model = gmapNew as GMapBuilding;

            Point pnt1, pnt2;
            pnt1 = gmapControl.FromLatLngToLocal(this.CenterLatLng);
            pnt2 = gmapControl.FromLatLngToLocal(this.BoundLatLng);

            building.Name = model.Name;
            
            // Each of these setters calls RefreshText, so the label is redrawn four times here.
            TextColor = GMapColorUtil.ConvertFromString(model.TextColor);
            TextSize = model.TextSize;
            IsVisibleText = model.IsVisibleText;
            TextAlign = model.TextAlign;
            
            // The flag is copied first so that the branch below uses the new icon mode. If the
            // file is missing, FileNameExtOnly keeps the old name and shows a message.
            building.IsUsePredefinedIconFile = model.IsUsePredefinedIconFile;
            if (building.IsUsePredefinedIconFile)
            {
                PredefinedIconFileNameExtOnly = model.PredefinedIconFileNameExtOnly;
            }
            else
            {
                FileNameExtOnly = model.FileNameExtOnly;
            }

            base.Modify(gmapObject);
            UpdateGMapObjectRect();
        }

        #endregion- Function

        #region - Event
        /// <summary>
        /// Keeps the viewbox, selection border and blink overlay the same size as the canvas, then
        /// repositions the resize handles and the label, since Right, Top, Bottom and Center
        /// placements depend on the canvas size.
        /// </summary>
        private void xCanvasMain_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            xViewbox.Width = xCanvasMain.ActualWidth;
            xViewbox.Height = xCanvasMain.ActualHeight;

            xBorderSelect.Width = xCanvasMain.ActualWidth;
            xBorderSelect.Height = xCanvasMain.ActualHeight;

            xRectangleBlink.Width = xCanvasMain.ActualWidth;
            xRectangleBlink.Height = xCanvasMain.ActualHeight;

            RefreshResizeUIPosition(xCanvasMain);
            RefreshText();
        }
        private void xTextBlockText_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            RefreshText();
        }

        /// <summary>
        /// Compares by reference against the static brushes. Any fill other than Red, such as the
        /// initial one, turns Red on the first tick.
        /// </summary>
        void blinkTimer_Tick(object sender, EventArgs e)
        {
            if (xRectangleBlink.Fill == Brushes.Red)
            {
                xRectangleBlink.Fill = Brushes.Blue;
            }
            else
            {
                xRectangleBlink.Fill = Brushes.Red;
            }
        }
        // Condition
        public bool IsBlinking
        {
            // Blinking is inferred from the overlay's visibility, not from whether the timer is
            // running.
            get
            {
                if (xRectangleBlink.Visibility == Visibility.Visible)
                {
                    return true;
                }
                return false;

            }
        }
        public void StartBlink()
        {
            xRectangleBlink.Visibility = Visibility.Visible;
            blinkTimer.Start();
        }
        public void StopBlink()
        {
            xRectangleBlink.Visibility = Visibility.Hidden;
            blinkTimer.Stop();
        }
        public bool IsEditModeBuilding
        {
            get
            {
                return isEditModeBuilding;
            }
            set
            {
                isEditModeBuilding = value;
            }
        }

        /// <summary>
        /// Marking the event handled keeps the click from reaching the map beneath the control.
        /// </summary>
        private void xCanvasMain_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;

            // For the second click of a double click, no drag is started.
            if (e.ClickCount > 1)
            {
                // 더블클릭 이벤트 처리.
                if (GMapConstSet.GMapEditMode == GMapEditMode.EditBuilding)
                {
                    return;
                }
                if (eBuildingControlDoubleClicked != null)
                {
                    eBuildingControlDoubleClicked(this, e);
                }
                // Nothing in this control sets the flag back to false.
                IsEditModeBuilding = true;
                return;
            }



            // Set for the duration of the drag; EndMove clears it.
            GMapMessenger.m_bMoveBuildingControls = true;

            // Must be captured before StartMove so that EndMove can compute the offset from it.
            m_CenterPointLatLng = this.CenterLatLng;
            StartMove(e, this);
            Console.WriteLine("Building Icon 이동 시작");
        }

        #endregion- Event

        /// <summary>
        /// Applies a rotation and a new center sent by the building layer. The center-to-bound
        /// offset is kept, so the footprint keeps its size. Example: center (10, 20) and bound
        /// (10.002, 20.003), moved to (11, 21), give a new bound of (11.002, 21.003).
        /// </summary>
        public void BuildingLayerControlStatusChanged(double rotateAngle, PointLatLng centerLatLng)
        {
            GMapBuilding model = this.GMapObject as GMapBuilding;
            if (model != null)
            {
                model.RotateAngle = rotateAngle;
            }

            double halfWidthLat = this.BoundLatLng.Lat - this.CenterLatLng.Lat;
            double halfWidthLng = this.BoundLatLng.Lng - this.CenterLatLng.Lng;

            this.CenterLatLng = centerLatLng;
            this.BoundLatLng = new PointLatLng(centerLatLng.Lat + halfWidthLat, centerLatLng.Lng + halfWidthLng);

            UpdateGMapObjectRect();
        }

        /// <summary>
        /// While buildings are being edited, the icon stays where it is; otherwise it moves and
        /// listeners are told about the change.
        /// </summary>
        public override void ForceMove(Point newLeftTopPoint)
        {
            //건물 편집중일 때는 이동하지 못하다록....
            if (GMapConstSet.GMapEditMode == GMapEditMode.EditBuilding)
            {
                return;
            }
            base.ForceMove(newLeftTopPoint);
            RaiseMoveResizeEvent();
        }
        public override void ForceMove(Rect newRect)
        {
            if (GMapConstSet.GMapEditMode == GMapEditMode.EditBuilding)
            {
                return;
            }
            base.ForceMove(newRect);
            RaiseMoveResizeEvent();
        }
        /// <summary>
        /// Same guard as ForceMove: blocked in EditBuilding mode, otherwise resized and reported.
        /// </summary>
        public override void ForceResize(Rect originRect, double gapX, double gapY, GMapResizeType resizeType)
        {
            if (GMapConstSet.GMapEditMode == GMapEditMode.EditBuilding)
            {
                return;
            }
            base.ForceResize(originRect, gapX, gapY, resizeType);
            RaiseMoveResizeEvent();
        }
        public override void ForceResize(Rect newRect)
        {
            if (GMapConstSet.GMapEditMode == GMapEditMode.EditBuilding)
            {
                return;
            }
            base.ForceResize(newRect);
            RaiseMoveResizeEvent();
        }

        private void RaiseMoveResizeEvent()
        {
            if (eBuildingControlStatusChanged != null)
            {
                eBuildingControlStatusChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Does nothing when building selection is globally disabled. In EditBuilding mode, it also
        /// does nothing unless the control sits inside a floor layer control.
        /// </summary>
        public override void Select()
        {
            if (!GMapEnvironment.EnableSelectBuilding)
            {
                return;
            }

            if (GMapConstSet.GMapEditMode == GMapEditMode.EditBuilding && 
                GMapLayerUtil.ParentIsFloorLayerControl(this) == false)
            {
                return;
            }

            base.Select();
            IsSelected = true;

            xBorderSelect.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Unlike Select, this has no guard, so a building can always be deselected.
        /// </summary>
        public override void Unselect()
        {
            base.Unselect();
            IsSelected = false;
            xBorderSelect.Visibility = Visibility.Hidden;
        }

        #region - UpdateGMapObjectRect()
        /// <summary>
        /// Only delegates to the base implementation.
        /// </summary>
        public override void UpdateGMapObjectRect()
        {
            base.UpdateGMapObjectRect();
        }
        #endregion- UpdateGMapObjectRect()
    }
}
