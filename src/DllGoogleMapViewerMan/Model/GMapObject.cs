/*
 * Stores five values (ID, name, object type, description and an optional parent ID) in read-write
 * properties, and can build a new instance from them.
 */
namespace DllGoogleMapViewerMan.Model
{
    using DllGoogleMapViewerMan.Common;

    public class GMapObject
    {
        private GMapObjectType objectType;
        private string name;
        private string id;
        private string parentID;
        private string description;

        /// <summary>
        /// Arguments go through the property setters with no checks, so null or repeated IDs are
        /// accepted; parentID may be left out and then stays null.
        /// </summary>
        public GMapObject(string id, string name, GMapObjectType objectType, string strDescription, string parentID = null)
        {
            this.ID = id;
            this.Name = name;
            this.ObjectType = objectType;
            this.ParentID = parentID;
            this.Description = strDescription;
        }

        public GMapObjectType ObjectType
        {
            get { return this.objectType; }
            set { this.objectType = value; }
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public string ID
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public string ParentID
        {
            get { return this.parentID; }
            set { this.parentID = value; }
        }

        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

        /// <summary>
        /// Builds a new instance through the constructor rather than copying fields; being virtual,
        /// it can be overridden by a derived type to return its own kind.
        /// </summary>
        public virtual GMapObject Clone()
        {
            GMapObject gmapObject = new GMapObject(this.ID, this.Name, this.ObjectType, null, this.ParentID);
            return gmapObject;
        }
    }
}
