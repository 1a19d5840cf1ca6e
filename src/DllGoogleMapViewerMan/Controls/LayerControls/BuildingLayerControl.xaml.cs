/*
 * Shows a building on the map as a WPF control whose footprint is stored as a center and a
 * bottom-right bound in latitude/longitude, and holds its floors as FloorLayerControl children of
 * xCanvasParent. UpdateGMapObjectRect is the layout step: it turns both coordinates into a pixel
 * rectangle, sizes the canvases and handles, writes the rectangle to the model and copies the
 * coordinates to the visible floor. Body drags, handle drags and rotate-image drags change the
 * coordinates or the angle, and pass lat/lng or angle deltas down to the floors when they finish.
 * eBuildingLayerControlStatusChanged reports ROTATE, END_MOVE and FORCE_RESIZE changes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using CommonLib;
using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.EventArguments;
using DllGoogleMapViewerMan.Model;
using DllGoogleMapViewerMan.Model.Layers;
using DllGoogleMapViewerMan.Util;

namespace DllGoogleMapViewerMan.Controls.LayerControls
{
    /// <summary>
    /// /Controls/LayerControls/BuildingLayerControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class BuildingLayerControl : BaseLayerControl
    {
        /// <summary>
        /// Raised with ROTATE by RotateBuilding on every angle change, including each mouse move
        /// during a rotate drag, with END_MOVE at the end of a body drag, and with FORCE_RESIZE
        /// after every accepted ForceResize.
        /// </summary>
        public event EventHandler<GMapBuildingLayerControlStatusChangeEventArgs> eBuildingLayerControlStatusChanged;

        #region ■■■■■ Building의 TextBlock 표시 용도 ■■■■■

        /// <summary>
        /// Forwards to the GMapBuildingLayer behind GMapObject; if GMapObject is some other type,
        /// the getter returns an empty string and the setter drops the value.
        /// </summary>
        public string LinkedBuildingControlID
        {
            get
            {
                GMapBuildingLayer buildingLayer = GMapObject as GMapBuildingLayer;
                if (buildingLayer == null)
                    return "";
                return buildingLayer.LinkedBuildingControlID;
            }
            set
            {
                GMapBuildingLayer buildingLayer = GMapObject as GMapBuildingLayer;
                if (buildingLayer == null)
                    return;
                buildingLayer.LinkedBuildingControlID = value;
            }
        }


        //텍스트가 보이는가
        private bool isVisibleText = false;
        /// <summary>
        /// Every assignment re-runs RefreshText, so showing or hiding the label takes effect at
        /// once.
        /// </summary>
        public bool IsVisibleText
        {
            get
            {
                return isVisibleText;
            }
            set
            {
                isVisibleText = value;
                RefreshText();
            }
        }

        //텍스트를 어느 위치에 표시할 것인가
        private GMapTextPosition textAlign = GMapTextPosition.Center;
        /// <summary>
        /// Assignments such as the one in Modify still leave textAlign at Center, but each one
        /// re-runs RefreshText.
        /// </summary>
        public GMapTextPosition TextAlign
        {
            get
            {
                return textAlign;
            }
            set
            {
                textAlign = GMapTextPosition.Center; //현재는 Center만 유효함.
                RefreshText();
            }
        }

        //텍스트의 글자색상
        private SolidColorBrush textColor = Brushes.White;
        /// <summary>
        /// As with TextAlign, the color converted in Modify is not stored; the label stays white,
        /// though each assignment re-runs RefreshText.
        /// </summary>
        public SolidColorBrush TextColor
        {
            get
            {
                return textColor;
            }
            set
            {
                textColor = Brushes.White;  //현재는 textColor 변경 불가. 
                RefreshText();
            }
        }

        //텍스트의 글자 크기
        private double textSize = 12;
        /// <summary>
        /// A new size changes the label's measured size; once layout has measured it,
        /// xTextBlockInfo_SizeChanged runs RefreshText again, which places it using the new size.
        /// </summary>
        public double TextSize
        {
            get
            {
                return textSize;
            }
            set
            {
                textSize = value;
                RefreshText();
            }
        }

        /// <summary>
        /// Shows and fills the label, then places it relative to xCanvasMain using the label's
        /// ActualWidth and ActualHeight. These are zero until WPF has laid the label out, so the
        /// first call after showing it only sets text and style; the SizeChanged handler calls back
        /// in once a size exists, and the placement happens then.
        /// </summary>
        private void RefreshText()
        {
            if (IsVisibleText)
            {
                xTextBlockInfo.Visibility = Visibility.Visible;

                GMapBuildingLayer gmapObj = GMapObject as GMapBuildingLayer;

                // If GMapObject isn't a GMapBuildingLayer, the label keeps whatever text it
                // already had, such as the name set in the constructor or in Modify.
                if (gmapObj != null)
                    xTextBlockInfo.Text = gmapObj.Name;
                xTextBlockInfo.Foreground = TextColor;
                xTextBlockInfo.FontSize = TextSize;


                if (xTextBlockInfo.ActualHeight > 0 && xTextBlockInfo.ActualWidth > 0)
                {
                    double left = 0;
                    double top = 0;
                    if (TextAlign == GMapTextPosition.Left)
                    {
                        // Side placements leave a 2 pixel gap outside the canvas edge; here the
                        // label's right edge ends 2 pixels left of the canvas.
                        left = -xTextBlockInfo.ActualWidth - 2;
                        top = xCanvasMain.ActualHeight / 2 - xTextBlockInfo.ActualHeight / 2;
                    }
                    else if (TextAlign == GMapTextPosition.Right)
                    {
                        left = xCanvasMain.ActualWidth + 2;
                        top = xCanvasMain.ActualHeight / 2 - xTextBlockInfo.ActualHeight / 2;
                    }
                    else if (TextAlign == GMapTextPosition.Top)
                    {
                        left = xCanvasMain.ActualWidth / 2 - xTextBlockInfo.ActualWidth / 2;
                        top = -xTextBlockInfo.ActualHeight - 2;
                    }
                    else if (TextAlign == GMapTextPosition.Bottom)
                    {
                        left = xCanvasMain.ActualWidth / 2 - xTextBlockInfo.ActualWidth / 2;
                        top = xCanvasMain.ActualHeight + 2;
                    }
                    else if (TextAlign == GMapTextPosition.Center)
                    {
                        // For a 120 x 80 canvas and a 40 x 16 label: left = 60 - 20 = 40 and top =
                        // 40 - 8 = 32.
                        left = xCanvasMain.ActualWidth / 2 - xTextBlockInfo.ActualWidth / 2;
                        top = xCanvasMain.ActualHeight / 2 - xTextBlockInfo.ActualHeight / 2;
                    }

                    Canvas.SetLeft(xTextBlockInfo, left);
                    Canvas.SetTop(xTextBlockInfo, top);
                }
            }
            else
            {
                // Collapsed takes the label out of layout; it keeps its last text and position for
                // when it is shown again.
                xTextBlockInfo.Visibility = Visibility.Collapsed;
            }
        }
        #endregion

        #region ■■■■■ 건물 회전 ■■■■■

        /// <summary>
        /// transGroup holds only rotateTrans and is set in the constructor as the RenderTransform
        /// of both xCanvasBackground and xCanvasResizeRotate, so one Angle change turns both
        /// canvases together.
        /// </summary>
        private TransformGroup transGroup = new TransformGroup();
        private RotateTransform rotateTrans = new RotateTransform();

        /// <summary>
        /// The angle lives on the GMapBuildingLayer model, not in the control. Without such a model
        /// the getter returns 0 and the setter does nothing, not even a redraw; every successful
        /// set calls RotateBuilding.
        /// </summary>
        public double RotateAngle    //Building의 변경된 위치각
        {
            get
            {
                GMapBuildingLayer gmapObj = GMapObject as GMapBuildingLayer;
                if (gmapObj == null)
                    return 0;
                return gmapObj.RotateAngle;
            }
            set
            {
                GMapBuildingLayer gmapObj = GMapObject as GMapBuildingLayer;
                if (gmapObj == null)
                    return;
                gmapObj.RotateAngle = value;
                RotateBuilding();
            }
        }


        /// <summary>
        /// RotateBuilding
        /// Building을 회전시킵니다.
        /// </summary>
        private void RotateBuilding()
        {
            // Copies the model's angle into the shared transform. If GMapObject is not a
            // GMapBuildingLayer, the transform keeps its previous angle, but the floors are still
            // refreshed and the event still fires.
            GMapBuildingLayer building = GMapObject as GMapBuildingLayer;
            if (building != null)
                rotateTrans.Angle = building.RotateAngle;

            DebugView.Trace(1, "[devUser01] angle = {0}", rotateTrans.Angle);

            // Floors are not under the shared transform, so each one is told to refresh through
            // RotateImage.
            List<FloorLayerControl> floorControlList = GetFloorControlList();
            for (int i = 0; i < floorControlList.Count; i++)
            {
                floorControlList[i].RotateImage();
            }

            // Raised on every call, so a rotate drag sends one ROTATE notification per mouse move.
            if (eBuildingLayerControlStatusChanged != null)
            {
                eBuildingLayerControlStatusChanged.Invoke(this, new GMapBuildingLayerControlStatusChangeEventArgs(GMapBuildingLayerControlStatusChangeEventArgs.STATUS_CHANGE_TYPE.ROTATE));
            }
        }


        //Building 회전을 위한 ROTATE 버튼 처리

        System.Windows.Point rotateImageMouseDownPoint = new System.Windows.Point();

        /// <summary>
        /// Uses the shared rotate cursor once it exists, otherwise ScrollAll; the cursor is set on
        /// this whole control and MouseLeave puts back Arrow.
        /// </summary>
        private void xImageRotateNormal_MouseEnter(object sender, MouseEventArgs e)
        {
            if (rotateBuildingMouseOverCursor != null)
            {
                Cursor = rotateBuildingMouseOverCursor;
            }
            else
            {
                Cursor = Cursors.ScrollAll;
            }
        }

        private void xImageRotateNormal_MouseLeave(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Static, so the first instance builds one cursor and every later BuildingLayerControl
        /// instance shares it.
        /// </summary>
        private static Cursor rotateBuildingMouseOverCursor;
        /// <summary>
        /// Center coordinates taken at the start of a body drag or a rotate drag; EndMove subtracts
        /// them from the final center to get the move delta.
        /// </summary>
        private PointLatLng m_CenterPointLatLng;

        /// <summary>
        /// Builds the cursor only while the static field is empty. The hotspot is the bitmap's
        /// center, for example (16, 16) for a 32 x 32 image, so the pointer's active point is the
        /// middle of the rotate icon.
        /// </summary>
        private void CreateRotateBuildingMouseOverCursor()
        {
            if (rotateBuildingMouseOverCursor == null)
            {
                System.Drawing.Bitmap bitmap = DllGoogleMapViewerMan.Properties.Resources.RotateBuilding_MouseOver;
                System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
                bitmap.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Bmp);
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);

                rotateBuildingMouseOverCursor = CursorHelper.CreateCursorWithBitmap(bitmap, (int)(bitmap.Width / 2), (int)(bitmap.Height / 2));

                bitmap = null;

                memoryStream.Close();
                memoryStream.Dispose();
                memoryStream = null;
            }
        }

        /// <summary>
        /// Starts a rotate drag. It keeps the starting angle in m_currentRotate for the delta
        /// computed on release, marks the event handled so bubbling handlers that skip handled
        /// events don't react, and captures the mouse on the rotate image so MouseMove and
        /// MouseLeftButtonUp keep arriving after the pointer leaves it.
        /// </summary>
        private void xImageRotateNormal_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            m_CenterPointLatLng = this.CenterLatLng;
            System.Console.WriteLine("Rotate 시작 ");
            m_currentRotate = this.RotateAngle;

            e.Handled = true;
            SelectOnlyMe();
            Mouse.Capture(xImageRotateNormal);
            isMouseDownRotateImage = true;

            double width = xCanvasMain.ActualWidth / 2;
            double height = xCanvasMain.ActualHeight / 2;

            // The pivot is the center of xCanvasMain in its own coordinates, for example (60, 40)
            // for a 120 x 80 building; MouseMove reads the pointer in the same coordinates.
            rotateImageMouseDownPoint = new System.Windows.Point(width, height);
        }

        private bool isMouseDownRotateImage = false;

        private double m_currentRotate = 0;

        /// <summary>
        /// Ignores moves unless a rotate drag is in progress. Each move takes the angle of the line
        /// from the pivot to the pointer from GMapMath.CalcAngle and assigns it to RotateAngle,
        /// which stores it and redraws at once; the angle is absolute, not added to the starting
        /// angle.
        /// </summary>
        private void xImageRotateNormal_MouseMove(object sender, MouseEventArgs e)
        {
            e.Handled = true;

            if (!isMouseDownRotateImage)
                return;

            var currentPoint = e.GetPosition(xCanvasMain);

            if (double.IsNaN(rotateImageMouseDownPoint.X) || double.IsNaN(rotateImageMouseDownPoint.Y))
                return;
            if (double.IsNaN(currentPoint.X) || double.IsNaN(currentPoint.Y))
                return;

            var rad = GMapMath.CalcAngle(rotateImageMouseDownPoint.X, rotateImageMouseDownPoint.Y, currentPoint.X, currentPoint.Y);
            // The cast truncates toward zero, so 37.8 becomes 37 and -12.6 becomes -12.
            this.RotateAngle = (int)rad;
        }

        /// <summary>
        /// Ends a rotate drag and ignores a release without a matching press. It frees the capture,
        /// resets the pivot to (0, 0), then passes each floor the building center and the angle
        /// change; a drag from 10 to 45 gives 35.
        /// </summary>
        private void xImageRotateNormal_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            if (!isMouseDownRotateImage)
                return;

            Mouse.Capture(null);
            isMouseDownRotateImage = false;
            rotateImageMouseDownPoint = new System.Windows.Point();

            Console.WriteLine("Rotate 끝 " + RotateAngle + " 시작 각도는 " + m_currentRotate);

            List<FloorLayerControl> list = GetFloorControlList();
            for (int i = 0; i < list.Count; i++)
            {
                list[i].MoveObjectLatLngGap(CenterLatLng, RotateAngle - m_currentRotate);
            }
        }

        /// <summary>
        /// Converts degrees to radians: 180 gives π and 90 gives about 1.5708.
        /// </summary>
        public static double DegToRad(double degrees)
        {
            return (degrees / 180) * Math.PI;
        }


        #endregion

        /// <summary>
        /// 생성자
        /// </summary>
        public BuildingLayerControl(GoogleMapControl gmapControl, GMapObject gmapObject, PointLatLng centerLatLng, PointLatLng boundLatLng, string strDescription, bool isCreateDefaultFloorLayer = false)
            : base(gmapControl, gmapObject)
        {
            // Must run first, because every x-prefixed element used below is created by it.
            InitializeComponent();

            GMapObjectType = GMapObjectType.BuildingLayer;

            //Default로 1층이 있어야 하므로, 생성시 하위 레이어인 Floor 하나를 추가해준다.
            if (isCreateDefaultFloorLayer)
            {
                // With isCreateDefaultFloorLayer the building starts with a floor named Floor1. It
                // has a fresh GUID as ID, no image, no rotation and this building's ID as parent;
                // AddFloor then replaces its center and bound with the building's own.
                string imageFilePath = "";
                double rotateAngle = 0;
                GMapFloorLayer gFloorLayer = new GMapFloorLayer(Guid.NewGuid().ToString(), "Floor1", centerLatLng, boundLatLng, strDescription, imageFilePath, rotateAngle, GMapObjectType.FloorLayer, this.ID, true);
                AddFloor(gFloorLayer);
            }
            
            // Initial label text; RefreshText later puts in the GMapBuildingLayer's name when the
            // label is shown.
            xTextBlockInfo.Text = gmapObject.Name;

            // These handlers drive body dragging. Release removes them with new delegates, which
            // compare equal to these because they have the same target and method.
            xCanvasMain.SizeChanged += new SizeChangedEventHandler(xCanvasMain_SizeChanged);
            xCanvasMain.MouseLeftButtonDown += new MouseButtonEventHandler(xCanvasMain_MouseLeftButtonDown);
            xCanvasMain.MouseMove += new MouseEventHandler(xCanvasMain_MouseMove);
            xCanvasMain.MouseLeftButtonUp += new MouseButtonEventHandler(xCanvasMain_MouseLeftButtonUp);

            // Given xCanvasResizeRotate, the same canvas whose handles RefreshResizeUIPosition
            // lays out later.
            AttachResizeUI(xCanvasResizeRotate);

            //building을 회전 시킨다.
            transGroup.Children.Add(rotateTrans);
            // Both canvases share transGroup with origin (0.5, 0.5), so each turns about its own
            // center rather than its top-left corner.
            xCanvasBackground.RenderTransformOrigin = new Point(0.5, 0.5);
            xCanvasBackground.RenderTransform = transGroup;
            xCanvasResizeRotate.RenderTransformOrigin = new Point(0.5, 0.5);
            xCanvasResizeRotate.RenderTransform = transGroup;

            DebugView.Trace(3, "[devUser01] 생성자 !! angle = {0}", RotateAngle);
            // Applies the angle already stored on the model, so a building loaded with a rotation
            // shows it from the start.
            RotateBuilding();

            xImageRotateNormal.MouseEnter += new MouseEventHandler(xImageRotateNormal_MouseEnter);
            xImageRotateNormal.MouseLeave += new MouseEventHandler(xImageRotateNormal_MouseLeave);
            xImageRotateNormal.MouseLeftButtonDown += new MouseButtonEventHandler(xImageRotateNormal_MouseLeftButtonDown);
            xImageRotateNormal.MouseMove += new MouseEventHandler(xImageRotateNormal_MouseMove);
            xImageRotateNormal.MouseLeftButtonUp += new MouseButtonEventHandler(xImageRotateNormal_MouseLeftButtonUp);

            // The Console application type hides the resize and rotate handles and locks the
            // building, so Moving, Resizing, StartResize and ForceResize return early; other types
            // show the handles and unlock. Select and Unselect are empty overrides in this class,
            // so those two calls change nothing here.
            if (GMapConstSet.GMapApplicationType == GMapApplicationType.Console)
            {
                xCanvasResizeRotate.Visibility = Visibility.Collapsed;
                xImageRotateNormal.Visibility = Visibility.Collapsed;
                
                Unselect();
                IsLocked = true;
            }
            else
            {
                xCanvasResizeRotate.Visibility = Visibility.Visible;
                xImageRotateNormal.Visibility = Visibility.Visible;
                Select();
                IsLocked = false;
            }

            // Builds the shared mouse-over cursor if no earlier instance has.
            CreateRotateBuildingMouseOverCursor();

            // Re-runs RefreshText whenever the label's measured size changes, which is how it gets
            // placed after its first layout.
            xTextBlockInfo.SizeChanged += new SizeChangedEventHandler(xTextBlockInfo_SizeChanged);
        }

        /// <summary>
        /// 인스턴스 해제에 필요한 것들을 처리
        /// </summary>
        public override void Release()
        {
            // Undoes the constructor's wiring, then releases every floor control and empties
            // xCanvasParent; GetFloorControlList returns an empty list afterwards.
            ResizeRelease();

            xCanvasMain.SizeChanged -= new SizeChangedEventHandler(xCanvasMain_SizeChanged);
            xCanvasMain.MouseLeftButtonDown -= new MouseButtonEventHandler(xCanvasMain_MouseLeftButtonDown);
            xCanvasMain.MouseMove -= new MouseEventHandler(xCanvasMain_MouseMove);
            xCanvasMain.MouseLeftButtonUp -= new MouseButtonEventHandler(xCanvasMain_MouseLeftButtonUp);

            xImageRotateNormal.MouseEnter -= new MouseEventHandler(xImageRotateNormal_MouseEnter);
            xImageRotateNormal.MouseLeave -= new MouseEventHandler(xImageRotateNormal_MouseLeave);
            xImageRotateNormal.MouseLeftButtonDown -= new MouseButtonEventHandler(xImageRotateNormal_MouseLeftButtonDown);
            xImageRotateNormal.MouseMove -= new MouseEventHandler(xImageRotateNormal_MouseMove);
            xImageRotateNormal.MouseLeftButtonUp -= new MouseButtonEventHandler(xImageRotateNormal_MouseLeftButtonUp);

            xTextBlockInfo.SizeChanged -= new SizeChangedEventHandler(xTextBlockInfo_SizeChanged);

            List<FloorLayerControl> floorList = GMapLayerUtil.GetAllChildFloorLayerControl(xCanvasParent);
            for (int i = 0; i < floorList.Count; i++)
            {
                floorList[i].Release();
            }
            xCanvasParent.Children.Clear();
        }
        /// <summary>
        /// TextBlock Size Changed
        /// </summary>
        private void xTextBlockInfo_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            RefreshText();
        }

        /// <summary>
        /// Starts a body drag. StartMove can return without setting isMouseDown, when moving is
        /// disabled or the control is locked, so its outcome is copied into
        /// m_bxCamvasMain_MouseDown and only a drag that really started here ends in EndMove.
        /// </summary>
        private void xCanvasMain_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;

            SelectOnlyMe();
            StartMove(e, xCanvasMain);

            m_bxCamvasMain_MouseDown = isMouseDown;
        }

        private bool m_bxCamvasMain_MouseDown = false;

        /// <summary>
        /// Moving does nothing unless isMouseDown is set and the control is unlocked.
        /// </summary>
        private void xCanvasMain_MouseMove(object sender, MouseEventArgs e)
        {
            Moving(e);
        }

        /// <summary>
        /// EndMove runs only for a drag that StartMove accepted from this canvas; the flag is
        /// cleared either way.
        /// </summary>
        private void xCanvasMain_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (m_bxCamvasMain_MouseDown)
                EndMove(e);
            m_bxCamvasMain_MouseDown = false;
        }


        /// <summary>
        /// Center of GetRect in local map pixels, for example (200, 150) for a rectangle at (140,
        /// 110) of 120 x 80.
        /// </summary>
        public Point GetCenter()
        {
            Rect rect = GetRect();
            Point pt = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            return pt;
        }

        /// <summary>
        /// Derives the pixel rectangle from the coordinates alone, treating BoundLatLng as a corner
        /// and doubling its distance from the center. A center at pixel (200, 150) and a bound at
        /// (260, 190) give width 120, height 80, left 140 and top 110; because of Math.Abs, a bound
        /// on any side of the center gives the same rectangle.
        /// </summary>
        public Rect GetRect()
        {
            PointLatLng centerLatLng = CenterLatLng;
            PointLatLng boundLatLng = BoundLatLng;
            Point centerPoint = gmapControl.FromLatLngToLocal(centerLatLng);
            Point boundPoint = gmapControl.FromLatLngToLocal(boundLatLng);


            double width = Math.Abs(boundPoint.X - centerPoint.X) * 2;
            double height = Math.Abs(boundPoint.Y - centerPoint.Y) * 2;

            double left = centerPoint.X - width / 2;
            double top = centerPoint.Y - height / 2;

            var rect = new Rect()
            {
                X = left,
                Y = top,
                Height = height,
                Width = width
            };

            return rect;
        }

        /// <summary>
        /// Decides whether a body drag may start. When EnableGMapObjectMove is off, only an
        /// unlocked control in the Console application type may still move. When it is on, the lock
        /// is not checked here, but Moving still refuses to move a locked control; the
        /// ConfigurationManager type always unlocks.
        /// </summary>
        protected override void StartMove(MouseButtonEventArgs e, System.Windows.FrameworkElement mouseCaptureElement)
        {
            SelectOnlyMe();

            if (!GMapEnvironment.EnableGMapObjectMove)
            {
                if (GMapConstSet.GMapApplicationType != GMapApplicationType.Console)
                {
                    return;
                }

                if (IsLocked)
                    return;
            }

            if (GMapConstSet.GMapApplicationType == GMapApplicationType.ConfigurationManager)
            {
                IsLocked = false;
            }

            // Start center for the lat/lng delta that EndMove passes to the floors.
            m_CenterPointLatLng = CenterLatLng;

            e.Handled = true;
            isMouseDown = true;
            // Pointer in gmapControl coordinates plus the capture element's canvas rectangle.
            // Moving offsets this rectangle by the pointer's total travel, not by per-move steps.
            mouseDownPoint = e.GetPosition(gmapControl);
            mouseDownRect.X = Canvas.GetLeft(mouseCaptureElement);
            mouseDownRect.Y = Canvas.GetTop(mouseCaptureElement);
            mouseDownRect.Width = mouseCaptureElement.Width;
            mouseDownRect.Height = mouseCaptureElement.Height;
            Mouse.Capture(mouseCaptureElement);
        }

        /// <summary>
        /// Shifts the whole press rectangle by the pointer's travel and converts the new center and
        /// bottom-right corner back to lat/lng, cutting pixels to int first. A press rectangle at
        /// (140, 110) of 120 x 80 with the pointer moved by (+10, -5) gives center (210, 145) and
        /// bound (270, 185).
        /// </summary>
        protected override void Moving(MouseEventArgs e)
        {
            if (!isMouseDown)
                return;
            if (IsLocked)
                return;

            Point mousePoint = e.GetPosition(gmapControl);
            double dx = mousePoint.X - mouseDownPoint.X;
            double dy = mousePoint.Y - mouseDownPoint.Y;

            Rect newRect = new Rect();
            newRect.X = mouseDownRect.X + dx;
            newRect.Y = mouseDownRect.Y + dy;
            newRect.Width = mouseDownRect.Width;
            newRect.Height = mouseDownRect.Height;

            Point newCenterPoint = new Point(newRect.X + newRect.Width / 2, newRect.Y + newRect.Height / 2);
            Point newBoundPoint = new Point(newRect.Right, newRect.Bottom);

            CenterLatLng = gmapControl.FromLocalToLatLng((int)newCenterPoint.X, (int)newCenterPoint.Y);
            BoundLatLng = gmapControl.FromLocalToLatLng((int)newBoundPoint.X, (int)newBoundPoint.Y);

            // Lays out the control from the new coordinates; the floors' MoveObjectLatLngGap is
            // called only once, in EndMove.
            UpdateGMapObjectRect();
            e.Handled = true;
        }

        /// <summary>
        /// dx is the latitude change and dy the longitude change of the center since StartMove. The
        /// drag state is cleared before the offsets go to every floor through MoveObject, and
        /// END_MOVE is raised last.
        /// </summary>
        protected override void EndMove(MouseButtonEventArgs e)
        {
            GetPoint();
            PointLatLng newCenterPoint = CenterLatLng;

            double dx = newCenterPoint.Lat - m_CenterPointLatLng.Lat;
            double dy = newCenterPoint.Lng - m_CenterPointLatLng.Lng;

            isMouseDown = false;
            Mouse.Capture(null);
            mouseDownPoint = new Point();
            mouseDownRect = new Rect();

            MoveObject(dx, dy);

            if (eBuildingLayerControlStatusChanged != null)
            {
                eBuildingLayerControlStatusChanged.Invoke(this, new GMapBuildingLayerControlStatusChangeEventArgs(GMapBuildingLayerControlStatusChangeEventArgs.STATUS_CHANGE_TYPE.END_MOVE));
            }
            e.Handled = true;
        }

        //Building 내 모든 Floor 및 객체들의 변경된 위경도 값을 갱신한다.
        public void MoveObject(double dx, double dy)
        {
            // Every floor, in child order, gets the same latitude and longitude offsets.
            List<FloorLayerControl> list = GetFloorControlList();
            for (int i = 0; i < list.Count; i++)
            {
                list[i].MoveObjectLatLngGap(dx, dy);
            }
        }


        /// <summary>
        /// Starts a handle drag only when resizing is enabled globally and the control is unlocked
        /// and selected. The press rectangle always comes from xCanvasMain, whichever handle was
        /// pressed. The handle is matched by reference: any other element gives None, which
        /// ForceResize ignores, though the mouse is still captured.
        /// </summary>
        protected override void StartResize(MouseButtonEventArgs e, System.Windows.FrameworkElement mouseCaptureElement)
        {
            if (!GMapEnvironment.EnableGMapObjectResize)
                return;
            if (IsLocked)
                return;
            if (!IsSelected)
                return;

            e.Handled = true;
            isMouseDown = true;
            mouseDownPoint = e.GetPosition(gmapControl);

            Rect rect = new Rect();
            rect.X = Canvas.GetLeft(xCanvasMain);
            rect.Y = Canvas.GetTop(xCanvasMain);
            rect.Width = xCanvasMain.Width;
            rect.Height = xCanvasMain.Height;
            mouseDownRect = rect;

            mouseDownRectangle = mouseCaptureElement as Rectangle;
            if (mouseCaptureElement == xRectangleResizeLT)
            {
                mouseDownResizeType = GMapResizeType.LT;
            }
            else if (mouseCaptureElement == xRectangleResizeT)
            {
                mouseDownResizeType = GMapResizeType.T;
            }
            else if (mouseCaptureElement == xRectangleResizeRT)
            {
                mouseDownResizeType = GMapResizeType.RT;
            }
            else if (mouseCaptureElement == xRectangleResizeL)
            {
                mouseDownResizeType = GMapResizeType.L;
            }
            else if (mouseCaptureElement == xRectangleResizeR)
            {
                mouseDownResizeType = GMapResizeType.R;
            }
            else if (mouseCaptureElement == xRectangleResizeLB)
            {
                mouseDownResizeType = GMapResizeType.LB;
            }
            else if (mouseCaptureElement == xRectangleResizeB)
            {
                mouseDownResizeType = GMapResizeType.B;
            }
            else if (mouseCaptureElement == xRectangleResizeRB)
            {
                mouseDownResizeType = GMapResizeType.RB;
            }
            else
            {
                mouseDownResizeType = GMapResizeType.None;
            }
            Mouse.Capture(mouseCaptureElement);
        }

        /// <summary>
        /// Passes the press rectangle and the pointer's total travel since the press, so each move
        /// works out the size again from the start; dragging back to the start point gives back the
        /// original size.
        /// </summary>
        protected override void Resizing(MouseEventArgs e)
        {
            if (!isMouseDown) return;
            if (IsLocked)
                return;

            Point mousePoint = e.GetPosition(gmapControl);
            double dx = mousePoint.X - mouseDownPoint.X;
            double dy = mousePoint.Y - mouseDownPoint.Y;

            ForceResize(mouseDownRect, dx, dy, mouseDownResizeType);
            e.Handled = true;
        }
        protected override void EndResize(MouseButtonEventArgs e)
        {
            // Clears all drag state, so later Moving or Resizing calls see isMouseDown false and
            // return.
            isMouseDown = false;
            Mouse.Capture(null);
            mouseDownPoint = new Point();
            mouseDownRect = new Rect();
            mouseDownRectangle = null;
            mouseDownResizeType = GMapResizeType.None;

            e.Handled = true;
        }

        /// <summary>
        /// Go To Ready Status
        /// Building Symbol을 등록하기 위한 준비상태가 되도록 조정함.
        /// </summary>
        public void GoReadyStatus()
        {
            // Makes the background clickable, shows the rotate image and selection border, and
            // hides every floor. ExitReadyStatus undoes only the hit testing and the border;
            // floors stay hidden until ChangeFloor shows one.
            xCanvasBackground.IsHitTestVisible = true;

            xImageRotateNormal.Visibility = Visibility.Visible;

            xBorderSelect.Visibility = Visibility.Visible;

            List<FloorLayerControl> list = GetFloorControlList();
            for (int i = 0; i < list.Count; i++)
            {
                list[i].Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Exit Ready Status
        /// </summary>
        public void ExitReadyStatus()
        {
            xCanvasBackground.IsHitTestVisible = false;
            xBorderSelect.Visibility = Visibility.Collapsed;
        }



        /// <summary>
        /// GetBoundRect
        /// </summary>
        /// <param name="rect"></param>
        /// <returns></returns>
        public Rect GetBoundRect(Rect rect)
        {
            // Returns the axis-aligned bounds of rect after rotation by rotateTrans. That
            // transform has no center set, so it turns about (0, 0) of rect's coordinates: at 90
            // degrees, (0, 0, 100, 50) becomes (-50, 0, 50, 100).
            return rotateTrans.TransformBounds(rect);
        }

        /// <summary>
        /// xCanvasMain Size Changed
        /// </summary>
        private void xCanvasMain_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }


        /// <summary>
        /// - 크기가 변경 되었을 때 처리함.
        /// </summary>
        private void HandleSizeChanged()
        {
            // Sizes the background, handle canvas, back rectangle and selection border to match
            // xCanvasMain; UpdateGMapObjectRect calls this after every layout.
            xCanvasBackground.Width = xCanvasMain.Width;
            xCanvasBackground.Height = xCanvasMain.Height;
            xCanvasResizeRotate.Width = xCanvasMain.Width;
            xCanvasResizeRotate.Height = xCanvasMain.Height;

            xRectangleBack.Width = xCanvasMain.Width;
            xRectangleBack.Height = xCanvasMain.Height;
            xBorderSelect.Width = xCanvasMain.Width;
            xBorderSelect.Height = xCanvasMain.Height;

            // Centers the rotate image horizontally and sets its top to minus its own height, so
            // it sits just above the building's top edge.
            Canvas.SetLeft(xImageRotateNormal, xCanvasMain.Width / 2 - xImageRotateNormal.ActualWidth / 2);
            Canvas.SetTop(xImageRotateNormal, -xImageRotateNormal.Height);

            
            // The label and handles depend on the new size, so both are refreshed last.
            RefreshText();

            RefreshResizeUIPosition(xCanvasResizeRotate);
        }

        /// <summary>
        /// Places the eight handles around the edge of parentCanvas: corner squares of
        /// resizeDefaultWidth by resizeDefaultHeight and edge strips filling the gaps between them.
        /// With a 120 x 80 canvas and a default size of 8, the top strip starts at x 8 and is 104
        /// wide, the right-top square sits at x 112, and the side strips are 64 tall.
        /// </summary>
        protected override void RefreshResizeUIPosition(Canvas parentCanvas)
        {
            // Left Top
            Canvas.SetLeft(xRectangleResizeLT, 0);
            Canvas.SetTop(xRectangleResizeLT, 0);

            // Top
            Canvas.SetLeft(xRectangleResizeT, resizeDefaultWidth);
            Canvas.SetTop(xRectangleResizeT, 0);
            double width = parentCanvas.Width - resizeDefaultWidth * 2;
            // A canvas narrower than two corner squares gets a zero-width strip rather than a
            // negative width, which WPF would reject.
            if (width < 0)
                width = 0;
            xRectangleResizeT.Width = width;

            // Right Top
            Canvas.SetLeft(xRectangleResizeRT, parentCanvas.Width - resizeDefaultWidth);
            Canvas.SetTop(xRectangleResizeRT, 0);

            // Left
            Canvas.SetLeft(xRectangleResizeL, 0);
            Canvas.SetTop(xRectangleResizeL, resizeDefaultHeight);
            double height = parentCanvas.Height - resizeDefaultHeight * 2;
            if (height < 0)
                height = 0;
            xRectangleResizeL.Height = height;

            // Right
            Canvas.SetLeft(xRectangleResizeR, parentCanvas.Width - resizeDefaultWidth);
            Canvas.SetTop(xRectangleResizeR, resizeDefaultHeight);
            height = parentCanvas.Height - resizeDefaultHeight * 2;
            if (height < 0)
                height = 0;
            xRectangleResizeR.Height = height;

            // Left Bottom
            Canvas.SetLeft(xRectangleResizeLB, 0);
            Canvas.SetTop(xRectangleResizeLB, parentCanvas.Height - resizeDefaultHeight);

            // Bottom
            Canvas.SetLeft(xRectangleResizeB, resizeDefaultWidth);
            Canvas.SetTop(xRectangleResizeB, parentCanvas.Height - resizeDefaultHeight);
            width = parentCanvas.Width - resizeDefaultWidth * 2;
            if (width < 0)
                width = 0;
            xRectangleResizeB.Width = width;

            // Right Bottom
            Canvas.SetLeft(xRectangleResizeRB, parentCanvas.Width - resizeDefaultWidth);
            Canvas.SetTop(xRectangleResizeRB, parentCanvas.Height - resizeDefaultHeight);
        }

        /// <summary>
        /// GetFloorControlList
        /// </summary>
        /// <returns></returns>
        public List<FloorLayerControl> GetFloorControlList()
        {
            // Only direct children of xCanvasParent that are FloorLayerControl, in child order; a
            // new list is returned each call.
            List<FloorLayerControl> list = new List<FloorLayerControl>();
            for (int i = 0; i < xCanvasParent.Children.Count; i++)
            {
                FloorLayerControl floorControl = xCanvasParent.Children[i] as FloorLayerControl;
                if (floorControl != null)
                {
                    list.Add(floorControl);
                }
            }
            return list;
        }

        /// <summary>
        /// Find FloorControl
        /// - floorID로 빌딩 안의 층 컨트롤을 찾음.
        /// </summary>
        /// <param name="floorID"></param>
        /// <returns></returns>
        public FloorLayerControl FindFloorControl(string floorID)
        {
            // Blank IDs return null. IDs compare without regard to case through ToUpper, and the
            // first match in child order wins.
            if (string.IsNullOrWhiteSpace(floorID))
                return null;

            List<FloorLayerControl> list = GetFloorControlList();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].ID.ToUpper() == floorID.ToUpper())
                    return list[i];
            }
            return null;
        }

        /// <summary>
        /// AddFloor
        /// - 건물 내 층을 추가함.
        /// </summary>
        /// <param name="gmapFloorLayer"></param>
        public void AddFloor(GMapFloorLayer gmapFloorLayer)
        {
            // The floor always takes the building's current footprint, whatever coordinates its
            // model came with.
            gmapFloorLayer.CenterLatLng = CenterLatLng;
            gmapFloorLayer.BoundLatLng = BoundLatLng;

            FloorLayerControl floorControl = new FloorLayerControl(gmapControl, this, gmapFloorLayer);
            xCanvasParent.Children.Add(floorControl);
            // Lays out the new floor before the building works itself out again below.
            floorControl.UpdateGMapObjectRect();

            ExitReadyStatus();
            // Resizing from GetRect with zero gaps keeps the same rectangle but runs the full
            // ForceResize path. Coordinates are recomputed from whole pixels, the model's pixel
            // fields and pinned size are written, the visible floor is laid out and FORCE_RESIZE
            // is raised. Nothing happens while the building is locked or under 48 pixels on either
            // side.
            ForceResize(GetRect(), 0, 0, GMapResizeType.B); //강제로 층 사이즈가 변경되게 한다.(층 리스트 컨트롤에 아이템이 보이도록 하기 위함)
        }

        /// <summary>
        /// First floor in child order whose Visibility is Visible, or null when none is, as after
        /// GoReadyStatus.
        /// </summary>
        public FloorLayerControl GetCurrentVisibleFloor()
        {
            List<FloorLayerControl> list = GetFloorControlList();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Visibility == Visibility.Visible)
                    return list[i];
            }
            return null;
        }

        /// <summary>
        /// ChangeFloor
        /// - 현재 보이는 층을 변경한다.
        /// </summary>
        /// <param name="floorID"></param>
        /// <returns></returns>
        public bool ChangeFloor(string floorID)
        {
            // Shows the floor whose ID matches, ignoring case, and collapses the others. If no
            // floor matches, it returns false and changes no visibility. With duplicate IDs the
            // last match is shown, and earlier matches keep their current visibility, since they
            // are neither shown nor put on the hide list.
            if (string.IsNullOrWhiteSpace(floorID))
                return false;

            FloorLayerControl bShowFloorLayerControl = null;

            List<FloorLayerControl> list = new List<FloorLayerControl>();
            for (int i = 0; i < xCanvasParent.Children.Count; i++)
            {
                FloorLayerControl floorControl = xCanvasParent.Children[i] as FloorLayerControl;
                if (floorControl != null)
                {
                    if (floorControl.ID.ToUpper() == floorID.ToUpper())
                    {
                        bShowFloorLayerControl = floorControl;
                    }
                    else
                    {
                        list.Add(floorControl);
                    }
                }
            }
            if (bShowFloorLayerControl == null)
                return false;

            for (int i = 0; i < list.Count; i++)
            {
                list[i].Visibility = Visibility.Collapsed;
            }

            bShowFloorLayerControl.Visibility = Visibility.Visible; //해당 층만 보이도록.

            bShowFloorLayerControl.UpdateGMapObjectRect();  //해당 층의 사이즈에 맞게끔 Building의 사이즈가 변경되도록 함.

            ExitReadyStatus();

            // The newly shown floor starts with none of its children selected.
            bShowFloorLayerControl.UnselectAllChild();
            GMapMessenger.Instance.CommandUpdateGMapFloorListSelection(bShowFloorLayerControl.ID);  ///선택된 FloorList정보를 반영하도록 메신저 전달.

            return true;
        }


        /// <summary>
        /// ChangeFloor
        /// </summary>
        /// <param name="floorControl"></param>
        /// <returns></returns>
        public bool ChangeFloor(FloorLayerControl floorControl)
        {
            // Matches by ID, not by reference, so whichever control carries that ID is shown.
            if (floorControl == null)
                return false;
            return ChangeFloor(floorControl.ID);
        }

        /// <summary>
        /// Remove Floor
        /// - 건물 내의 floor를 제거함.
        /// </summary>
        /// <param name="floorID"></param>
        public bool RemoveFloor(string floorID)
        {
            // Searches from the end, so with duplicate IDs only the last match is removed.
            // Listeners are told before the floor is released and taken off the canvas; a blank or
            // unknown ID returns false.
            if (string.IsNullOrWhiteSpace(floorID))
                return false;

            List<FloorLayerControl> list = GMapLayerUtil.GetAllChildFloorLayerControl(xCanvasParent);
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list[i].ID.ToUpper() == floorID.ToUpper())
                {
                    GMapMessenger.Instance.NotifyGMapFloorLayerRemoved(list[i].GMapObject as GMapFloorLayer);
                    list[i].Release();
                    xCanvasParent.Children.Remove(list[i]);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// ClearFloor
        /// </summary>
        public void ClearFloor()
        {
            // Removes every floor, last first, telling listeners, releasing and detaching each in
            // turn; GetCurrentVisibleFloor then returns null.
            List<FloorLayerControl> list = GMapLayerUtil.GetAllChildFloorLayerControl(xCanvasParent);
            for (int i = list.Count - 1; i >= 0; i--)
            {
                GMapMessenger.Instance.NotifyGMapFloorLayerRemoved(list[i].GMapObject as GMapFloorLayer);
                list[i].Release();
                xCanvasParent.Children.Remove(list[i]);
            }
        }

        /// <summary>
        /// GetGMapBuildingLayer_IncludeFloorAndObjectsInfo
        /// 자신의 정보 뿐 아니라, 하위 컨트롤의 정보까지 포함한 정보를 GMap 오브젝트 타입으로 반환.
        /// </summary>
        /// <returns></returns>
        public GMapBuildingLayer GetGMapBuildingLayer_IncludeFloorAndObjectsInfo()
        {
            // Returns null if the control holds no GMapBuildingLayer or the clone is not one. Each
            // floor adds a snapshot, objects included, to the clone's GMapFloorList in child
            // order.
            GMapBuildingLayer gmap = GMapObject as GMapBuildingLayer;
            if (gmap == null)
                return null;

            GMapBuildingLayer retGMap = gmap.Clone() as GMapBuildingLayer;
            if (retGMap == null)
                return null;

            List<FloorLayerControl> list = GetFloorControlList();

            for (int i = 0; i < list.Count; i++)
            {
                retGMap.GMapFloorList.Add(list[i].GetGMapFloorLayer_IncludeObjectsInfo());
            }

            return retGMap;
        }

        /// <summary>
        /// Moves the building without resizing it by keeping the bound's offset from the center. A
        /// center of (10.000, 20.000) with a bound of (9.999, 20.002), moved to (10.100, 20.100),
        /// gets a bound of (10.099, 20.102). MoveObjectLatLngGap is not called;
        /// UpdateGMapObjectRect only copies the new coordinates to the visible floor.
        /// </summary>
        public void Move(PointLatLng centerLatLng)
        {
            double dx = this.BoundLatLng.Lat - this.CenterLatLng.Lat;
            double dy = this.BoundLatLng.Lng - this.CenterLatLng.Lng;

            CenterLatLng = centerLatLng;
            BoundLatLng = new PointLatLng(centerLatLng.Lat + dx, centerLatLng.Lng + dy);

            UpdateGMapObjectRect();
        }

        public override void AutoSelect(Rect trackerRect)
        {
        }
        public override void Select()
        {
        }

        public override void Unselect()
        {
        }

        public override void ForceMove(Point newLeftTopPoint)
        {
            return;
        }

        public override void ForceMove(Rect newRect)
        {
            return;
        }

        /// <summary>
        /// Builds a new rectangle from originRect by moving the corner or edge named by resizeType
        /// by (gapX, gapY); None returns with no change, and so does any lock. For LT without ratio
        /// fitting, origin (140, 110, 120, 80) with gaps (10, 4) gives corners (150, 114) and (260,
        /// 190), a 110 x 76 rectangle.
        /// </summary>
        public override void ForceResize(Rect originRect, double gapX, double gapY, GMapResizeType resizeType)
        {
            if (IsLocked)
                return;

            Point newLeftTopPoint = new Point();
            Point newBottomRightPoint = new Point();

            if (resizeType == GMapResizeType.LT)
            {
                // Ratio fitting uses the larger signed gap for both axes: (10, 4) becomes (10, 10)
                // and (-10, -4) becomes (-4, -4).
                if (IsFitRatioWhenResizing)
                {
                    if (gapX > gapY)
                    {
                        gapY = gapX;
                    }
                    else
                    {
                        gapX = gapY;
                    }
                }

                newLeftTopPoint = new Point(originRect.Left + gapX, originRect.Top + gapY);
                newBottomRightPoint = new Point(originRect.Right, originRect.Bottom);
            }
            else if (resizeType == GMapResizeType.T)
            {
                // The top edge moves only up or down unless ratio fitting is on; then the left
                // edge moves by the same amount.
                gapX = 0;

                if (IsFitRatioWhenResizing)
                {
                    gapX = gapY;
                }

                newLeftTopPoint = new Point(originRect.Left + gapX, originRect.Top + gapY);
                newBottomRightPoint = new Point(originRect.Right, originRect.Bottom);
            }
            else if (resizeType == GMapResizeType.RT)
            {
                // At the right-top corner the axes grow in opposite directions, so the fitted gaps
                // get opposite signs: (10, 3) becomes (10, -10), growing the rectangle 10 pixels
                // right and 10 up.
                if (IsFitRatioWhenResizing)
                {
                    if (gapX > gapY)
                    {
                        gapY = -gapX;
                    }
                    else
                    {
                        gapX = -gapY;
                    }
                }

                newLeftTopPoint = new Point(originRect.Left, originRect.Top + gapY);
                newBottomRightPoint = new Point(originRect.Right + gapX, originRect.Bottom);
            }
            else if (resizeType == GMapResizeType.L)
            {
                // Without ratio fitting the top stays put; with it, the top moves by the same
                // amount as the left edge.
                gapY = 0;

                if (IsFitRatioWhenResizing)
                {
                    gapY = gapX;
                }

                newLeftTopPoint = new Point(originRect.Left + gapX, originRect.Top + gapY);
                newBottomRightPoint = new Point(originRect.Right, originRect.Bottom);
            }
            else if (resizeType == GMapResizeType.R)
            {
                // With ratio fitting the bottom edge follows the right edge by gapX.
                gapY = 0;

                if (IsFitRatioWhenResizing)
                {
                    gapY = gapX;
                }

                newLeftTopPoint = new Point(originRect.Left, originRect.Top);
                newBottomRightPoint = new Point(originRect.Right + gapX, originRect.Bottom + gapY);
            }
            else if (resizeType == GMapResizeType.LB)
            {
                // As with RT, the fitted gaps get opposite signs: (-10, 4) becomes (-4, 4),
                // growing the rectangle 4 pixels left and 4 down.
                if (IsFitRatioWhenResizing)
                {
                    if (gapX > gapY)
                    {
                        gapY = -gapX;
                    }
                    else
                    {
                        gapX = -gapY;
                    }
                }

                newLeftTopPoint = new Point(originRect.Left + gapX, originRect.Top);
                newBottomRightPoint = new Point(originRect.Right, originRect.Bottom + gapY);
            }
            else if (resizeType == GMapResizeType.B)
            {
                // With ratio fitting the right edge follows the bottom by gapY; AddFloor uses this
                // type with zero gaps to work out the layout again without resizing.
                gapX = 0;

                if (IsFitRatioWhenResizing)
                {
                    gapX = gapY;
                }

                newLeftTopPoint = new Point(originRect.Left, originRect.Top);
                newBottomRightPoint = new Point(originRect.Right + gapX, originRect.Bottom + gapY);
            }
            else if (resizeType == GMapResizeType.RB)
            {
                // Same fitting rule as LT: both gaps take the larger signed value.
                if (IsFitRatioWhenResizing)
                {
                    if (gapX > gapY)
                    {
                        gapY = gapX;
                    }
                    else
                    {
                        gapX = gapY;
                    }
                }

                newLeftTopPoint = new Point(originRect.Left, originRect.Top);
                newBottomRightPoint = new Point(originRect.Right + gapX, originRect.Bottom + gapY);
            }
            else
            {
                return;
            }

            Rect newRectTmp = GetRectFromTwoPoints(newLeftTopPoint, newBottomRightPoint);
            // Rectangles under 48 pixels wide or high are turned down whole, with no coordinate
            // change and no event, so a drag past the minimum stops at the last size accepted.
            if (newRectTmp.Width < 48) return;
            if (newRectTmp.Height < 48) return;

            var centerPoint = new Point(newRectTmp.X + newRectTmp.Width / 2, newRectTmp.Y + newRectTmp.Height / 2);
            var boundPoint = new Point(newRectTmp.Right, newRectTmp.Bottom);
            // Center and bottom-right corner are cut to whole pixels before conversion, as in
            // Moving.
            CenterLatLng = gmapControl.FromLocalToLatLng((int)centerPoint.X, (int)centerPoint.Y);
            BoundLatLng = gmapControl.FromLocalToLatLng((int)boundPoint.X, (int)boundPoint.Y);

            // Pinned width and height are written only here; UpdateGMapObjectRect below rewrites
            // the other four fields from the new layout.
            GMapUIObject gmapObj = GMapObject as GMapUIObject;
            if (gmapObj != null)
            {
                gmapObj.ObjectX = newRectTmp.X;
                gmapObj.ObjectY = newRectTmp.Y;
                gmapObj.ObjectWidth = newRectTmp.Width;
                gmapObj.ObjectHeight = newRectTmp.Height;
                gmapObj.PinnedWidth = newRectTmp.Width;
                gmapObj.PinnedHeight = newRectTmp.Height;
            }

            UpdateGMapObjectRect();
            if (eBuildingLayerControlStatusChanged != null)
            {
                eBuildingLayerControlStatusChanged.Invoke(this, new GMapBuildingLayerControlStatusChangeEventArgs(GMapBuildingLayerControlStatusChangeEventArgs.STATUS_CHANGE_TYPE.FORCE_RESIZE));
            }
        }

        public void UpdateIntenalBuildingObject()
        {
            // Checks this control's laid-out rectangle against the floor that
            // GMapLayerUtil.GetParentFollorLayerControl returns; without one, nothing happens. If
            // the building is not fully inside, its center is set to the floor's center and
            // ForceMove gets the floor's pixel center.
            FloorLayerControl floorControl = GMapLayerUtil.GetParentFollorLayerControl(this);
            if (floorControl == null)
                return;

            Rect floorRect = floorControl.GetRect();
            Rect buildingRect = GetLocalRect();

            if (!floorRect.Contains(buildingRect))
            {
                Console.WriteLine("건물 밖을 벗어남");

                this.CenterLatLng = floorControl.CenterLatLng;
                ForceMove(floorControl.GetCenter());
                
            }
        }

        public override void ForceResize(Rect newRect)
        {
            return;
        }

        public override void Modify(GMapObject gmapObject)
        {
            // Applies edited values: the name always; for a GMapBuilding the angle and label
            // settings; for a GMapBuildingLayer only the angle. The angle redraws through the
            // RotateAngle setter before the explicit RotateBuilding call, the floors refresh their
            // images after that, and the layout is worked out last.
            GMapObject.Name = gmapObject.Name;
            xTextBlockInfo.Text = gmapObject.Name;

            if (gmapObject is GMapBuilding)
            {
                RotateAngle = (gmapObject as GMapBuilding).RotateAngle;
                IsVisibleText = (gmapObject as GMapBuilding).IsVisibleText;
                TextSize = (gmapObject as GMapBuilding).TextSize;
                TextAlign = (gmapObject as GMapBuilding).TextAlign;
                TextColor = GMapColorUtil.ConvertFromString((gmapObject as GMapBuilding).TextColor);



                DebugView.Trace(2, "[devUser01] Modify()_1 angle = {0}", RotateAngle);
                RotateBuilding();
            }
            else if (gmapObject is GMapBuildingLayer)
            {
                RotateAngle = (gmapObject as GMapBuildingLayer).RotateAngle;
                DebugView.Trace(2, "[devUser01] Modify()_2 angle = {0}", RotateAngle);
                RotateBuilding();
            }

            List<FloorLayerControl> list = GetFloorControlList();
            for (int i = 0; i < list.Count; i++)
            {
                list[i].RotateImage();
            }

            UpdateGMapObjectRect();
        }

        public override Rect GetLocalRect()
        {
            // Reads xCanvasMain's current canvas position and size. It matches GetRect just after
            // UpdateGMapObjectRect, which lays out xCanvasMain from the same conversion, whereas
            // GetRect converts the coordinates again on every call.
            Rect rect = new Rect();
            rect.X = Canvas.GetLeft(xCanvasMain);
            rect.Y = Canvas.GetTop(xCanvasMain);
            rect.Width = xCanvasMain.Width;
            rect.Height = xCanvasMain.Height;

            return rect;
        }

        public override void UpdateGMapObjectRect()
        {
            // Converts both coordinates to pixels on each call, so the pixel position follows the
            // conversion at that moment; the doubling is the same as in GetRect.
            var centerPixelPoint = gmapControl.FromLatLngToLocal(CenterLatLng);
            var boundPixelPoint = gmapControl.FromLatLngToLocal(BoundLatLng);

            var width = Math.Abs(boundPixelPoint.X - centerPixelPoint.X) * 2;
            var height = Math.Abs(boundPixelPoint.Y - centerPixelPoint.Y) * 2;

            //building 이미지의 경우 center를 회전축으로 회전시키도록 함
            Canvas.SetLeft(xCanvasMain, centerPixelPoint.X - width / 2);
            Canvas.SetTop(xCanvasMain, centerPixelPoint.Y - height / 2);
            xCanvasMain.Width = width;
            xCanvasMain.Height = height;
            // The handle canvas gets the same place and size as xCanvasMain, so its handles and
            // rotation line up with the body.
            Canvas.SetLeft(xCanvasResizeRotate, Canvas.GetLeft(xCanvasMain));
            Canvas.SetTop(xCanvasResizeRotate, Canvas.GetTop(xCanvasMain));
            xCanvasResizeRotate.Width = xCanvasMain.Width;
            xCanvasResizeRotate.Height = xCanvasMain.Height;

            HandleSizeChanged();

            // The model's pixel fields mirror the laid-out canvas after each layout.
            GMapUIObject gmapObj = GMapObject as GMapUIObject;
            if (gmapObj != null)
            {
                gmapObj.ObjectX = Canvas.GetLeft(xCanvasMain);
                gmapObj.ObjectY = Canvas.GetTop(xCanvasMain);
                gmapObj.ObjectWidth = xCanvasMain.Width;
                gmapObj.ObjectHeight = xCanvasMain.Height;
            }

            // Only visible floors are updated, both the control and its model; hidden floors keep
            // their previous coordinates.
            List<FloorLayerControl> floorList = GMapLayerUtil.GetAllChildFloorLayerControl(xCanvasParent);
            for (int i = 0; i < floorList.Count; i++)
            {
                GMapFloorLayer gmapFloorLayerObj = floorList[i].GMapObject as GMapFloorLayer;
                if (floorList[i].Visibility == Visibility.Visible && gmapFloorLayerObj != null)
                {
                    floorList[i].CenterLatLng = CenterLatLng;
                    floorList[i].BoundLatLng = BoundLatLng;

                    gmapFloorLayerObj.CenterLatLng = CenterLatLng;
                    gmapFloorLayerObj.BoundLatLng = BoundLatLng;

                    floorList[i].UpdateGMapObjectRect();
                }
            }
        }
    }
}
