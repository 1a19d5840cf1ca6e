/*
 * Models a favorite route, a polyline of coordinates with color, thickness and opacity, that can
 * be deep-copied and serialized to and from XML. MakeXml writes one GMapFavorite element whose
 * attributes hold identity and line style, with one PointLatLng child per vertex in list order,
 * and ParseXml reads that shape back. The constructor ensures PointLatLngList is not null on a new
 * instance, which MakeXml relies on when iterating. ParseXml returns a fallback route with empty
 * ID and default style whenever the type, object type or thickness check fails or parsing throws.
 */
using System;
using System.Collections.Generic;
using DllGoogleMapViewerMan.Common;
using System.Windows;
using System.Xml;

namespace DllGoogleMapViewerMan.Model
{
    public class GMapFavoriteRoute : GMapFavorite
    {
        #region Member vairable

        // Polyline property
        private double lineThicknessMiter = GMapConstSet.RouteDefaultLineThicknessMiter;
        /// <summary>
        /// These style fields start at the GMapConstSet route defaults, but the constructor
        /// overwrites all three with its arguments.
        /// </summary>
        private string lineColor = GMapConstSet.RouteDefaultLineColor;
        private double lineOpacity = GMapConstSet.RouteDefaultOpacity;
        /// <summary>
        /// Vertices in drawing order; MakeXml emits them in this order and ParseXml restores the
        /// same order.
        /// </summary>
        private List<PointLatLng> pointLatLngList;

        #endregion

        #region Member Property
        public double LineThicknessMiter
        {
            get { return lineThicknessMiter; }
            set { lineThicknessMiter = value; }
        }
        public string LineColor
        {
            get { return lineColor; }
            set { lineColor = value; }
        }
        public double LineOpacity
        {
            get { return lineOpacity; }
            set { lineOpacity = value; }
        }

        /// <summary>
        /// Unlike the constructor, the setter stores whatever it is given, including null.
        /// </summary>
        public List<PointLatLng> PointLatLngList
        {
            get { return pointLatLngList; }
            set { pointLatLngList = value; }
        }
        #endregion

        #region constructor
        public GMapFavoriteRoute(string id, string name, string lineColor, double lineThicknessMiter, List<PointLatLng> pointLatLngList, double lineOpacity = 0.7, string parentID = null)
            : base(id, name, GMapObjectType.FavoriteRoute, "", true, true, 23, 24)
        {
            // A null list is replaced with an empty one; a non-null list is stored as is, so the
            // caller and this route share the same list object.
            if (pointLatLngList == null)
            {
                this.PointLatLngList = new List<PointLatLng>();
            }
            else
            {
                this.PointLatLngList = pointLatLngList;
            }

            this.lineColor = lineColor;
            this.lineOpacity = lineOpacity;
            this.lineThicknessMiter = lineThicknessMiter;

            this.FavoriteType = GMapFavoriteType.Route;
            // parentID defaults to null, while ParseXml passes an empty string when the attribute
            // is missing.
            this.ParentID = parentID;
        }

        #endregion

        #region Public method 

        /// <summary>
        /// Builds a new list and a new PointLatLng per vertex, so adding, removing or editing
        /// points on the clone leaves this route's list untouched; identity, style and ParentID are
        /// carried over unchanged.
        /// </summary>
        public override GMapObject Clone()
        {
            List<PointLatLng> pointLatLngList = new List<PointLatLng>();
            if (this.PointLatLngList != null)
            {
                for (int i = 0; i < this.PointLatLngList.Count; ++i)
                {
                    pointLatLngList.Add(new PointLatLng(this.PointLatLngList[i].Lat, this.PointLatLngList[i].Lng));
                }
            }
            return new GMapFavoriteRoute(this.ID, this.Name, this.LineColor, this.LineThicknessMiter, pointLatLngList, this.LineOpacity, this.ParentID);
        }
        #endregion

        #region Read/Write

        // Xml Document로 변환
        public override XmlDocument MakeXml()
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                XmlElement root = doc.CreateElement("GMapFavorite");
                root.SetAttribute("FavoriteType", this.FavoriteType.ToString());
                root.SetAttribute("ID", this.ID);
                root.SetAttribute("Name", this.Name);
                root.SetAttribute("ParentID", this.ParentID);
                root.SetAttribute("ObjectType", this.ObjectType.ToString());
                root.SetAttribute("LineColor", this.lineColor);
                // Numbers are written with the current culture's format, matching the
                // double.TryParse calls in ParseXml.
                root.SetAttribute("LineThicknessMiter", this.lineThicknessMiter.ToString());
                root.SetAttribute("LineOpacity", this.lineOpacity.ToString());

                doc.AppendChild(root);

                // Each vertex becomes a child element, e.g. a two-point route yields two
                // PointLatLng children under the root.
                for (int i = 0; i < this.pointLatLngList.Count; ++i)
                {
                    PointLatLng pointLatlng = this.pointLatLngList[i];
                    XmlElement pointLatLngRoot = doc.CreateElement("PointLatLng");
                    pointLatLngRoot.SetAttribute("CenterLat", pointLatlng.Lat.ToString());
                    pointLatLngRoot.SetAttribute("CenterLng", pointLatlng.Lng.ToString());
                    root.AppendChild(pointLatLngRoot);
                }
            }
            catch (Exception ex)
            {
                // On failure a localized message is shown and the document built so far is
                // returned.
                MessageBox.Show(CommonLib.Language.GetInstance().GetText("IDS_CMS_FAIL_SAVE_FAVORITE_OBJECT"));
            }

            return doc;
        }

        // Xml text로 변환된 데이터를 GMapFavoriteRoute 데이터로 변환
        public static GMapFavoriteRoute ParseXml(string xmlData)
        {
            // Fallback with empty ID and the default style, returned by every rejection path and
            // after any exception, such as the one a missing root element causes.
            GMapFavoriteRoute favoriteData =
                new GMapFavoriteRoute(string.Empty, string.Empty, GMapConstSet.RouteDefaultLineColor, GMapConstSet.RouteDefaultLineThicknessMiter, new List<PointLatLng>(), GMapConstSet.RouteDefaultOpacity);

            try
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.LoadXml(xmlData);

                XmlNode node = xmldoc.SelectSingleNode("GMapFavorite");

                String favoriteType = node.Attributes["FavoriteType"] == null ? string.Empty : node.Attributes["FavoriteType"].Value;
                // Case-insensitive match against Route, so a point record returns the fallback.
                if (favoriteType.ToUpper() != GMapFavoriteType.Route.ToString().ToUpper())
                {
                    return favoriteData;
                }

                String id = node.Attributes["ID"] == null ? string.Empty : node.Attributes["ID"].Value;
                String name = node.Attributes["Name"] == null ? string.Empty : node.Attributes["Name"].Value;

                String parentID = node.Attributes["ParentID"] == null ? string.Empty : node.Attributes["ParentID"].Value;
                String objectType = node.Attributes["ObjectType"] == null ? string.Empty : node.Attributes["ObjectType"].Value;

                // A missing LineColor stays an empty string and is passed through rather than
                // defaulted.
                String lineColor = node.Attributes["LineColor"] == null ? string.Empty : node.Attributes["LineColor"].Value;
                String lineThicknessMiter = node.Attributes["LineThicknessMiter"] == null ? string.Empty : node.Attributes["LineThicknessMiter"].Value;
                String lineOpacity = node.Attributes["LineOpacity"] == null ? string.Empty : node.Attributes["LineOpacity"].Value;


                // ObjectType must name a GMapObjectType member, otherwise the record is rejected.
                if (EnumUtil.EnableParseEnum<GMapObjectType>(objectType) == false)
                {
                    return favoriteData;
                }

                GMapObjectType gmapObjecType = EnumUtil.ParseEnum<GMapObjectType>(objectType);

                double lmiterThk = 1.0F;
                // Thickness is required: a missing or non-numeric value rejects the whole record.
                if (double.TryParse(lineThicknessMiter, out lmiterThk) == false)
                {
                    return favoriteData;
                }

                double opacity = GMapConstSet.RouteDefaultOpacity;
                // Opacity is optional: a bad or missing value does not reject the record, unlike
                // the thickness.
                double.TryParse(lineOpacity, out opacity);

                List<PointLatLng> pointLatLngList = new List<PointLatLng>();
                // Absolute path, so only PointLatLng elements directly under the root are read, in
                // document order.
                XmlNodeList nodeList = xmldoc.SelectNodes("/GMapFavorite/PointLatLng");
                if (nodeList != null)
                {
                    for (int i = 0; i < nodeList.Count; ++i)
                    {
                        XmlNode currentNode = nodeList[i];
                        if (currentNode != null)
                        {
                            String lat = currentNode.Attributes["CenterLat"] == null ? string.Empty : currentNode.Attributes["CenterLat"].Value;
                            String lng = currentNode.Attributes["CenterLng"] == null ? string.Empty : currentNode.Attributes["CenterLng"].Value;

                            double centerLat = 0;
                            double centerLng = 0;

                            // A vertex is kept only when both coordinates parse; e.g. three
                            // children where the middle one lacks CenterLng give a two-point route
                            // with no error.
                            if (double.TryParse(lat, out centerLat) && double.TryParse(lng, out centerLng))
                            {
                                pointLatLngList.Add(new PointLatLng(centerLat, centerLng));
                            }
                        }
                    }
                }

                return new GMapFavoriteRoute(id, name, lineColor, lmiterThk, pointLatLngList, opacity, parentID);
            }
            catch
            {

            }

            return favoriteData;
        }

        #endregion
    }
}
