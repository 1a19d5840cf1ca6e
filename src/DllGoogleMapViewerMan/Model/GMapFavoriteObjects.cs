/*
 * Holds a named favorite made of a list of map objects and converts it to and from an XML string.
 * MakeXml writes a GMapFavorite root element carrying the favorite's attributes, with one
 * GMapObject child per non-null list entry, and the static ParseXml reads the same shape back into
 * a new instance. Duplicate IDs are kept out only when entries go through AddGMapObject; the
 * constructor and the GMapObjectList setter store whatever list they are given. IsExist,
 * AddGMapObject and RemoveGMapObject all compare IDs after ToUpper, so "cam1" and "CAM1" count as
 * the same object.
 */
using CommonLib;
using DllGoogleMapViewerMan.Common;
using System;
using System.Collections.Generic;

namespace DllGoogleMapViewerMan.Model
{
    /// <summary>
    /// Sets FavoriteType to Objects after the base constructor has left it at None, so both
    /// FavoriteType and the FavoriteObjects object type mark this kind.
    /// </summary>
    public class GMapFavoriteObjects : GMapFavorite
    {
        private List<GMapObject> gmapObjectList = new List<GMapObject>();
        public List<GMapObject> GMapObjectList
        {
            get { return gmapObjectList; }
            set { gmapObjectList = value; }
        }

        /// <summary>
        /// The passed list becomes the backing list itself, so later changes the caller makes to it
        /// show here; a null list makes IsExist, MakeXml and the other list members throw on Count.
        /// </summary>
        public GMapFavoriteObjects(string id, string name, List<GMapObject> objectList, string strDescription)
            : base(id, name, GMapObjectType.FavoriteObjects, strDescription)
        {
            this.gmapObjectList = objectList;
            this.FavoriteType = GMapFavoriteType.Objects;
        }

        /// <summary>
        /// Linear scan; an empty list returns false without touching id, while a null id throws on
        /// id.ToUpper() as soon as the list has an entry.
        /// </summary>
        public bool IsExist(string id)
        {
            for (int i = 0; i < gmapObjectList.Count; i++)
            {
                if (gmapObjectList[i].ID.ToUpper() == id.ToUpper())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// An object whose ID already exists is ignored without notice; for example, adding "Cam1"
        /// while "CAM1" is present leaves the count unchanged.
        /// </summary>
        public void AddGMapObject(GMapObject gmapObject)
        {
            if (this.IsExist(gmapObject.ID) == false)
            {
                this.gmapObjectList.Add(gmapObject);
            }
        }

        /// <summary>
        /// Scans from the end, so if the list holds duplicates (possible through the setter or
        /// constructor) the last match is the one removed and returned; returns null when no ID
        /// matches.
        /// </summary>
        public GMapObject RemoveGMapObject(string id)
        {
            for (int i = gmapObjectList.Count - 1; i >= 0; i--)
            {
                if (gmapObjectList[i].ID.ToUpper() == id.ToUpper())
                {
                    GMapObject gmapObject = gmapObjectList[i];

                    gmapObjectList.RemoveAt(i);

                    return gmapObject;
                }
            }

            return null;
        }

        public void Clear()
        {
            gmapObjectList.Clear();
        }

        /// <summary>
        /// Builds a new document on each call. If anything throws, a localized failure message is
        /// shown and the partly built document is still returned, so callers never see the
        /// exception.
        /// </summary>
        public override System.Xml.XmlDocument MakeXml()
        {
            System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();

            try
            {
                System.Xml.XmlElement xeGMapFavorite = xmlDocument.CreateElement("GMapFavorite");
                xeGMapFavorite.SetAttribute("FavoriteType", this.FavoriteType.ToString());
                xeGMapFavorite.SetAttribute("ID", this.ID);
                xeGMapFavorite.SetAttribute("Name", this.Name);
                xeGMapFavorite.SetAttribute("ParentID", this.ParentID);
                xeGMapFavorite.SetAttribute("ObjectType", this.ObjectType.ToString());

                xmlDocument.AppendChild(xeGMapFavorite);

                for (int i = 0; i < gmapObjectList.Count; i++)
                {
                    GMapObject gmapObject = gmapObjectList[i];

                    // Null entries are skipped, so the XML can hold fewer GMapObject children than
                    // the list has entries.
                    if (gmapObject != null)
                    {
                        System.Xml.XmlElement xeGMapObject = xmlDocument.CreateElement("GMapObject");
                        xeGMapObject.SetAttribute("ID", gmapObject.ID);
                        xeGMapObject.SetAttribute("Name", gmapObject.Name);
                        xeGMapObject.SetAttribute("ParentID", gmapObject.ParentID);
                        xeGMapObject.SetAttribute("ObjectType", gmapObject.ObjectType.ToString());

                        xeGMapFavorite.AppendChild(xeGMapObject);
                    }
                }
            }
            catch
            {
                System.Windows.MessageBox.Show(Language.GetInstance().GetText("IDS_CMS_FAIL_SAVE_FAVORITE_OBJECT"));
            }

            return xmlDocument;
        }

        /// <summary>
        /// Returns a placeholder with an empty ID and name instead of null when the input is not a
        /// usable Objects favorite. This covers a FavoriteType other than Objects (compared
        /// case-insensitively), a root or child ObjectType rejected by EnableParseEnum, and any
        /// exception such as malformed XML.
        /// </summary>
        public static new GMapFavoriteObjects ParseXml(string xmlData)
        {
            GMapFavoriteObjects mapFavoriteObjects = new GMapFavoriteObjects(string.Empty, string.Empty, new List<GMapObject>(), "");

            try
            {
                System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
                xmlDocument.LoadXml(xmlData);

                // SelectSingleNode gives null when the root is not GMapFavorite; the attribute
                // access below then throws and the catch returns the placeholder.
                System.Xml.XmlNode xnGMapFavorite = xmlDocument.SelectSingleNode("GMapFavorite");

                string strFavoriteType = (xnGMapFavorite.Attributes["FavoriteType"] == null) ? string.Empty : xnGMapFavorite.Attributes["FavoriteType"].Value;
                if (strFavoriteType.ToUpper() != GMapFavoriteType.Objects.ToString().ToUpper())
                {
                    return mapFavoriteObjects;
                }

                string strID = (xnGMapFavorite.Attributes["ID"] == null) ? string.Empty : xnGMapFavorite.Attributes["ID"].Value;
                string strName = (xnGMapFavorite.Attributes["Name"] == null) ? string.Empty : xnGMapFavorite.Attributes["Name"].Value;
                string strParentID = (xnGMapFavorite.Attributes["ParentID"] == null) ? string.Empty : xnGMapFavorite.Attributes["ParentID"].Value;
                string strObjectType = (xnGMapFavorite.Attributes["ObjectType"] == null) ? string.Empty : xnGMapFavorite.Attributes["ObjectType"].Value;

                if (EnumUtil.EnableParseEnum<GMapObjectType>(strObjectType) == false)
                {
                    return mapFavoriteObjects;
                }

                GMapObjectType objectType = GMapObjectType.Camera;
                objectType = EnumUtil.ParseEnum<GMapObjectType>(strObjectType);

                List<GMapObject> gmapObjectList = new List<GMapObject>();

                System.Xml.XmlNodeList xnlGMapObjectList = xmlDocument.SelectNodes("/GMapFavorite/GMapObject");

                if (xnlGMapObjectList != null)
                {
                    for (int i = 0; i < xnlGMapObjectList.Count; i++)
                    {
                        System.Xml.XmlNode xnGMapObject = xnlGMapObjectList[i];

                        if (xnGMapObject != null)
                        {
                            string strGMapObjectID = (xnGMapObject.Attributes["ID"] == null) ? string.Empty : xnGMapObject.Attributes["ID"].Value;
                            string strGMapObjectName = (xnGMapObject.Attributes["Name"] == null) ? string.Empty : xnGMapObject.Attributes["Name"].Value;
                            string strGMapObjectParentID = (xnGMapObject.Attributes["ParentID"] == null) ? string.Empty : xnGMapObject.Attributes["ParentID"].Value;
                            string strGMapObjectObjectType = (xnGMapObject.Attributes["ObjectType"] == null) ? string.Empty : xnGMapObject.Attributes["ObjectType"].Value;

                            // One rejected child ObjectType discards the whole favorite, including
                            // children already read, not just that child.
                            if (EnumUtil.EnableParseEnum<GMapObjectType>(strGMapObjectObjectType) == false)
                            {
                                return mapFavoriteObjects;
                            }

                            GMapObjectType gmapObjectObjectType = GMapObjectType.Camera;
                            gmapObjectObjectType = EnumUtil.ParseEnum<GMapObjectType>(strGMapObjectObjectType);

                            // Children are rebuilt as plain GMapObject instances with an empty
                            // description, so only ID, name, type and parent ID survive the round
                            // trip.
                            gmapObjectList.Add(new GMapObject(strGMapObjectID, strGMapObjectName, gmapObjectObjectType, string.Empty, strGMapObjectParentID));
                        }
                    }
                }

                // ParentID goes through the initializer because the constructor takes no parent
                // ID.
                return new GMapFavoriteObjects(strID, strName, gmapObjectList, "") { ParentID = strParentID };
            }
            catch
            {
            }

            return mapFavoriteObjects;
        }
    }
}
