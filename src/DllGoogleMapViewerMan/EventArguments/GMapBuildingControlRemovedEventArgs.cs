/*
 * Event data holding two string IDs: the removed building control and the building layer control
 * linked to it. Both are stored exactly as given, null included.
 */
using System;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapBuildingControlRemovedEventArgs: EventArgs
    {
        public string BuildingControlID;
        public string LinkedBuildingLayerControlID;



        public GMapBuildingControlRemovedEventArgs(string buildingControlID, string linkedBuildingLayerControlID)
        {
            this.BuildingControlID = buildingControlID;
            this.LinkedBuildingLayerControlID = linkedBuildingLayerControlID;
        }
    }
}
