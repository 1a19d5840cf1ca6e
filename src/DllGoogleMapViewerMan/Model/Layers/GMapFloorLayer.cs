/*
 * Extends a normal layer with centre and bound coordinates, a background image file name and a
 * rotation angle for a floor. The object type defaults to FloorLayer but can be passed in. Clone
 * copies these settings, yet the new layer starts with an empty object list.
 */
using DllGoogleMapViewerMan.Common;

namespace DllGoogleMapViewerMan.Model.Layers
{
    public class GMapFloorLayer : GMapNormalLayer
    {
        #region Member property
        public PointLatLng CenterLatLng { get; set; }
        public PointLatLng BoundLatLng { get; set; }
        public string BackImageFileNameExtOnly { get; set; }
        public double BackImageRotateAngle { get; set; }
        #endregion

        #region Constructor
        public GMapFloorLayer(string id, string name, PointLatLng centerLatLng, PointLatLng boundLatLng, string strDescription, string backImageFileNameExtOnly = "", double backImageRotateAngle = 0, GMapObjectType objectType = GMapObjectType.FloorLayer, string parentID = "", bool isVisible = true)
            : base(id, name, strDescription, objectType, parentID, isVisible)
        {
            this.CenterLatLng = centerLatLng;
            this.BoundLatLng = boundLatLng;
            this.BackImageFileNameExtOnly = backImageFileNameExtOnly;
            this.BackImageRotateAngle = backImageRotateAngle;
        }
        #endregion

        #region Public method

        /// <summary>
        /// A public flag that starts false. Neither the constructor nor Clone sets it, so a cloned
        /// floor is never marked as the default floor.
        /// </summary>
        public bool m_bIsDefaultFloor = false;


        /// <summary>
        /// Only the base child-object list is emptied; the centre, bound, image and angle values
        /// stay as they are.
        /// </summary>
        public override void Clear()
        {
            base.Clear();


        }

        public override GMapObject Clone()
        {
            return new GMapFloorLayer(ID, Name, this.CenterLatLng, this.BoundLatLng, this.Description, this.BackImageFileNameExtOnly, this.BackImageRotateAngle, this.ObjectType, this.ParentID, this.IsVisible);
        }
        #endregion

    }
}
