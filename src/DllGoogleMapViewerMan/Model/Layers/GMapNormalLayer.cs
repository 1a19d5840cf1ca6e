/*
 * Groups map objects for a layer in one list and matches their IDs without regard to case.
 * AddGMapObject checks IsExist first, so adding through it keeps each ID unique. RemoveGMapObject
 * takes out a match and returns it, or null if none is found. The GMapObjectList setter replaces
 * the whole list without that check. Clone copies only the layer's own fields, not its objects.
 */
using DllGoogleMapViewerMan.Common;
using System;
using System.Collections.Generic;
using System.Windows;

namespace DllGoogleMapViewerMan.Model.Layers
{
    public class GMapNormalLayer : GMapUIObject
    {
        #region Member variable

        /// <summary>
        /// Starts empty; it becomes null only if the setter assigns null.
        /// </summary>
        private List<GMapObject> gmapObjectList = new List<GMapObject>();

        #endregion

        #region Constructor
        public GMapNormalLayer(string id, string name, string strDescription, GMapObjectType objectType = GMapObjectType.NormalLayer, string parentID = "", bool isVisible = true)
            : base(id, name, objectType, strDescription, parentID, isVisible, true, true, 36, 36, 20, 30, 36, 36)
        {
        }

        #endregion

        #region Public method

        public List<GMapObject> GMapObjectList
        {
            get { return gmapObjectList; }
            set { gmapObjectList = value; }
        }

        /// <summary>
        /// Both sides are upper-cased before comparing, so "abc" matches a stored "ABC". A null id,
        /// or a null stored ID, raises a NullReferenceException.
        /// </summary>
        public bool IsExist(string id)
        {
            for (int i = 0; i < this.gmapObjectList.Count; ++i)
            {
                if (this.gmapObjectList[i].ID.ToUpper() == id.ToUpper())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// If the ID is already present, the new object is silently dropped and the existing one
        /// stays in the list.
        /// </summary>
        public void AddGMapObject(GMapObject gmapObject)
        {
            if (this.IsExist(gmapObject.ID) == false)
            {
                this.gmapObjectList.Add(gmapObject);
            }
        }

        public GMapObject RemoveGMapObject(string id)
        {
            // The scan runs from the end and stops at the first case-insensitive match. With IDs
            // kept unique by AddGMapObject, that is the only match.
            for (int i = this.gmapObjectList.Count - 1; i >= 0; i--)
            {
                if (this.gmapObjectList[i].ID.ToUpper() == id.ToUpper())
                {
                    GMapObject temp = this.gmapObjectList[i];
                    this.gmapObjectList.RemoveAt(i);
                    return temp;
                }
            }

            return null;
        }

        public virtual void Clear()
        {
            this.gmapObjectList.Clear();
        }

        public override GMapObject Clone()
        {
            // The new layer has the same ID, name, type, parent and visibility, but an empty
            // object list.
            return new GMapNormalLayer(ID, Name, Description, ObjectType, ParentID, IsVisible);
        }
        #endregion


    }
}
