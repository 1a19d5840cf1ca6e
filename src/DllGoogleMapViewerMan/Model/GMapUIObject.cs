/*
 * Defines map objects that carry on-screen state, along with subtypes for alarm inputs and
 * outputs, building icons and polygons, favorites and the home view. GMapUIObject adds visibility,
 * lock and pin flags, a pinned icon size, and a position and size on top of GMapObject; each
 * subtype reaches those through its base constructor call. Each class overrides Clone to build a
 * new instance from its current values. The polygon and region clones copy their point lists point
 * by point, so a clone never shares a list with its source. GMapFavorite adds a favorite type and
 * an XML hook, which GMapFavoriteRegion overrides to serialize and parse a polygon of points.
 */
using CommonLib;
using CommonLib.Channels;
using DllGoogleMapViewerMan.Common;
using System;
using System.Collections.Generic;

namespace DllGoogleMapViewerMan.Model
{
    public class GMapUIObject : GMapObject
    {
        private bool isVisible;
        public bool IsVisible
        {
            get
            {
                return this.isVisible;
            }

            set
            {
                this.isVisible = value;
            }
        }

        private bool isLocked = true;
        public bool IsLocked
        {
            get
            {
                return this.isLocked;
            }

            set
            {
                this.isLocked = value;
            }
        }

        private bool isPinned = true;
        public bool IsPinned
        {
            get
            {
                return this.isPinned;
            }

            set
            {
                this.isPinned = value;
            }
        }

        private double pinnedWidth = GMapConstSet.IconObjectDefaultWidth;
        public double PinnedWidth
        {
            get
            {
                return this.pinnedWidth;
            }

            set
            {
                this.pinnedWidth = value;
            }
        }

        private double pinnedHeight = GMapConstSet.IconObjectDefaultHeight;
        public double PinnedHeight
        {
            get
            {
                return this.pinnedHeight;
            }

            set
            {
                this.pinnedHeight = value;
            }
        }

        private double objectX = 20;
        public double ObjectX
        {
            get
            {
                return objectX;
            }

            set
            {
                objectX = value;
            }
        }

        private double objectY = 30;
        public double ObjectY
        {
            get
            {
                return objectY;
            }

            set
            {
                objectY = value;
            }
        }

        /// <summary>
        /// The 30 here never shows, because the constructor always assigns ObjectWidth and uses 36
        /// as its default.
        /// </summary>
        private double objectWidth = 30;
        public double ObjectWidth
        {
            get
            {
                return objectWidth;
            }

            set
            {
                objectWidth = value;
            }
        }

        private double objectHeight = 30;
        public double ObjectHeight
        {
            get
            {
                return objectHeight;
            }

            set
            {
                objectHeight = value;
            }
        }

        /// <summary>
        /// Assigns every UI property after the base call, so the field initializers above never
        /// survive construction. The effective defaults are visible, locked and pinned, a 36 by 36
        /// pinned size, position (20, 30), and a 36 by 36 object size. ID, name, type, parent ID
        /// and description are assigned again here even though the base also receives them.
        /// </summary>
        public GMapUIObject(string id, string name, GMapObjectType objectType, string strDescription,
            string parentID = null, bool isVisible = true, bool isLocked = true, bool isPinned = true, double pinnedWidth = 36, double pinnedHeight = 36,
            double objectX = 20, double objectY = 30, double objectWidth = 36, double objectHeight = 36)
            : base(id, name, objectType, strDescription, parentID)
        {
            this.ID = id;
            this.Name = name;
            this.ObjectType = objectType;
            this.ParentID = parentID;
            this.IsVisible = isVisible;
            this.IsLocked = isLocked;
            this.IsPinned = isPinned;
            this.PinnedWidth = pinnedWidth;
            this.PinnedHeight = pinnedHeight;
            this.ObjectX = objectX;
            this.ObjectY = objectY;
            this.ObjectWidth = objectWidth;
            this.ObjectHeight = objectHeight;
            this.Description = strDescription;
        }

        /// <summary>
        /// Copies every base and UI value into a new GMapUIObject; subclasses override this so that
        /// a clone keeps its concrete type.
        /// </summary>
        public override GMapObject Clone()
        {
            return new GMapUIObject(this.ID, this.Name, this.ObjectType, this.Description,
                this.ParentID, this.isVisible, this.IsLocked, this.IsPinned, this.PinnedWidth, this.PinnedHeight,
                this.ObjectX, this.ObjectY, this.ObjectWidth, this.ObjectHeight);
        }
    }

    public class GMapAlarmIn : GMapUIObject
    {
        public CHANNEL_SUB_TYPE AlarmInSubType
        {
            get;
            set;
        }

        /// <summary>
        /// The base always receives GMapObjectType.Sensor whatever objectType is passed, and the UI
        /// values start at the GMapUIObject defaults.
        /// </summary>
        public GMapAlarmIn(string id, string name, GMapObjectType objectType, string strDescription, CHANNEL_SUB_TYPE alarmInSubType = CHANNEL_SUB_TYPE.NONE) 
            : base(id, name, GMapObjectType.Sensor, strDescription)
        {
            this.AlarmInSubType = alarmInSubType;
        }

        /// <summary>
        /// The constructor takes only identity, description and sub type, so the parent ID, flags,
        /// pinned size and geometry are copied through an object initializer afterward.
        /// </summary>
        public override GMapObject Clone()
        {
            return new GMapAlarmIn(this.ID, this.Name, this.ObjectType, this.Description, this.AlarmInSubType)
            {
                ParentID = this.ParentID, IsVisible = this.IsVisible, IsLocked = this.IsLocked, IsPinned = this.IsPinned,
                PinnedWidth = this.PinnedWidth, PinnedHeight = this.PinnedHeight,
                ObjectX = this.ObjectX, ObjectY = this.ObjectY, ObjectWidth = this.ObjectWidth, ObjectHeight = this.ObjectHeight
            };
        }
    }

    public class GMapAlarmOut : GMapUIObject
    {
        public CHANNEL_SUB_TYPE AlarmOutSubType
        {
            get;
            set;
        }

        /// <summary>
        /// The base always receives GMapObjectType.Alarm whatever objectType is passed, and the UI
        /// values start at the GMapUIObject defaults.
        /// </summary>
        public GMapAlarmOut(string id, string name, GMapObjectType objectType, string strDescription, CHANNEL_SUB_TYPE alarmOutSubType = CHANNEL_SUB_TYPE.NONE)
            : base(id, name, GMapObjectType.Alarm, strDescription)
        {
            this.AlarmOutSubType = alarmOutSubType;
        }

        /// <summary>
        /// Follows the same pattern as GMapAlarmIn.Clone: the constructor sets identity and sub
        /// type, and the initializer sets the rest.
        /// </summary>
        public override GMapObject Clone()
        {
            return new GMapAlarmOut(this.ID, this.Name, this.ObjectType, this.Description, this.AlarmOutSubType)
            {
                ParentID = this.ParentID, IsVisible = this.IsVisible, IsLocked = this.IsLocked, IsPinned = this.IsPinned,
                PinnedWidth = this.PinnedWidth, PinnedHeight = this.PinnedHeight,
                ObjectX = this.ObjectX, ObjectY = this.ObjectY, ObjectWidth = this.ObjectWidth, ObjectHeight = this.ObjectHeight
            };
        }
    }

    public class GMapBuilding : GMapUIObject
    {
        public double TextSize
        {
            get;
            set;
        }

        public string TextColor
        {
            get;
            set;
        }

        public bool IsVisibleText
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike the other members this is a public field; the constructor always overwrites its
        /// Bottom default.
        /// </summary>
        public GMapTextPosition TextAlign = GMapTextPosition.Bottom;

        public string FileNameExtOnly
        {
            get;
            set;
        }

        public string PredefinedIconFileNameExtOnly
        {
            get;
            set;
        }

        public bool IsUsePredefinedIconFile
        {
            get;
            set;
        }

        public string LinkedBuildingLayerControlID
        {
            get;
            set;
        }

        public double RotateAngle
        {
            get;
            set;
        }

        /// <summary>
        /// Passes GMapObjectType.Building and all UI values to the base, then forces IsLocked to
        /// true. A building is therefore locked after construction whatever isLocked says, and an
        /// unlocked building comes back locked from Clone.
        /// </summary>
        public GMapBuilding(string id, string name, string linkedBuildingLayerControlID, double rotateAngle,
            double textSize, string textColor, bool isVisibleText, GMapTextPosition textAlign, string fileNameExtOnly, string predefinedIconFileNameExtOnly, bool isUsePredefinedIconFile, string strDescription, 
            bool isVisible = true, bool isLocked = true, bool isPinned = true, double pinnedWidth = 36, double pinnedHeight = 36,
            double objectX = 20, double objectY = 30, double objectWidth = 36, double objectHeight = 36, string parentID = "")
            : base(id, name, GMapObjectType.Building, strDescription, parentID,
            isVisible, isLocked, isPinned, pinnedWidth, pinnedHeight, objectX, objectY, objectWidth, objectHeight)
        {
            this.TextSize = textSize;
            this.TextColor = textColor;
            this.IsVisibleText = isVisibleText;
            this.TextAlign = textAlign;

            this.FileNameExtOnly = fileNameExtOnly;
            this.PredefinedIconFileNameExtOnly = predefinedIconFileNameExtOnly;
            this.IsUsePredefinedIconFile = isUsePredefinedIconFile;
            this.LinkedBuildingLayerControlID = linkedBuildingLayerControlID;
            this.RotateAngle = rotateAngle;
            this.IsLocked = true;
        }

        /// <summary>
        /// Passes every value back through the constructor, so the forced IsLocked there applies to
        /// the clone as well.
        /// </summary>
        public override GMapObject Clone()
        {
            return new GMapBuilding(this.ID, this.Name, this.LinkedBuildingLayerControlID, this.RotateAngle,
                this.TextSize, this.TextColor, this.IsVisibleText, this.TextAlign, this.FileNameExtOnly, this.PredefinedIconFileNameExtOnly, this.IsUsePredefinedIconFile, this.Description,
                this.IsVisible, this.IsLocked, this.IsPinned, this.PinnedWidth, this.PinnedHeight, this.ObjectX, this.ObjectY, this.ObjectWidth, this.ObjectHeight, this.ParentID);
        }
    }

    /// <summary>
    /// PointCount is stored separately from PointLatLngList, and nothing here keeps it equal to the
    /// list's count.
    /// </summary>
    public class GMapBuilding_Polygon : GMapUIObject
    {
        public int PointCount
        {
            get;
            set;
        }

        public List<PointLatLng> PointLatLngList
        {
            get;
            set;
        }

        public string LinkedBuildingLayerControlID
        {
            get;
            set;
        }

        /// <summary>
        /// Only visibility, lock state and parent ID reach the base, so pin state, sizes and
        /// position take the GMapUIObject defaults; the point list is stored by reference.
        /// </summary>
        public GMapBuilding_Polygon(string id, string name, int pointCount, List<PointLatLng> pointLatLngList, string linkedBuildingLayerControlID, string strDescription, bool isVisible = true, bool isLocked = true, string parentID=null)
            : base(id, name, GMapObjectType.Building, strDescription, parentID: parentID, isLocked: isLocked, isVisible: isVisible)
        {
            this.PointCount = pointCount;
            this.PointLatLngList = pointLatLngList;
            this.LinkedBuildingLayerControlID = linkedBuildingLayerControlID;
        }

        /// <summary>
        /// Copies each point into a new list so the clone and the source never share a list; a null
        /// PointLatLngList throws here. Pin state and geometry are not passed, so the clone gets
        /// the default values for them.
        /// </summary>
        public override GMapObject Clone()
        {
            List<PointLatLng> newPointLatLngList = new List<PointLatLng>();
            for (int i = 0; i < this.PointLatLngList.Count; i++)
            {
                newPointLatLngList.Add(new PointLatLng(this.PointLatLngList[i].Lat, this.PointLatLngList[i].Lng));
            }

            return new GMapBuilding_Polygon(this.ID, this.Name, this.PointCount, newPointLatLngList, this.LinkedBuildingLayerControlID, this.Description, this.IsVisible, this.IsLocked, this.ParentID);
        }
    }

    public class GMapFavorite : GMapUIObject
    {
        public enum GMapFavoriteType
        {
            None,
            Point,
            Objects,
            Route,
            Region
        }

        /// <summary>
        /// Only this class and its subclasses can change the value. It starts at None, and
        /// GMapFavoriteObjects and GMapFavoriteRegion set their own value in their constructors.
        /// </summary>
        protected GMapFavoriteType favoriteType;
        public GMapFavoriteType FavoriteType
        {
            get
            {
                return favoriteType;
            }

            protected set
            {
                favoriteType = value;
            }
        }

        /// <summary>
        /// Defaults to a smaller 23 by 24 pinned size and never passes parentID, visibility or
        /// geometry, so those start at the GMapUIObject defaults: null parent, visible, and
        /// position (20, 30).
        /// </summary>
        public GMapFavorite(string id, string name, GMapObjectType objectType, string strDescription, bool isLocked = true, bool isPinned = true, double pinnedWidth = 23, double pinnedHeight = 24)
            : base(id, name, objectType, strDescription, isLocked: isLocked, isPinned: isPinned, pinnedWidth : pinnedWidth, pinnedHeight: pinnedHeight)
        {
            this.FavoriteType = GMapFavoriteType.None;
        }

        /// <summary>
        /// The base version returns an empty document with no root element.
        /// </summary>
        public virtual System.Xml.XmlDocument MakeXml()
        {
            System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();

            return xmlDocument;
        }

        /// <summary>
        /// Reads only the FavoriteType attribute of the GMapFavorite root and nothing else.
        /// Malformed XML, a missing root, a missing attribute and an unrecognized value all return
        /// None, so None can also mean the input was unreadable.
        /// </summary>
        public static GMapFavoriteType GetFavoriteType(string xmlData)
        {
            try
            {
                System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
                xmlDocument.LoadXml(xmlData);

                System.Xml.XmlNode xnGMapFavorite = xmlDocument.SelectSingleNode("GMapFavorite");

                string strFavoriteType = (xnGMapFavorite.Attributes["FavoriteType"] == null) ? string.Empty : xnGMapFavorite.Attributes["FavoriteType"].Value;

                if (EnumUtil.EnableParseEnum<GMapFavoriteType>(strFavoriteType))
                {
                    return EnumUtil.ParseEnum<GMapFavoriteType>(strFavoriteType);
                }
                else
                {
                    return GMapFavoriteType.None;
                }
            }
            catch (Exception)
            {
            }

            return GMapFavoriteType.None;
        }
    }

    public class GMapFavoriteRegion : GMapFavorite
    {
        /// <summary>
        /// The 5 here is always overwritten by the constructor.
        /// </summary>
        private int pointCount = 5;
        public int PointCount
        {
            get { return pointCount; }
            set { pointCount = value; }
        }

        private List<PointLatLng> pointLatLngList;
        public List<PointLatLng> PointLatLngList
        {
            get { return pointLatLngList; }
            set { pointLatLngList = value; }
        }

        /// <summary>
        /// A null point list is replaced by an empty one, so PointLatLngList is not null right
        /// after construction, although the setter can still assign null.
        /// </summary>
        public GMapFavoriteRegion(string id, string name, int pointCount, List<PointLatLng> pointLatLngList)
            : base(id, name, GMapObjectType.FavoriteRegion, "")
        {
            this.FavoriteType = GMapFavoriteType.Region;
            this.PointCount = pointCount;

            if (pointLatLngList == null)
            {
                this.PointLatLngList = new List<PointLatLng>();
            }
            else
            {
                this.PointLatLngList = pointLatLngList;
            }
        }

        /// <summary>
        /// Copies the points one by one but passes only ID, name, count and points. Parent ID,
        /// ObjectType changes and UI state on the clone therefore come from the constructor
        /// defaults.
        /// </summary>
        public override GMapObject Clone()
        {
            List<PointLatLng> newPointLatLngList = new List<PointLatLng>();
            for (int i = 0; i < this.PointLatLngList.Count; i++)
            {
                newPointLatLngList.Add(new PointLatLng(this.PointLatLngList[i].Lat, this.PointLatLngList[i].Lng));
            }

            return new GMapFavoriteRegion(this.ID, this.Name, this.PointCount, newPointLatLngList);
        }

        /// <summary>
        /// Writes the root attributes plus PointCount, then one PointLatLng element per point with
        /// CenterLat and CenterLng. Coordinates use double.ToString with the current culture, the
        /// same culture double.TryParse uses in ParseXml. On failure a message is shown and the
        /// partial document is returned.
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
                xeGMapFavorite.SetAttribute("PointCount", this.PointCount.ToString());

                xmlDocument.AppendChild(xeGMapFavorite);

                for (int i = 0; i < pointLatLngList.Count; i++)
                {
                    PointLatLng pointLatLng = pointLatLngList[i];

                    System.Xml.XmlElement xePointLatLng = xmlDocument.CreateElement("PointLatLng");
                    xePointLatLng.SetAttribute("CenterLat", pointLatLng.Lat.ToString());
                    xePointLatLng.SetAttribute("CenterLng", pointLatLng.Lng.ToString());

                    xeGMapFavorite.AppendChild(xePointLatLng);
                }
            }
            catch
            {
                System.Windows.MessageBox.Show(Language.GetInstance().GetText("IDS_CMS_FAIL_SAVE_FAVORITE_OBJECT"));
            }

            return xmlDocument;
        }

        /// <summary>
        /// Returns a default instance (empty ID and name, PointCount 5, no points) when
        /// FavoriteType is not Region, when ObjectType or PointCount does not parse, or when
        /// anything throws.
        /// </summary>
        public static new GMapFavoriteRegion ParseXml(string xmlData)
        {
            GMapFavoriteRegion mapFavoriteRegion = new GMapFavoriteRegion(string.Empty, string.Empty, 5, new List<PointLatLng>());

            try
            {
                System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
                xmlDocument.LoadXml(xmlData);

                System.Xml.XmlNode xnGMapFavorite = xmlDocument.SelectSingleNode("GMapFavorite");
                
                string strFavoriteType = (xnGMapFavorite.Attributes["FavoriteType"] == null) ? string.Empty : xnGMapFavorite.Attributes["FavoriteType"].Value;
                if (strFavoriteType.ToUpper() != GMapFavoriteType.Region.ToString().ToUpper())
                {
                    return mapFavoriteRegion;
                }

                string strID = (xnGMapFavorite.Attributes["ID"] == null) ? string.Empty : xnGMapFavorite.Attributes["ID"].Value;
                string strName = (xnGMapFavorite.Attributes["Name"] == null) ? string.Empty : xnGMapFavorite.Attributes["Name"].Value;
                string strParentID = (xnGMapFavorite.Attributes["ParentID"] == null) ? string.Empty : xnGMapFavorite.Attributes["ParentID"].Value;
                string strObjectType = (xnGMapFavorite.Attributes["ObjectType"] == null) ? string.Empty : xnGMapFavorite.Attributes["ObjectType"].Value;
                string strPointCount = (xnGMapFavorite.Attributes["PointCount"] == null) ? string.Empty : xnGMapFavorite.Attributes["PointCount"].Value;

                if(EnumUtil.EnableParseEnum<GMapObjectType>(strObjectType) == false)
                {
                    return mapFavoriteRegion;
                }

                GMapObjectType objectType = GMapObjectType.Camera;
                objectType = EnumUtil.ParseEnum<GMapObjectType>(strObjectType);

                int intPointCount = 5;
                // PointCount is taken as written and never checked against the points; for
                // example, PointCount="4" with three readable points gives PointCount 4 and three
                // points.
                if(int.TryParse(strPointCount, out intPointCount) == false)
                {
                    return mapFavoriteRegion;
                }

                List<PointLatLng> pointLatLngList = new List<PointLatLng>();

                System.Xml.XmlNodeList xnlPointLatLngList = xmlDocument.SelectNodes("/GMapFavorite/PointLatLng");

                if (xnlPointLatLngList != null)
                {
                    for (int i = 0; i < xnlPointLatLngList.Count; i++)
                    {
                        System.Xml.XmlNode xnPointLatLng = xnlPointLatLngList[i];

                        if (xnPointLatLng != null)
                        {
                            string strCenterLat = (xnPointLatLng.Attributes["CenterLat"] == null) ? string.Empty : xnPointLatLng.Attributes["CenterLat"].Value;
                            string strCenterLng = (xnPointLatLng.Attributes["CenterLng"] == null) ? string.Empty : xnPointLatLng.Attributes["CenterLng"].Value;
                            double latitude = 0.0;
                            double longitude = 0.0;
                            // A point with a missing or unparseable coordinate is skipped instead
                            // of failing the parse, so the list can be shorter than the XML.
                            if (double.TryParse(strCenterLat, out latitude) && double.TryParse(strCenterLng, out longitude))
                            {
                                pointLatLngList.Add(new PointLatLng(latitude, longitude));
                            }
                        }
                    }
                }

                // ObjectType and ParentID are applied through the initializer because the
                // constructor fixes ObjectType to FavoriteRegion and takes no parent ID.
                return new GMapFavoriteRegion(strID, strName, intPointCount, pointLatLngList) { ParentID = strParentID, ObjectType = objectType };
            }
            catch
            {
            }

            return mapFavoriteRegion;
        }
    }

    public class GMapHome : GMapUIObject
    {
        public PointLatLng CenterLatLng
        {
            get;
            set;
        }

        public int ZoomLevel
        {
            get;
            set;
        }
        
        /// <summary>
        /// ID and name are fixed, so each home object starts with the ID GMapHome_ID; UI state uses
        /// the GMapUIObject defaults.
        /// </summary>
        public GMapHome(PointLatLng centerLatLng, int zoomLevel)
            : base("GMapHome_ID", "GMapHome", GMapObjectType.Home, string.Empty)
        {
            this.CenterLatLng = centerLatLng;
            this.ZoomLevel = zoomLevel;
        }

        /// <summary>
        /// Copies only the center and zoom level, so any changed UI flags or geometry revert to
        /// their defaults on the clone.
        /// </summary>
        public override GMapObject Clone()
        {
            return new GMapHome(this.CenterLatLng, this.ZoomLevel);
        }
    }
}
