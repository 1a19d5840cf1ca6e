/*
 * Plain map layer that shows its name and hosts the object and camera canvases, with no background
 * image or rotation. Its one method returns a clone of the GMapNormalLayer model holding every
 * child control's GMapObject.
 */
using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.Model;
using DllGoogleMapViewerMan.Model.Layers;

namespace DllGoogleMapViewerMan.Controls.LayerControls {
	/// <summary>
	/// NormalLayerControl.xaml의 상호 작용 논리 !!!
	/// </summary>
	public partial class NormalLayerControl : BaseLayerControl {
		public NormalLayerControl(GoogleMapControl gmapControl, GMapObject gmapObject)
			: base(gmapControl, gmapObject) {
			this.InitializeComponent();

			this.GMapObjectType = GMapObjectType.NormalLayer;
			this.dp.Text = gmapObject.Name;

			this.xCanvasMain.Children.Add(this.xCanvasObjects);
			this.xCanvasMain.Children.Add(this.xCanvasCameraView);
		}

		public GMapNormalLayer GetGMapNormalLayer_IncludeObjectsInfo() {	// GMapNormalLayer내의 모든 하위 Object 반환하기 !!!
			var gMapData = GMapObject as GMapNormalLayer;
			if (gMapData == null)
				return null;
			// Null when the model is not a GMapNormalLayer; children are appended as the same
			// instances, not copies.
			var gMapNewData = gMapData.Clone() as GMapNormalLayer;
			if (gMapNewData == null)
				return null;
			var list = GetAllChildGMapObjectControl();
			for (int i = 0; i < list.Count; i++) {
				GMapObject gmapObject = list[i].GMapObject;
				gMapNewData.GMapObjectList.Add(gmapObject);
			}
			return gMapNewData;
		}
	}
}
