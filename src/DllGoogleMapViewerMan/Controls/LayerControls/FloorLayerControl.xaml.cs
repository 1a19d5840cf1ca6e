/*
 * Draws one building floor on the map as a rotated background image with child map objects on top.
 * The floor model, a GMapFloorLayer held in GMapObject, is the shared state that the properties
 * read and write. UpdateGMapObjectRect projects the model's center and bound lat/lng to local
 * pixels and sizes the background canvas from them. It then fits the image and selection border to
 * that canvas and repositions every child. Rotation is the building's angle plus the floor's own
 * angle, applied through one RotateTransform about the canvas center. Release detaches the
 * handlers the constructor attaches.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CommonLib;
using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.Model;
using DllGoogleMapViewerMan.Model.Layers;
using DllGoogleMapViewerMan.Util;

namespace DllGoogleMapViewerMan.Controls.LayerControls {
	/// <summary>
	/// FloorLayerControl.xaml의 상호 작용 논리 !!!
	/// 층별로 배경도와 Layer Object들이 표시되는 Layer !!!
	/// </summary>
	public partial class FloorLayerControl : BaseLayerControl {
		/// <summary>
		/// Parent building: its ID becomes the floor's ParentID, its RotateAngle is added in
		/// RotateImage, and it is passed to each child in UpdateGMapObjectRect.
		/// </summary>
		private BuildingLayerControl buildingLayerControl;
		public bool m_bIsDefaultFloor;
		public double m_dAngle = 0;
		/// <summary>
		/// Local-pixel center of the floor, taken from GetCenter when a move starts.
		/// </summary>
		private Point m_pCenterPoint;

		public string BackImageFileNameExtOnly {
			get {
				var gMapData = GMapObject as GMapFloorLayer;
				if (gMapData == null)
					return (string.Empty);
				return gMapData.BackImageFileNameExtOnly;
			}
			set {
				var gMapData = GMapObject as GMapFloorLayer;
				if (gMapData == null)
					return;
				// The value is only a file name, resolved under iconDirPath; if that file is
				// missing a message is shown and neither the model nor the displayed image
				// changes.
				string backImagePathNameExt = iconDirPath + value;
				if (System.IO.File.Exists(backImagePathNameExt) == false) {
					MessageBox.Show("File not found !!");
					return;
				}

				gMapData.BackImageFileNameExtOnly = value;
				this.xBackgroundImage.Source = GMapImageUtil.CreateBitmapFromUri(new Uri(backImagePathNameExt));
			}
		}

		public double BackImageRotateAngle {
			get {
				var gMapData = GMapObject as GMapFloorLayer;
				if (gMapData == null)
					return (0.0);
				return gMapData.BackImageRotateAngle;
			}
			set {
				var gMapData = GMapObject as GMapFloorLayer;
				if (gMapData == null)
					return;
				// Stores the floor's own angle, then recomputes the shown angle, e.g. building 30
				// plus floor 15 rotates the background by 45.
				gMapData.BackImageRotateAngle = value;
				RotateImage();
			}
		}


		/// <summary>
		/// Holds rotateTrans and becomes the background canvas's render transform in the
		/// constructor, so changing rotateTrans.Angle alone rotates the background.
		/// </summary>
		private TransformGroup transGroup = new TransformGroup();
		private RotateTransform rotateTrans = new RotateTransform();



		public FloorLayerControl(GoogleMapControl gmapControl, BuildingLayerControl buildingLayerControl, GMapObject gmapFloorObject)
			: base(gmapControl, gmapFloorObject) {
			this.InitializeComponent();
			this.buildingLayerControl = buildingLayerControl;

			GMapObject.ParentID = this.buildingLayerControl.ID;

			this.GMapObjectType = GMapObjectType.FloorLayer;
			this.xTextBlockInfo.Text = gmapFloorObject.Name;

			this.xCanvasMain.Children.Add(this.xCanvasObjects);
			this.xCanvasMain.Children.Add(this.xCanvasCameraView);

			var gMapData = GMapObject as GMapFloorLayer;
			if (gMapData != null) {
				string BackImageFileNameExtOnly = gMapData.BackImageFileNameExtOnly;
				this.m_bIsDefaultFloor = gMapData.m_bIsDefaultFloor;

				if (string.IsNullOrWhiteSpace(BackImageFileNameExtOnly) == false) {
					// Going through the property setter loads the bitmap and checks that the file
					// exists; empty names skip it, so a floor without an image shows no message.
					this.BackImageFileNameExtOnly = BackImageFileNameExtOnly;
				}

				PointLatLng centerLatLng = gMapData.CenterLatLng;
				System.Console.WriteLine("생성자 FloorLayerControl CenterLatLng " + centerLatLng);
				PointLatLng boundLatLng = gMapData.BoundLatLng;
				System.Console.WriteLine("생성자 FloorLayerControl boundLatLng " + boundLatLng);

				// Same pair of points that UpdateGMapObjectRect and GetRect later project: the
				// floor is centered on CenterLatLng and BoundLatLng marks a corner.
				this.CenterLatLng = centerLatLng;
				this.BoundLatLng = boundLatLng;
			}
			transGroup.Children.Add(rotateTrans); 
			// An origin of (0.5, 0.5) makes the rotation turn about the canvas center whatever
			// size the canvas takes.
			this.xCanvasBackgroundMain.RenderTransformOrigin = new Point(0.5, 0.5);
			this.xCanvasBackgroundMain.RenderTransform = transGroup;

			RotateImage();

			this.xCanvasBackgroundMain.SizeChanged += new SizeChangedEventHandler(xCanvasBackgroundMain_SizeChanged);
			this.xCanvasBackgroundMain.MouseLeftButtonDown += new MouseButtonEventHandler(xCanvasBackgroundMain_MouseLeftButtonDown);
			this.xMenuItemModifyFloor.Click +=new RoutedEventHandler(xMenuItemModifyFloor_Click);
			this.xMenuItemRemoveFloor.Click += new RoutedEventHandler(xMenuItemRemoveFloor_Click);
		}
		/// <summary>
		/// Removes the four handlers added in the constructor; call it before the control is
		/// dropped so the events stop reaching it.
		/// </summary>
		public void Release() {
			this.xCanvasBackgroundMain.SizeChanged -= new SizeChangedEventHandler(xCanvasBackgroundMain_SizeChanged);
			this.xCanvasBackgroundMain.MouseLeftButtonDown -= new MouseButtonEventHandler(xCanvasBackgroundMain_MouseLeftButtonDown);
			this.xMenuItemModifyFloor.Click -= new RoutedEventHandler(xMenuItemModifyFloor_Click);
			this.xMenuItemRemoveFloor.Click -= new RoutedEventHandler(xMenuItemRemoveFloor_Click);
		}

		// FloorLayer를 선택/선택해제 하기 !!!
		private void xCanvasBackgroundMain_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
			// Clicks switch the border between orange and red; any brush other than orange turns
			// orange, and IsSelected reports true only for red.
			if (this.xBorderSelect.BorderBrush == Brushes.Orange)
				this.xBorderSelect.BorderBrush = Brushes.Red;
			else
				this.xBorderSelect.BorderBrush = Brushes.Orange;
		}

		public bool IsSelected {
			get {
				if (this.xBorderSelect.BorderBrush == Brushes.Red)
					return true;
				return false;
			}
		}

		private void xMenuItemModifyFloor_Click(object sender, RoutedEventArgs e) {
			// FloorMagagerDlg창의 층 수정 정보를 받아오기 !!!
			GMapMessenger.Instance.CommandGMapModifyFloorLayer(this.GMapObject);
		}
		private void xMenuItemRemoveFloor_Click(object sender, RoutedEventArgs e) {
			// FloorMagagerDlg창의 층 삭제 정보를 받아오기 !!!
			GMapMessenger.Instance.CommandGMapRemoveFloorLayer(this.GMapObject);
		}

		private void xCanvasBackgroundMain_SizeChanged(object sender, SizeChangedEventArgs e) {
			HandleSizeChanged();
		}

		private void HandleSizeChanged() {
			// The image sits 2 pixels inside the canvas on each side, e.g. a 100x60 canvas gives a
			// 96x56 image at (2,2); a canvas under 4 pixels gives 0 instead of a negative size.
			double borderThickness = 2;
			Canvas.SetLeft(this.xBackgroundImage, borderThickness);
			Canvas.SetTop(this.xBackgroundImage, borderThickness);
			double imageWidth = this.xCanvasBackgroundMain.Width - borderThickness * 2;
			double imageHeight = this.xCanvasBackgroundMain.Height - borderThickness * 2;

			if (imageWidth < 0) imageWidth = 0;
			if (imageHeight < 0) imageHeight = 0;

			this.xBackgroundImage.Width = imageWidth;
			this.xBackgroundImage.Height = imageHeight;

			this.xBorderSelect.Width = this.xCanvasBackgroundMain.Width;
			this.xBorderSelect.Height = this.xCanvasBackgroundMain.Height;

			DebugView.Trace(1, "[floorTrace] FloorName = {0}, this.Width = {1}, BackgroundCanvas Width = {2}",
				this.GMapObject.Name, this.Width, this.xCanvasBackgroundMain.Width);

		}

		public void RotateImage() {
			var gMapData = GMapObject as GMapFloorLayer;
			if (gMapData != null) {
				// Building angle plus the floor's own angle; the sum is also kept in m_dAngle.
				double angle = this.buildingLayerControl.RotateAngle + gMapData.BackImageRotateAngle;
				this.rotateTrans.Angle = angle;

				this.m_dAngle = angle;
			}
		}

		/// <summary>
		/// Clone of the floor model with each child control's GMapObject appended as the same
		/// instance, not a copy; returns null when the model is not a GMapFloorLayer.
		/// </summary>
		public GMapFloorLayer GetGMapFloorLayer_IncludeObjectsInfo() {	// GMapFloorLayer내의 모든 하위 Object 반환하기 !!!
			var gMapData = GMapObject as GMapFloorLayer;
			if (gMapData == null)
				return null;
			if ((gMapData.Clone() is GMapFloorLayer) == false)
				return null;
			var gMapNewData = gMapData.Clone() as GMapFloorLayer;
			if (gMapNewData == null)
				return null;
			var list = GetAllChildGMapObjectControl();
			for (int i=0; i<list.Count; i++) {
				GMapObject gmapObject = list[i].GMapObject;
				gMapNewData.GMapObjectList.Add(gmapObject);
			}
			return gMapNewData;
		}

		/// <summary>
		/// Each value goes through its property setter, so the image reloads and the rotation is
		/// reapplied; a missing image file shows the message while the name and angle still change.
		/// </summary>
		public override void Modify(GMapObject gmapObject) {
			var gMapData = gmapObject as GMapFloorLayer;
			if (gMapData != null) {
				this.NameExt = gMapData.Name;
				this.BackImageFileNameExtOnly = gMapData.BackImageFileNameExtOnly;
				this.BackImageRotateAngle = gMapData.BackImageRotateAngle;
			}
		}

		public override void UpdateGMapObjectRect() {
			base.UpdateGMapObjectRect();

			var gMapData = GMapObject as GMapFloorLayer;
			if (gMapData != null) {
				PointLatLng CenterLatLng = gMapData.CenterLatLng;
				PointLatLng boundLatLng = gMapData.BoundLatLng;

				Point start = this.gmapControl.FromLatLngToLocal(CenterLatLng);
				Point end = this.gmapControl.FromLatLngToLocal(boundLatLng);
				// The bound point is a corner, so the distances are doubled: center (500,300) and
				// bound (600,250) give a 200x100 canvas at left 400, top 250.
				double Width = Math.Abs(end.X - start.X) * 2;
				double Height = Math.Abs(end.Y - start.Y) * 2;
				double left = start.X - Width / 2;
				double top = start.Y - Height / 2;

				Canvas.SetLeft(this.xCanvasBackgroundMain, left);
				Canvas.SetTop(this.xCanvasBackgroundMain, top);
				this.xCanvasBackgroundMain.Width = Width;
				this.xCanvasBackgroundMain.Height = Height;

				// Resizes the image and border at once from the new canvas size instead of waiting
				// for SizeChanged.
				HandleSizeChanged();

				var list = GetAllChildGMapObjectControl();
				for (int i = 0; i < list.Count; i++) {
					// Children are placed after the background is sized, each given the building
					// control.
					list[i].UpdateIntenalBuildingObject(buildingLayerControl);	// 각 객체별 GMap 위치 설정하기 !!
				}
			}
		}

		// 모든 객체들 이동하기 !!!
		public void MoveObjects(double dx, double dy) {
			// Passes the same dx, dy to every child's ForceMove; the floor's own center and bound
			// are not changed here.
			var list = GetAllChildGMapObjectControl();
			for (int i = 0; i < list.Count; i++) {
				list[i].ForceMove(dx, dy);
			}
		}

		// 모든 객체들 이동하기 !!!
		public void MoveObjectLatLngGap(double dx, double dy) {
			// Same offsets to every child through ForceMoveLatLngGap; the floor model itself is
			// untouched.
			var list = GetAllChildGMapObjectControl();
			for (int i = 0; i < list.Count; i++) {
				list[i].ForceMoveLatLngGap(dx, dy);
			}
		}
		public void MoveObjectLatLngGap(PointLatLng center, double anagle) {
			var list = GetAllChildGMapObjectControl();
			for (int i = 0; i < list.Count; i++) {
				// Every child gets the same center and anagle through ForceMoveLatLngGap.
				list[i].ForceMoveLatLngGap(center, anagle);
			}
		}

		protected override void StartMove(MouseButtonEventArgs e, FrameworkElement mouseCaptureElement) {
			base.StartMove(e, mouseCaptureElement);
			// Recorded after the base class has begun the move.
			this.m_pCenterPoint = this.GetCenter();
			Console.WriteLine("Floor StartMove " + this.GetCenter());
		}
		protected override void EndMove(MouseButtonEventArgs e) {
			base.EndMove(e);
			Console.WriteLine("Floor EndMove " + this.GetCenter());
		}

		public Point GetCenter() {
			// Midpoint of the projected floor rectangle.
			var rect = this.GetRect();
			var pt = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
			return (pt);
		}

		public System.Windows.Rect GetRect() {
			// Same projection as UpdateGMapObjectRect but nothing is changed, so the result
			// follows the map's current projection; without a floor model it returns Rect.Empty.
			var gMapData = GMapObject as GMapFloorLayer;
			if (gMapData == null)
				return (Rect.Empty);
			PointLatLng CenterLatLng = gMapData.CenterLatLng;
			PointLatLng boundLatLng = gMapData.BoundLatLng;

			Point start = this.gmapControl.FromLatLngToLocal(CenterLatLng);
			Point end = this.gmapControl.FromLatLngToLocal(boundLatLng);
			double Width = Math.Abs(end.X - start.X) * 2;
			double Height = Math.Abs(end.Y - start.Y) * 2;
			double left = start.X - Width / 2;
			double top = start.Y - Height / 2;
			return (new Rect { X = left, Y = top, Height = Height, Width = Width });
		}

		/// <summary>
		/// GUI공통 명령어 처리 !!!  => Console 관제탑에서는 BuildingMapHost를 통해 BuildingLayer를 관리한다 !!
		/// </summary>
		private void xContextMenu_Opened(object sender, RoutedEventArgs e) {
			// In the Console application type the menu is collapsed instead of shown.
			if (GMapConstSet.GMapApplicationType == GMapApplicationType.Console) {
				xContextMenu.Visibility = Visibility.Collapsed;
				return;
			}
		}
	}
}
