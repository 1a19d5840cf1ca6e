/*
 * Models a favorite map point with optional label settings and converts it to and from a single
 * GMapFavorite XML element. MakeXml writes the favorite type, ID, name, parent ID, object type and
 * the coordinate pair as attributes; the label fields are not written. ParseXml reads the same
 * attributes back and rebuilds the point, taking the label text from Name with default size and
 * color. Any failed check or exception in ParseXml yields a fallback instance with empty ID and
 * name and a default coordinate, so callers get an object rather than null.
 */
using DllGoogleMapViewerMan.Common;
using System;
using System.Windows;
using System.Xml;

namespace DllGoogleMapViewerMan.Model
{
    public class GMapFavoritePoint : GMapFavorite
    {
        public string Text { get; set; }
        public double TextSize { get; set; }
        public string TextColor { get; set; }
        public bool IsVisibleText { get; set; }

        private PointLatLng pointLatLng;

        public PointLatLng PointLatLng
        {
            get { return pointLatLng; }
            set { pointLatLng = value; }
        }

        #region constructor
        public GMapFavoritePoint(string id, string name, PointLatLng pointLatLng, string text = "", double textSize = 12, string textColor = "#FF000000", bool isVisibleText = true)
            : base(id, name, GMapObjectType.FavoritePoint, "", true, true, 23, 24)
        {
            this.pointLatLng = pointLatLng;
            // FavoriteType is fixed to Point here, and ParseXml accepts a record only when its
            // FavoriteType attribute matches this value.
            this.FavoriteType = GMapFavoriteType.Point;

            this.Text = text;
            this.TextSize = textSize;
            this.TextColor = textColor;
            this.IsVisibleText = isVisibleText;

            // New points are locked whatever the base constructor arguments set.
            this.IsLocked = true;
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

                // Coordinates use the current culture's number format, the same one
                // double.TryParse reads back in ParseXml, so a file written under one decimal
                // separator may not parse under another.
                root.SetAttribute("CenterLat", this.pointLatLng.Lat.ToString());
                root.SetAttribute("CenterLng", this.pointLatLng.Lng.ToString());

                doc.AppendChild(root);
            }
            catch (Exception e)
            {
                // On failure the user is alerted and the document, possibly still empty, is
                // returned anyway.
                MessageBox.Show("Save Favorite Failed !!");
            }

            return doc;
        }

        // Xml text로 변환된 데이터를 GMapFavoritePoint 데이터로 변환
        public static GMapFavoritePoint ParseXml(string xmlData)
        {
            // Fallback returned by every rejection path below and after any exception; for
            // example, a missing GMapFavorite root makes node null and the resulting exception
            // lands in the catch.
            GMapFavoritePoint favoriteData =
                new GMapFavoritePoint(string.Empty, string.Empty, new PointLatLng(), "", 12, "#FF000000", true);

            try
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.LoadXml(xmlData);

                XmlNode node = xmldoc.SelectSingleNode("GMapFavorite");

                String favoriteType = node.Attributes["FavoriteType"] == null ? string.Empty : node.Attributes["FavoriteType"].Value;
                // Case-insensitive, so "point" or "POINT" is accepted; a route record or a missing
                // attribute returns the fallback.
                if (favoriteType.ToUpper() != GMapFavoriteType.Point.ToString().ToUpper())
                {
                    return favoriteData;
                }

                String id = node.Attributes["ID"] == null ? string.Empty : node.Attributes["ID"].Value;
                String name = node.Attributes["Name"] == null ? string.Empty : node.Attributes["Name"].Value;
                String parentID = node.Attributes["ParentID"] == null ? string.Empty : node.Attributes["ParentID"].Value;
                String objectType = node.Attributes["ObjectType"] == null ? string.Empty : node.Attributes["ObjectType"].Value;

                String lat = node.Attributes["CenterLat"] == null ? string.Empty : node.Attributes["CenterLat"].Value;
                String lng = node.Attributes["CenterLng"] == null ? string.Empty : node.Attributes["CenterLng"].Value;

                double centerLat = 0;
                double centerLng = 0;

                // A missing coordinate attribute becomes an empty string, which fails TryParse and
                // rejects the whole record.
                if (double.TryParse(lat, out centerLat) == false)
                {
                    return favoriteData;
                }

                if (double.TryParse(lng, out centerLng) == false)
                {
                    return favoriteData;
                }

                // ObjectType must name a GMapObjectType member, otherwise the record is rejected.
                if (EnumUtil.EnableParseEnum<GMapObjectType>(objectType) == false)
                {
                    return favoriteData;
                }

                GMapObjectType gmapObjecType = EnumUtil.ParseEnum<GMapObjectType>(objectType);

                // ParentID is assigned after construction because the constructor takes no parent,
                // and Name doubles as the label text.
                return new GMapFavoritePoint(id, name, new PointLatLng(centerLat, centerLng), name, 12, "#FF000000", true) { ParentID = parentID };
            }
            catch
            {

            }

            return favoriteData;
        }

        #endregion
    }


}
