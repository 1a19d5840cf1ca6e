/*
 * Shows a favourite point on the map with an optional label above it; the label's text, colour,
 * size and visibility live in the GMapFavoritePoint model. Each property setter writes the model
 * and calls RefreshText. The SizeChanged handlers call it again once layout gives real sizes, so
 * the label is positioned only after measurement. Context-menu items are shown by index according
 * to the viewer type and lock state, and each menu action is passed to GMapMessenger rather than
 * handled here. Dragging copies the control's centre into the model's coordinate and sets
 * m_bModifiedPoint, and resize requests are ignored.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.EventArguments;
using DllGoogleMapViewerMan.Model;
using DllGoogleMapViewerMan.Util;
using CommonLib;

namespace DllGoogleMapViewerMan.Controls
{
    /// <summary>
    /// FavoritePointControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class FavoritePointControl : GMapObjectControl
    {
        /// <summary>
        /// Set to true when a drag starts and never cleared by this class, so it records that the
        /// point has been moved at least once.
        /// </summary>
        public bool m_bModifiedPoint = false;

        #region Favorite point User Control Properties
        /// <summary>
        /// Each property reads and writes the GMapFavoritePoint model. Without one, the getters
        /// return an empty string, false, a new brush or 0, and the setters do nothing. The setters
        /// call RefreshText so the label updates at once.
        /// </summary>
        public string Text
        {
            get
            {
                GMapFavoritePoint gmapFavoritePoint = this.GMapObject as GMapFavoritePoint;
                if (gmapFavoritePoint != null)
                    return gmapFavoritePoint.Text;
                else
                    return "";
            }
            set
            {
                GMapFavoritePoint gmapFavoritePoint = this.GMapObject as GMapFavoritePoint;
                if (gmapFavoritePoint != null)
                {
                    gmapFavoritePoint.Text = value;
                    RefreshText();
                }
            }
        }
        public bool IsVisibleText
        {
            get
            {
                GMapFavoritePoint gmapFavoritePoint = this.GMapObject as GMapFavoritePoint;
                if (gmapFavoritePoint != null)
                    return gmapFavoritePoint.IsVisibleText;
                else
                    return false;
            }
            set
            {
                GMapFavoritePoint gmapFavoritePoint = this.GMapObject as GMapFavoritePoint;
                if (gmapFavoritePoint != null)
                {
                    gmapFavoritePoint.IsVisibleText = value;
                    RefreshText();
                }
            }
        }
        /// <summary>
        /// The colour is stored as text: reads parse it into a new brush, and writes store the
        /// brush's ToString form.
        /// </summary>
        public SolidColorBrush TextColor
        {
            get
            {
                GMapFavoritePoint gmapFavoritePoint = this.GMapObject as GMapFavoritePoint;
                if (gmapFavoritePoint != null)
                    return new BrushConverter().ConvertFromString(gmapFavoritePoint.TextColor) as SolidColorBrush;
                else
                    return new SolidColorBrush();
            }
            set
            {
                GMapFavoritePoint gmapFavoritePoint = this.GMapObject as GMapFavoritePoint;
                if (gmapFavoritePoint != null)
                {
                    gmapFavoritePoint.TextColor = value.ToString();
                    RefreshText();
                }
            }
        }
        public double TextSize
        {
            get
            {
                GMapFavoritePoint gmapFavoritePoint = this.GMapObject as GMapFavoritePoint;
                if (gmapFavoritePoint != null)
                    return gmapFavoritePoint.TextSize;
                else
                    return 0;
            }
            set
            {
                GMapFavoritePoint gmapFavoritePoint = this.GMapObject as GMapFavoritePoint;
                if (gmapFavoritePoint != null)
                {
                    gmapFavoritePoint.TextSize = value;
                    RefreshText();
                }
            }
        }
        #endregion

        /// <summary>
        /// Copies the model's text settings onto the label and places it above the canvas, centred
        /// horizontally; when the label is turned off it is hidden rather than collapsed.
        /// </summary>
        private void RefreshText()
        {
            if (this.IsVisibleText)
            {
                this.xTextBlockText.Visibility = Visibility.Visible;
                this.xTextBlockText.Text = this.Text;
                this.xTextBlockText.Foreground = this.TextColor;
                this.xTextBlockText.FontSize = this.TextSize;

                // ActualHeight and ActualWidth are 0 before layout, so positioning is skipped then
                // and done on a later SizeChanged call. The top sits 2 pixels above the canvas,
                // and the left offset centres the label; for example, a 36-wide canvas and 80-wide
                // text give (36 - 80) / 2 = -22.
                if (this.xTextBlockText.ActualHeight > 0)
                    Canvas.SetTop(this.xTextBlockText, -this.xTextBlockText.ActualHeight - 2);
                if (this.xTextBlockText.ActualWidth > 0)
                    Canvas.SetLeft(this.xTextBlockText, (this.xCanvasMain.ActualWidth - this.xTextBlockText.ActualWidth) / 2);
            }
            else
            {
                this.xTextBlockText.Visibility = Visibility.Hidden;
            }
        }

        #region Constructor
        public FavoritePointControl(GoogleMapControl gmapControl, GMapObject gmapObject)
            : base(gmapControl, gmapObject)
        {
            this.InitializeComponent();
            this.GMapObjectType = GMapObjectType.FavoritePoint;

            // This first refresh runs before layout, so it only sets the content; the SizeChanged
            // handlers below finish the positioning.
            this.RefreshText();

            this.xCanvasMain.SizeChanged += new SizeChangedEventHandler(xCanvasMain_SizeChanged);
            this.xTextBlockText.SizeChanged += new SizeChangedEventHandler(xTextBlockText_SizeChanged);
        }
        #endregion

        #region Release
        public override void Release()
        {
            base.Release();
            // Removing with a new delegate instance works because delegates compare equal by
            // target and method.
            this.xCanvasMain.SizeChanged -= new SizeChangedEventHandler(xCanvasMain_SizeChanged);
            this.xTextBlockText.SizeChanged -= new SizeChangedEventHandler(xTextBlockText_SizeChanged);
        }
        #endregion

        #region Event Handler
        private void xCanvasMain_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The selection border is kept the same size as the canvas. The label is recentred
            // because its left offset depends on the canvas width.
            this.xBorderSelect.Width = this.xCanvasMain.ActualWidth;
            this.xBorderSelect.Height = this.xCanvasMain.ActualHeight;

            RefreshText();
        }

        private void xTextBlockText_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // New text, a new font size or the first layout changes the label's size, which
            // changes its offsets.
            RefreshText();
        }


        /// <summary>
        /// All five items start collapsed and are then shown by index: items 0, 1 and 4 when the
        /// point is locked, 2 and 3 when it is not. The event viewer hides the whole menu instead.
        /// Reordering the menu items in XAML changes which commands appear.
        /// </summary>
        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            (this.xCanvasMain.ContextMenu.Items[0] as MenuItem).Visibility = Visibility.Collapsed;
            (this.xCanvasMain.ContextMenu.Items[1] as MenuItem).Visibility = Visibility.Collapsed;
            (this.xCanvasMain.ContextMenu.Items[2] as MenuItem).Visibility = Visibility.Collapsed;
            (this.xCanvasMain.ContextMenu.Items[3] as MenuItem).Visibility = Visibility.Collapsed;
            (this.xCanvasMain.ContextMenu.Items[4] as MenuItem).Visibility = Visibility.Collapsed;

            if (GMapMessenger.m_vieweType == GMapViewerType.EVENT_VIEWER)
            {
                this.xCanvasMain.ContextMenu.Visibility = Visibility.Collapsed;
                return;
            }

            //잠금된 것이면......
            if (this.IsLocked)
            {
                (this.xCanvasMain.ContextMenu.Items[0] as MenuItem).Visibility = Visibility.Visible;
                (this.xCanvasMain.ContextMenu.Items[1] as MenuItem).Visibility = Visibility.Visible;
                (this.xCanvasMain.ContextMenu.Items[4] as MenuItem).Visibility = Visibility.Visible;
            }
            //잠금 안된 것이면......
            else
            {
                (this.xCanvasMain.ContextMenu.Items[2] as MenuItem).Visibility = Visibility.Visible;
                (this.xCanvasMain.ContextMenu.Items[3] as MenuItem).Visibility = Visibility.Visible;
            }
        }

        private void menuItemRemovePoint_Click(object sender, RoutedEventArgs e)
        {
            // Each menu handler only passes this control and an action to GMapMessenger; the
            // change itself is made by whatever handles that notification.
            GMapMessenger.Instance.NotifyGMapFavoritePointManagement(this, GMapFavoritePointManagementEventArgs.PointControlType.DELETE);
        }

        private void menuItemCancelModifyPoint_Click(object sender, RoutedEventArgs e)
        {
            GMapMessenger.Instance.NotifyGMapFavoritePointManagement(this, GMapFavoritePointManagementEventArgs.PointControlType.MODIFY_CANCEL);
        }

        private void menuItemFinishedModifyPoint_Click(object sender, RoutedEventArgs e)
        {
            GMapMessenger.Instance.NotifyGMapFavoritePointManagement(this, GMapFavoritePointManagementEventArgs.PointControlType.FINISH_MODIFY);
        }

        private void menuItemModifyPoint_Click(object sender, RoutedEventArgs e)
        {
            GMapMessenger.Instance.NotifyGMapFavoritePointManagement(this, GMapFavoritePointManagementEventArgs.PointControlType.MODIFY_ROUTE);
        }

        private void menuItemModifyName_Click(object sender, RoutedEventArgs e)
        {
            GMapMessenger.Instance.NotifyGMapFavoritePointManagement(this, GMapFavoritePointManagementEventArgs.PointControlType.NAME_CHANGE);
        }
        #endregion

        #region Common Function
        protected override void StartMove(MouseButtonEventArgs e, System.Windows.FrameworkElement mouseCaptureElement)
        {
            base.StartMove(e, mouseCaptureElement);
            // The flag is set after the base has begun the move.
            this.m_bModifiedPoint = true;
        }

        /// <summary>
        /// Both resize overloads are empty, so the point keeps its size whatever resize is
        /// requested.
        /// </summary>
        public override void ForceResize(Rect originRect, double gapX, double gapY, GMapResizeType resizeType)
        {
        }
        public override void ForceResize(Rect newRect)
        {
        }

        public override void Select()
        {
            // Selection is refused when favourite-point selection is disabled, and in
            // building-edit mode unless the control is under a floor layer; otherwise the
            // selection border is shown.
            if (GMapEnvironment.EnableSelectFavoritePoint == false)
                return;
            if (GMapConstSet.GMapEditMode == GMapEditMode.EditBuilding)
            {
                if (GMapLayerUtil.ParentIsFloorLayerControl(this) == false )
                    return;
            }

            base.Select();
            this.IsSelected = true;
            this.xBorderSelect.Visibility = Visibility.Visible;
        }

        public override void Unselect()
        {
            // Hides the selection border after the base unselect.
            base.Unselect();
            this.IsSelected = false;
            this.xBorderSelect.Visibility = Visibility.Hidden;
        }

        protected override void Moving(MouseEventArgs e)
        {
            #region Point의 Left Top 지점을 잡고 이동하지 않도록 하기 위해 수정
            // After the base moves the control, its CenterLatLng is copied into a new PointLatLng
            // and stored on the model, so the saved location follows the drag.
            base.Moving(e);
            Point point = e.GetPosition(this.gmapControl);
            PointLatLng pointLatLng = new PointLatLng();

            pointLatLng.Lat = this.CenterLatLng.Lat;
            pointLatLng.Lng = this.CenterLatLng.Lng;

            GMapFavoritePoint gmapPoint = this.GMapObject as GMapFavoritePoint;
            if (gmapPoint != null)
            {
                gmapPoint.PointLatLng = pointLatLng;
            }
            #endregion
        }

        #endregion
    }
}
