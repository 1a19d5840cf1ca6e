/*
 * Map model for a distance line, made of a color string, thickness, opacity and an ordered list of
 * latitude/longitude points, with an optional parent. Clone copies the point list entry by entry,
 * so adding, removing or replacing points in the copy leaves the original's list unchanged.
 */
using CommonLib;
using CommonLib.Channels;
using DllGoogleMapViewerMan.Common;
using System.Collections.Generic;

namespace DllGoogleMapViewerMan.Model
{    
    public class GMapDistance : GMapUIObject
    {
        public string LineColor
        {
            get;
            set;
        }

        public double LineThickness
        {
            get;
            set;
        }

        public List<PointLatLng> PointLatLngList
        {
            get;
            set;
        }

        public double LineOpacity
        {
            get;
            set;
        }

        /// <summary>
        /// Description is always passed as empty. Unlike the camera, parentID goes to the base
        /// class as given, and is null by default.
        /// </summary>
        public GMapDistance(string id, string name, string lineColor = "#FFFF0000", double lineThickness = 2.0, List<PointLatLng> pointLatLngList = null, double lineOpacity = 0.7, string parentID = null)
            : base(id, name, GMapObjectType.Distance, string.Empty, parentID)
        {
            this.LineColor = lineColor;
            this.LineThickness = lineThickness;
            // A null argument becomes an empty list, so right after construction Clone always has
            // a list to read Count from.
            if (pointLatLngList == null)
            {
                this.PointLatLngList = new List<PointLatLng>();
            }
            else
            {
                // The caller's list is stored as is and is not copied, so the caller's later edits
                // to it show up in this object.
                this.PointLatLngList = pointLatLngList;
            }
            this.LineOpacity = lineOpacity;
        }

        public override GMapObject Clone()
        {
            List<PointLatLng> newPointLatLngList = new List<PointLatLng>();
            for (int i = 0; i < this.PointLatLngList.Count; i++)
            {
                // Each point is rebuilt from its Lat and Lng values, not reused.
                newPointLatLngList.Add(new PointLatLng(this.PointLatLngList[i].Lat, this.PointLatLngList[i].Lng));
            }

            return new GMapDistance(this.ID, this.Name, this.LineColor, this.LineThickness, newPointLatLngList, this.LineOpacity, this.ParentID);
        }
    }
}
