/*
 * Shows a map point as an ellipse that turns black when selected and light green when unselected.
 * Mouse handlers are left empty, so dragging relies on the base StartMove capture path. In
 * building edit mode, selection is refused unless the control sits under a floor layer.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.Model;
using DllGoogleMapViewerMan.Util;

namespace DllGoogleMapViewerMan.Controls {
	/// <summary>
	/// PointControl.xaml의 상호 작용 논리 !!!
	/// </summary>
	public partial class PointControl : GMapObjectControl {
		private SolidColorBrush ellipseFill;
		/// <summary>
		/// The setter also pushes the brush to the ellipse, but Select and Unselect overwrite that
		/// fill without changing this stored value.
		/// </summary>
		public SolidColorBrush EllipseFill {
			get { return this.ellipseFill; }
			set {
				this.ellipseFill = value;
				this.xEllipse.Fill = value;
			}
		}

		public PointControl(GoogleMapControl gmapControl, GMapObject gmapObject)
			: base(gmapControl, gmapObject) {
			this.InitializeComponent();
			var uiObject = gmapObject as GMapUIObject;
			if (uiObject != null) {
				// Unpinned objects, or objects that are not UI objects, keep the ellipse size from
				// XAML.
				if (uiObject.IsPinned == true) {
					this.xEllipse.Width = uiObject.PinnedWidth;
					this.xEllipse.Height = uiObject.PinnedHeight;
				}
			}
			this.GMapObjectType = GMapObjectType.Point;
			this.IsSelected = false;
		}

		protected override void StartMove(MouseButtonEventArgs e, FrameworkElement mouseCaptureElement) {
			base.StartMove(e, mouseCaptureElement);
		}

		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e) {
			// MouseCapture를 하여 개체 이동이 시작되면, StartMove()에서 처리되므로 여기서는 처리할 필요 없음 !!!
		}

		protected override void OnMouseMove(MouseEventArgs e) {
			// 마우스 캡쳐 상태에서, StartMove()에서 처리되므로 여기서는 처리할 필요 없음 !!!
		}

		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e) {
		}

		public override void AutoSelect(Rect trackerRect) {
		}

		public override void Select() {
			// 점은 층별 배경에서만 선택하도록 하기 !!!
			if (GMapConstSet.GMapEditMode == GMapEditMode.EditBuilding) {
				if (GMapLayerUtil.ParentIsFloorLayerControl(this) == false) {
					// Returning here skips base.Select, so IsSelected and the colors stay
					// unchanged.
					return;
				}
			}

			base.Select();
			this.IsSelected = true;
			this.xEllipse.Stroke = Brushes.Red;
			this.xEllipse.Fill = Brushes.Black;
		}

		public override void Unselect() {
			base.Unselect();
			this.IsSelected = false;
			this.xEllipse.Stroke = Brushes.Red;
			this.xEllipse.Fill = Brushes.LightGreen;
			// Only Unselect sets the opacity, so Select keeps whatever value is already there.
			this.xEllipse.Opacity = 0.9;
		}

		public override void UpdateGMapObjectRect() {
			base.UpdateGMapObjectRect();
		}
	}
}
