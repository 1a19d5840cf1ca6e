/*
 * Describes a polygon as an outline colour, a thickness value and an ordered list of
 * latitude/longitude vertices, built as a GMapObjectType.Polygon UI object with fixed base
 * placement values. Clone builds new vertex objects, so the copy's outline can be edited apart
 * from the original.
 */
using System.Collections.Generic;
using DllGoogleMapViewerMan.Common;

namespace DllGoogleMapViewerMan.Model
{
    public class GMapPolygon : GMapUIObject
    {
        #region Member variable

        #endregion

        #region Member property
        public string LineColor { get; set; }
        public double LineThicknessMiter { get; set; }
        public List<PointLatLng> PointLatLngList { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// The base gets an empty description, locked and pinned set to true, and fixed 36x36 sizes
        /// at (20,30). Unlike the layer types, parentID defaults to null here.
        /// </summary>
        public GMapPolygon(string id, string name, string lineColor, double lineThicknessMiter, List<PointLatLng> pointLatLngList, string parentID = null, bool isVisible = true)
            : base(id, name, GMapObjectType.Polygon, "", parentID, isVisible, true, true, 36, 36, 20, 30, 36, 36)
        {
            this.LineColor = lineColor;
            this.LineThicknessMiter = lineThicknessMiter;
            // A null list becomes an empty one, so Clone and callers can loop over PointLatLngList
            // without a null check. A list that is passed in is stored by reference.
            if (pointLatLngList == null)
            {
                this.PointLatLngList = new List<PointLatLng>();
            }
            else
            {
                this.PointLatLngList = pointLatLngList;
            }
        }
        #endregion

        #region Public method
        public override GMapObject Clone()
        {
            List<PointLatLng> pointLatLngList = new List<PointLatLng>();
            // Each vertex is rebuilt from its Lat and Lng. Adding or moving a point in the clone's
            // list leaves this polygon's list unchanged.
            for (int i = 0; i < this.PointLatLngList.Count; ++i)
            {
                pointLatLngList.Add(new PointLatLng(this.PointLatLngList[i].Lat, this.PointLatLngList[i].Lng));
            }
            return new GMapPolygon(this.ID, this.Name, this.LineColor, this.LineThicknessMiter, pointLatLngList, this.ParentID, this.IsVisible);
        }
        #endregion
    }
}
