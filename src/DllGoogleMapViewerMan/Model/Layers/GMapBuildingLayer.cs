/*
 * Models a building layer that links to a building control by ID, carries a rotation angle, and
 * holds a list of floor layers. Floor IDs are kept unique, ignoring letter case, only when floors
 * are added through AddFloor. AddFloor also makes this layer the floor's parent by writing its ID
 * into the floor's ParentID.
 */
using DllGoogleMapViewerMan.Common;
using System.Collections.Generic;

namespace DllGoogleMapViewerMan.Model.Layers
{
    public class GMapBuildingLayer : GMapUIObject
    {
        public string LinkedBuildingControlID
        {
            get;
            set;
        } = null;

        public double RotateAngle
        {
            get;
            set;
        } = 0;

        private List<GMapFloorLayer> gmapFloorList = new List<GMapFloorLayer>();
        public List<GMapFloorLayer> GMapFloorList
        {
            get
            {
                return gmapFloorList;
            }

            set
            {
                gmapFloorList = value;
            }
        }

        /// <summary>
        /// Pinned size is fixed at 36 by 36, and isLocked and isPinned are not passed, so they take
        /// the base defaults.
        /// </summary>
        public GMapBuildingLayer(string id, string name, string linkedBuildingControlID, string strDescription, double rotateAngle = 0, GMapObjectType objectType = GMapObjectType.BuildingLayer,
            double objectX = 20, double objectY = 30, double objectWidth = 36, double objectHeight = 36, string parentID = "", bool isVisible = true)
            : base(id, name, objectType, strDescription, parentID, isVisible, 
                  pinnedWidth: 36, 
                  pinnedHeight: 36, 
                  objectX: objectX,
                  objectY: objectY,
                  objectWidth: objectWidth,
                  objectHeight: objectHeight)
        {
            this.LinkedBuildingControlID = linkedBuildingControlID;
            this.RotateAngle = rotateAngle;            
        }

        public bool IsExistFloor(string id)
        {
            for (int i = 0; i < gmapFloorList.Count; i++)
            {
                if (gmapFloorList[i].ID.ToUpper() == id.ToUpper())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns false and leaves the floor untouched when a floor with the same ID in any letter
        /// case exists; on success the floor's ParentID becomes this layer's ID.
        /// </summary>
        public bool AddFloor(GMapFloorLayer gmapFloorLayer)
        {
            if (this.IsExistFloor(gmapFloorLayer.ID) == false)
            {
                this.gmapFloorList.Add(gmapFloorLayer);                
                gmapFloorLayer.ParentID = this.ID;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Scans from the end, removes the last matching floor and returns it, or returns null if
        /// none matches; the removed floor keeps its ParentID.
        /// </summary>
        public GMapObject RemoveFloor(string id)
        {
            for (int i = gmapFloorList.Count - 1; i >= 0 ; i--)
            {
                if (gmapFloorList[i].ID.ToUpper() == id.ToUpper())
                {
                    GMapObject gmapObject = gmapFloorList[i];

                    gmapFloorList.RemoveAt(i);

                    return gmapObject;
                }
            }

            return null;
        }

        /// <summary>
        /// The clone starts with an empty floor list, because floors are not copied.
        /// </summary>
        public override GMapObject Clone()
        {            
            return new GMapBuildingLayer(this.ID, this.Name, this.LinkedBuildingControlID, this.Description, this.RotateAngle, this.ObjectType, this.ObjectX, this.ObjectY, this.ObjectWidth, this.ObjectHeight, this.ParentID, this.IsVisible);
        }

        public void Clear()
        {
            gmapFloorList.Clear();
        }
    }
}
