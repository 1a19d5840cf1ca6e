/*
 * Hands both layer lists to load-completion handlers. The lists are stored by reference, not
 * copied, so the sender and the handlers share the same list objects.
 */
using DllGoogleMapViewerMan.Model.Layers;
using System;
using System.Collections.Generic;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapLoadCompletedEventArgs : EventArgs
    {
        public List<GMapNormalLayer> GMapNormalLayerList;
        public List<GMapBuildingLayer> GMapBuildingLayerList;



        public GMapLoadCompletedEventArgs(List<GMapNormalLayer> gmapNormalLayerList, List<GMapBuildingLayer> gmapBuildingLayerList)
        {
            this.GMapNormalLayerList = gmapNormalLayerList;
            this.GMapBuildingLayerList = gmapBuildingLayerList;
        }
    }
}
