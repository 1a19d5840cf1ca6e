/*
 * Floating live-video popup for a camera icon on the map. It asks the console to open or close a
 * stream through a request delegate, records whether its own stream is open in a shared static
 * tile count, and blinks its border when a camera event carrying a Log arrives. Its place is kept
 * as a pixel offset from the icon's center, stored on the GMapCamera. Placement, resizing and
 * dragging each either read that offset or recompute it, then redraw the connecting line.
 * SetRequestForXScreen must come before MediaOpen can send anything, and Release closes the stream
 * before it drops the delegate.
 */
using CommonLib;
using CommonLib.Control;
using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace DllGoogleMapViewerMan.Controls
{
    /// <summary>
    /// CameraViewControl.xaml에 대한 상호 작용 논리
    /// 카메라 아이콘의 라이브 영상 팝업. 영상 열기/닫기는 RequestObj(REQ_OPEN_PTZ_CONTROL / REQ_CLOSE_PTZ_CONTROL,
    /// m_lstData[0] = MediaReq)로 콘솔에 요청하고, 아이콘과는 연결선으로 이어진다.
    /// 위치는 아이콘 중심에서 (DistanceXFromIcon, DistanceYFromIcon) 픽셀만큼 떨어진 곳이다.
    /// </summary>
    public partial class CameraViewControl : GMapObjectControl
    {
        #region Public Members

        // 열려 있는 영상 타일 수 (모든 카메라 뷰 합계)
        public static int currentActiveVideoTileNum = 0;

        /// <summary>
        /// When set, the view is placed relative to this icon and the connecting line is drawn to
        /// it; when null, the base placement is used and the line is never updated.
        /// </summary>
        public CameraIconControl CameraIconControl { get; set; }

        #endregion

        #region Private Members

        /// <summary>
        /// Send path for open and close requests. It is null until SetRequestForXScreen and again
        /// after DisposeXScreen, and RequestMedia sends nothing while it is null.
        /// </summary>
        private GMapFactory.Dele_Request requestForXScreen;
        /// <summary>
        /// Guards MediaOpen and MediaClose, so each successful open is matched by exactly one
        /// decrement of currentActiveVideoTileNum.
        /// </summary>
        private bool isMediaOpened;
        private DispatcherTimer blinkTimer = new DispatcherTimer();

        #endregion

        #region Constructors

        public CameraViewControl(GoogleMapControl gmapControl, GMapObject gmapObject) : base(gmapControl, gmapObject)
        {
            InitializeComponent();

            GMapObjectType = GMapObjectType.Camera;

            GMapCamera camera = gmapObject as GMapCamera;
            // Starts hidden unless the camera object asks for its view to be visible; a non-camera
            // object always starts collapsed.
            Visibility = (camera != null && camera.IsVisibleCameraView) ? Visibility.Visible : Visibility.Collapsed;

            xTextBlockName.Text = gmapObject.Name;
            AttachResizeUI(xCanvasMain);

            this.SizeChanged += CameraViewControl_SizeChanged;
            blinkTimer.Interval = TimeSpan.FromSeconds(0.3);
            blinkTimer.Tick += blinkTimer_Tick;
        }

        /// <summary>
        /// DisposeXScreen runs while the request delegate is still set, so the close request can
        /// still be sent. ResizeRelease pairs with AttachResizeUI in the constructor.
        /// </summary>
        public override void Release()
        {
            base.Release();

            DisposeXScreen();
            this.SizeChanged -= CameraViewControl_SizeChanged;
            blinkTimer.Tick -= blinkTimer_Tick;

            ResizeRelease();
        }

        #endregion

        #region Video

        public void SetRequestForXScreen(GMapFactory.Dele_Request requestForXScreen)
        {
            this.requestForXScreen = requestForXScreen;
        }

        public void MediaOpen()
        {
            if (isMediaOpened)
                return;

            // The open state and the tile count change only when the request was actually handed
            // to the delegate, not when it was refused for a missing delegate or an ID that is not
            // a Guid.
            if (RequestMedia(REQ_TYPE.REQ_OPEN_PTZ_CONTROL) == false)
                return;

            isMediaOpened = true;
            currentActiveVideoTileNum++;
        }

        public void MediaClose()
        {
            if (!isMediaOpened)
                return;

            // The state is cleared and the count lowered even when RequestMedia returns false, so
            // a view that could not send the close request still counts as closed.
            RequestMedia(REQ_TYPE.REQ_CLOSE_PTZ_CONTROL);

            isMediaOpened = false;
            currentActiveVideoTileNum--;
        }

        // 서비스 정지 : 깜박임을 멈추고 영상을 닫는다.
        public void ForceMediaClose()
        {
            StopBlinkRect();
            MediaClose();
        }

        // 재생을 멈추고 요청 경로를 끊는다.
        public void DisposeXScreen()
        {
            // MediaClose needs the delegate, so the stream is closed before the delegate is
            // dropped.
            ForceMediaClose();
            requestForXScreen = null;
        }

        // 영상은 콘솔(XScreen)이 그린다. 뷰에서 더 할 일은 없다.
        public void OnResponse(RequestObj ResObj)
        {
        }

        public void OnEvent(EventObj EvtObj)
        {
            // 서버 연결 끊김 / 재부팅 : 영상이 끊겼다.
            if (EvtObj.m_nCommand == EVENT_TYPE.OTHER_ETC)
            {
                // The stream is already gone, so only the local state and the count are reset, and
                // no close request is sent.
                if (isMediaOpened)
                {
                    isMediaOpened = false;
                    currentActiveVideoTileNum--;
                }
                return;
            }

            // 카메라의 이벤트 : 테두리를 깜박인다.
            if (EvtObj.m_lstData.Count > 0 && EvtObj.m_lstData[0] is Log)
            {
                // The timer keeps toggling until StopBlinkRect is called; a second event while it
                // runs changes nothing.
                blinkTimer.Start();
            }
        }

        /// <summary>
        /// Returns true once the request is handed to the delegate, which says nothing of whether
        /// the console opened the stream. The camera's Guid comes from this control's ID.
        /// </summary>
        private bool RequestMedia(REQ_TYPE command)
        {
            Guid cameraUuid;
            if (requestForXScreen == null || !Guid.TryParse(ID, out cameraUuid))
                return false;

            // GMapContainerControl.OnResponse 가 응답을 m_nScreenID == 숫자 ID 로 찾아온다.
            int screenID;
            // The screen ID is the icon's ID read as a number: an icon ID of "17" gives 17, and a
            // non-numeric ID leaves 0. Without an icon, the view's own ID is used, which has just
            // parsed as a Guid and so gives 0.
            int.TryParse(CameraIconControl != null ? CameraIconControl.ID : ID, out screenID);

            MediaReq medReq = new MediaReq();
            medReq.Uuid = cameraUuid;
            medReq.m_nScreenID = screenID;
            // The secondary stream is requested for this popup.
            medReq.m_nStreamType = STREAM_TYPE.STREAM_SECONDARY;

            RequestObj reqObj = new RequestObj(command);
            reqObj.m_nNodeUuid = cameraUuid;
            reqObj.m_nScreenID = screenID;
            reqObj.m_lstData.Add(medReq);

            requestForXScreen(reqObj);
            return true;
        }

        #endregion

        #region Show / Blink

        public void ToggleShow()
        {
            if (Visibility == Visibility.Collapsed)
            {
                xTextBlockName.Text = GMapObject.Name;
                // Placement comes before the line, because UpdateConnectLinePosition reads the
                // Canvas.Left and Canvas.Top that UpdateGMapObjectRect sets.
                Show();
                UpdateGMapObjectRect();
                UpdateConnectLinePosition();
            }
            else
            {
                Hide();
            }
        }

        public void StopBlinkRect()
        {
            blinkTimer.Stop();
            // Hidden rather than Collapsed keeps the rectangle's layout, and it also clears a
            // rectangle stopped mid-blink in its lit state.
            xRectangleBlink.Visibility = Visibility.Hidden;
        }

        private void blinkTimer_Tick(object sender, EventArgs e)
        {
            xRectangleBlink.Visibility = (xRectangleBlink.Visibility == Visibility.Visible) ? Visibility.Hidden : Visibility.Visible;
        }

        #endregion

        #region Position / Size

        // 아이콘 중심 + 아이콘과의 거리에 놓는다.
        public override void UpdateGMapObjectRect()
        {
            GMapCamera camera = GMapObject as GMapCamera;
            if (CameraIconControl == null || camera == null)
            {
                base.UpdateGMapObjectRect();
                return;
            }

            Rect iconRect = CameraIconControl.GetLocalRect();
            Width = camera.PinnedWidth;
            Height = camera.PinnedHeight;
            // Example: icon rect (100, 200, 32, 32) has its center at (116, 216). With an offset
            // of (150, -80) and a pinned size of 320 x 240, left is 116 + 150 - 160 = 106 and top
            // is 216 - 80 - 120 = 16.
            Canvas.SetLeft(this, iconRect.X + iconRect.Width / 2 + camera.DistanceXFromIcon - Width / 2);
            Canvas.SetTop(this, iconRect.Y + iconRect.Height / 2 + camera.DistanceYFromIcon - Height / 2);
        }

        // 크기 조절 결과(ObjectX, ObjectY, ObjectWidth, ObjectHeight)로 옮기고 아이콘과의 거리를 다시 잰다.
        public void UpdateSizeCameraViewControl()
        {
            // Applies the size and position left by the resize handles, then stores the new offset
            // so later map redraws keep the view where the user put it.
            GMapUIObject uiObject = GMapUIObject;
            if (uiObject == null)
                return;

            Width = uiObject.ObjectWidth;
            Height = uiObject.ObjectHeight;
            Canvas.SetLeft(this, uiObject.ObjectX);
            Canvas.SetTop(this, uiObject.ObjectY);

            CalcDistanceFromIcon();
            UpdateConnectLinePosition();
        }

        // 뷰 중심 - 아이콘 중심 (픽셀) 을 저장한다.
        public void CalcDistanceFromIcon()
        {
            GMapCamera camera = GMapObject as GMapCamera;
            if (CameraIconControl == null || camera == null)
                return;

            Rect iconRect = CameraIconControl.GetLocalRect();
            Rect viewRect = GetLocalRect();
            // NaN means a rect that is not yet placed on the canvas; the stored offset is kept
            // rather than overwritten with NaN.
            if (double.IsNaN(iconRect.X) || double.IsNaN(viewRect.X))
                return;

            // This is the inverse of UpdateGMapObjectRect. A view at (106, 16, 320, 240) has its
            // center at (266, 136); minus the icon center (116, 216), that gives (150, -80).
            camera.DistanceXFromIcon = (viewRect.X + viewRect.Width / 2) - (iconRect.X + iconRect.Width / 2);
            camera.DistanceYFromIcon = (viewRect.Y + viewRect.Height / 2) - (iconRect.Y + iconRect.Height / 2);
        }

        // 아이콘 중심에서 뷰 중심까지 선을 긋는다. (뷰 좌표)
        public void UpdateConnectLinePosition()
        {
            if (CameraIconControl == null)
                return;

            Rect iconRect = CameraIconControl.GetLocalRect();
            double left = Canvas.GetLeft(this);
            double top = Canvas.GetTop(this);
            if (double.IsNaN(iconRect.X) || double.IsNaN(left) || double.IsNaN(top))
                return;

            // Line coordinates are local to this control, so the icon center is shifted by the
            // control's left and top. With icon center (116, 216) and left 106, top 16, the line
            // runs from (10, 200) to the view center (160, 120).
            xLineConnect.X1 = iconRect.X + iconRect.Width / 2 - left;
            xLineConnect.Y1 = iconRect.Y + iconRect.Height / 2 - top;
            xLineConnect.X2 = Width / 2;
            xLineConnect.Y2 = Height / 2;
        }

        private void CameraViewControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The border and blink rectangle are stretched to the canvas on every size change, so
            // they follow resizing.
            xBorderView.Width = xCanvasMain.ActualWidth;
            xBorderView.Height = xCanvasMain.ActualHeight;
            xRectangleBlink.Width = xCanvasMain.ActualWidth;
            xRectangleBlink.Height = xCanvasMain.ActualHeight;

            RefreshResizeUIPosition(xCanvasMain);
            UpdateConnectLinePosition();
        }

        #endregion

        #region Move

        // 뷰를 끌면 뷰만 옮기고 아이콘과의 거리를 다시 잰다.
        protected override void StartMove(MouseButtonEventArgs e, FrameworkElement mouseCaptureElement)
        {
            // The event is marked handled even when the view is locked, so a press on the view
            // does not reach the map underneath.
            e.Handled = true;
            if (IsLocked)
                return;

            isMouseDown = true;
            // The press point is taken relative to the map control, not to this control, so it
            // stays fixed while the view itself moves.
            mouseDownPoint = e.GetPosition(gmapControl);
            mouseDownRect = GetLocalRect();
            // Mouse capture keeps move and release events arriving while the pointer is outside
            // the view.
            Mouse.Capture(mouseCaptureElement);
        }

        protected override void Moving(MouseEventArgs e)
        {
            if (!isMouseDown)
                return;

            Point mouseMovingPoint = e.GetPosition(gmapControl);
            // Each move offsets the rect from the moment of the press, not the last position, so
            // small steps do not add up to drift.
            Canvas.SetLeft(this, mouseDownRect.X + mouseMovingPoint.X - mouseDownPoint.X);
            Canvas.SetTop(this, mouseDownRect.Y + mouseMovingPoint.Y - mouseDownPoint.Y);

            // The offset is recomputed on every move, so the view keeps its place relative to the
            // icon when the map is later panned or zoomed.
            CalcDistanceFromIcon();
            UpdateConnectLinePosition();
            e.Handled = true;
        }

        protected override void EndMove(MouseButtonEventArgs e)
        {
            isMouseDown = false;
            // Capture is released even when the press was ignored because the view was locked.
            Mouse.Capture(null);
            e.Handled = true;
        }

        #endregion
    }
}
