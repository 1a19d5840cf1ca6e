/*
 * Builds and maintains the GIS object tree for the map viewer, keeps its checkboxes in step with
 * the map, and handles search, keyboard focus, full-screen exit and service start. After the first
 * load-completed event only LoadMap runs; each later one fills CustomGISObjectTreeView as layer
 * roots (_LAYER_) holding buildings (_BUILDING_) and plain devices (_DEVICE_), buildings holding
 * floors (_FLOOR_), and floors holding floor objects (_FLOOR_OBJECT_). Double-clicking a node
 * moves the map to it and lets ManagerFloor re-check the building, floor or object branch, using
 * the node names above to tell levels apart. Device node status is seeded from m_DataCenter when a
 * node is created and refreshed later from channel event lists. m_bEntrance is cleared while
 * ManagerFloor changes checkboxes and set back to true at its end.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;
using CommonCustomControlLib;

using CommonLib;
using CommonMessageForms;

using DllGoogleMapViewerMan.Model.Layers;
using System.Windows.Input;
using DllGoogleMapViewerMan.EventArguments;
using DllGoogleMapViewerMan.Model;
using DllGoogleMapViewerMan.Common;
using CommonMenuControlLib;
using DllGoogleMapViewerMan.Properties;
using CommonLib.Channels;

namespace DllGoogleMapViewerMan
{
    /// <summary>
    /// 구글맵 Viewer
    /// </summary>
    public partial class GoogleMapViewer : DockingCustomForm
    {
        #region FIND_METHOD
        /// <summary>
        /// Find Method
        /// </summary>
        /// <param name="IsDown"></param>
        /// <param name="text"></param>
        private void NodeFindForm_FindNode_ALL(Boolean IsDown, String text)
        {
            Boolean isExistNode = false;
            // Searches CustomGISObjectTreeView in the direction given by IsDown and reports
            // whether a matching node was found.
            isExistNode = GoogleMapCommonLib.FindMatchingText(IsDown, text, false, CustomGISObjectTreeView);

            if (!isExistNode)
            {
                // The not-found notice is modal and TopMost so it stays in front of the docked
                // viewer.
                OneBtnForm frmDlg = new OneBtnForm(Language.GetInstance().GetText("IDS_CMS_SEARCH_ERROR"), MSG_IMAGE_TYPE.QUERY, Screen.FromControl(this));
                frmDlg.TopMost = true;
                frmDlg.MessageText = Language.GetInstance().GetText("IDS_CMS_TEXT_NOT_FOUND");
                frmDlg.ShowDialog();
                // Forms shown with ShowDialog are not disposed when they close, so the dialog is
                // disposed explicitly here.
                frmDlg.Dispose();
                frmDlg = null;
            }
        }

        /// <summary>
        /// Find Method
        /// </summary>
        /// <param name="IsDown"></param>
        /// <param name="text"></param>
        private void NodeFindForm_FindNode_FavoriteALL(Boolean IsDown, String text)
        {
            Boolean isExistNode = false;

            // Same flow as NodeFindForm_FindNode_ALL, but the search runs over the favorite tree
            // instead of the GIS object tree.
            isExistNode = GoogleMapCommonLib.FindMatchingText(IsDown, text, false, CustomFavoriteTreeView);
            if (!isExistNode)
            {
                OneBtnForm frmDlg = new OneBtnForm(Language.GetInstance().GetText("IDS_CMS_SEARCH_ERROR"), MSG_IMAGE_TYPE.QUERY, Screen.FromControl(this));
                frmDlg.TopMost = true;
                frmDlg.MessageText = Language.GetInstance().GetText("IDS_CMS_TEXT_NOT_FOUND");
                frmDlg.ShowDialog();
                frmDlg.Dispose();
                frmDlg = null;
            }
        }
        #endregion

        #region GOBJECT_TYPE
        /// <summary>
        /// 트리뷰 더블클릭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CustomGISObjectTreeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Works on the tree's own m_SelectedNode rather than e.Node, so the node acted on is
            // whatever the custom tree marks as selected.
            CustomTreeView.NodeInfo selectedItemTag = (CustomTreeView.NodeInfo)CustomGISObjectTreeView.treeView.m_SelectedNode.Tag;
            String strSelectedItemUID = selectedItemTag.UID;

            //선택된 노드
            TreeNode nodeSelectedItem = CustomGISObjectTreeView.treeView.m_SelectedNode;
            // Nodes with an empty UID are ignored, so nothing moves and no checks change.
            if (strSelectedItemUID != "")
            {
                googleMapViewerWPF1.MoveTo(strSelectedItemUID);

                //층관리
                ManagerFloor(false, null);
                CustomGISObjectTreeView_AfterCheck1(null, new TreeViewEventArgs(CustomGISObjectTreeView.treeView.m_SelectedNode));

                // For a floor object, every sibling on the same floor has its map visibility set
                // from its own checkbox. The walk goes up through PrevNode and then down through
                // NextNode, so the double-clicked node itself is not included.
                if (nodeSelectedItem.Name == "_FLOOR_OBJECT_")
                {
                    TreeNode PrevNode = nodeSelectedItem.PrevNode;
                    while (PrevNode != null)
                    {
                        CustomTreeView.NodeInfo childTree = (CustomTreeView.NodeInfo)PrevNode.Tag;
                        String strUID = childTree.UID;

                        if (PrevNode.Checked)
                        {
                            googleMapViewerWPF1.ChangeGMapObjectVisible(strUID, true);
                        }
                        else
                        {
                            googleMapViewerWPF1.ChangeGMapObjectVisible(strUID, false);
                        }
                        PrevNode = PrevNode.PrevNode;
                    }

                    PrevNode = nodeSelectedItem.NextNode;
                    while (PrevNode != null)
                    {
                        CustomTreeView.NodeInfo childTree = (CustomTreeView.NodeInfo)PrevNode.Tag;
                        String strUID = childTree.UID;

                        if (PrevNode.Checked)
                        {
                            googleMapViewerWPF1.ChangeGMapObjectVisible(strUID, true);
                        }
                        else
                        {
                            googleMapViewerWPF1.ChangeGMapObjectVisible(strUID, false);
                        }
                        PrevNode = PrevNode.NextNode;
                    }
                }
            }
        }

        #endregion

        #region FLOOR_MANAGE
        /// <summary>
        /// 층 관리
        /// </summary>
        /// <param name="bNeedFind"></param>
        /// <param name="strID"></param>
        private void ManagerFloor(bool bNeedFind, string strID)
        {
            TreeNode buildingSelectedNode = null;

            if (bNeedFind)
            {
                if (CustomGISObjectTreeView.treeView.Nodes.Count > 0)
                {
                    // FindTree starts at the first root node and also walks that node's siblings,
                    // so every root layer and its subtree are searched.
                    buildingSelectedNode = FindTree(strID, CustomGISObjectTreeView.treeView.Nodes[0]);
                }
            }
            else
            {
                buildingSelectedNode = CustomGISObjectTreeView.treeView.m_SelectedNode;
            }

            if (buildingSelectedNode == null)
            {
                return;
            }

            // Only building, floor and floor-object nodes are handled; any other node, such as a
            // layer or a plain device, leaves the tree unchanged.
            if (buildingSelectedNode.Name == "_BUILDING_" || buildingSelectedNode.Name == "_FLOOR_")
            {
            }
            else if(buildingSelectedNode.Name == "_FLOOR_OBJECT_")
            {
                m_bEntrance = false;
                // A floor object sits under a floor, which sits under a building, so Parent.Parent
                // is the building and its whole subtree is unchecked first.
                UnCheckTree(buildingSelectedNode.Parent.Parent, false);  //빌딩 트리
                m_bEntrance = true;
            }
            else
            {
                return;
            }

            // m_bEntrance stays false for all the checkbox changes below and is only set back to
            // true at the end of the method.
            m_bEntrance = false;

            //빌딩의 최상위노드
            if (buildingSelectedNode.Name != "_FLOOR_OBJECT_") UnCheckTree(buildingSelectedNode, false);

            m_bEntrance = false;
            // 노드의 색상변경
            if (buildingSelectedNode.Parent != null)
            {
                // Example: selecting floor F2 of building B calls UnCheckTree(F2, false), then
                // UnCheckTree(B, true), then checks B and F2 and, through CheckChildTree, F2's
                // children. Selecting a building skips this block, because its parent is a layer
                // node.
                if (buildingSelectedNode.Parent.Name == "_FLOOR_" || buildingSelectedNode.Parent.Name == "_BUILDING_")
                {
                    if (buildingSelectedNode.Name != "_FLOOR_OBJECT_")
                    {
                        //선택한 장치트리
                        UnCheckTree(buildingSelectedNode.Parent, true);
                    }
                    else
                    {
                        //선택한 층에 대한 장치트리
                        UnCheckTree(buildingSelectedNode.Parent, false);
                    }

                    // For a floor object, the floor and the object are checked again after the
                    // floor was unchecked, so only this object's floor stays visible.
                    if (buildingSelectedNode.Name == "_FLOOR_OBJECT_")
                    {
                        m_bEntrance = false;
                        buildingSelectedNode.Parent.Checked = true;
                        buildingSelectedNode.Checked = true;
                        m_bEntrance = true;
                    }
                    m_bEntrance = false;
                    //선택된 층
                    buildingSelectedNode.Parent.Checked = true;

                    if (buildingSelectedNode.Parent.Name == "_FLOOR_")
                    {
                        // When the parent is a floor, its parent (the building) is checked too, so
                        // the whole chain from building to object is checked.
                        buildingSelectedNode.Parent.Parent.Checked = true;
                    }
                    m_bEntrance = false;
                }
            }

            buildingSelectedNode.Checked = true;

            // CheckChildTree gets only the first child; a node with no children skips this step.
            if (buildingSelectedNode.Nodes.Count != 0)
            {
                CheckChildTree(buildingSelectedNode.Nodes[0]);
            }

            m_bEntrance = true;
        }

        /// <summary>
        /// UID로 트리 찾기
        /// </summary>
        /// <param name="id"></param>
        /// <param name="node"></param>
        /// <returns></returns>
        private TreeNode FindTree(string id, TreeNode node)
        {
            // Searches depth-first in pre-order: the node itself, then its whole subtree, then its
            // next siblings. It returns the first node whose UID equals id exactly
            // (case-sensitive), or null if none matches.
            TreeNode findNode = node;
            while (findNode != null)
            { 
                CustomTreeView.NodeInfo objTreeInfo = ((CustomTreeView.NodeInfo)findNode.Tag);
                String idTree = objTreeInfo.UID;
                if (idTree == id)
                {
                    return findNode;
                }

                if (findNode.Nodes != null)
                {
                    if (findNode.Nodes.Count > 0)
                    {
                        // Recursion only starts at the first child, because the loop inside the
                        // call moves across that child's siblings.
                        TreeNode checkNode = FindTree(id, findNode.Nodes[0]);
                        if (checkNode != null)
                        {
                            return checkNode;
                        }
                    }
                }

                findNode = findNode.NextNode;
            }

            return null;
        }
        #endregion

        private void googleMapViewerWPF1_MouseUp(object sender, MouseButtonEventArgs e)
        {
            googleMapViewerWPF1.Focus();  //키보드 이벤트를 받기위해서 WPF의 Focus를 받아야됨
        }

        /// <summary>
        /// 마우스 휠 스크롤을 한 경우
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            googleMapViewerWPF1.Focus(); //키보드 이벤트를 받기위해서 WPF의 Focus를 받아야됨
        }

        /// <summary>
        /// 로드완료가 된 이벤트에 대한 처리
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void googleMapViewerWPF1_eGMapLoadCompleted(object sender, GMapLoadCompletedEventArgs e)
        {
            Console.WriteLine("googleMapViewerWPF1_eGMapLoadCompleted GoogleViewer");
            // The first load-completed event only triggers LoadMap and builds no tree. Every later
            // event rebuilds the layer lists and adds tree nodes from the event's layers.
            if (bIsFirst == true)
            {
                bIsFirst = false;
                LoadMap();
            }
            else
            {
                List<GMapBuildingLayer> lstGMapBuildingLayer = e.GMapBuildingLayerList;
                m_lstgBuildingLayer.Clear();

                List<GMapNormalLayer> lstGMapNormalLayer = e.GMapNormalLayerList;
                m_lstgMapLayer.Clear();
                for (int i = 0; i < lstGMapNormalLayer.Count; i++)
                {
                    m_lstgMapLayer.Add(lstGMapNormalLayer[i]);
                    //레이어(이름, ID)
                    InsertParentTreeNode(ref CustomGISObjectTreeView, lstGMapNormalLayer[i].Name, lstGMapNormalLayer[i].ID, GOBJECT_TYPE.OBJECTS, null);

                    for (int j = 0; j < lstGMapNormalLayer[i].GMapObjectList.Count; j++)
                    {
                        if (lstGMapNormalLayer[i].GMapObjectList[j].ObjectType == GMapObjectType.Building)
                        {
                            GMapBuilding gMapBuiding = lstGMapNormalLayer[i].GMapObjectList[j] as GMapBuilding;
                            if (gMapBuiding != null)
                            {
                                string strBuildingID = gMapBuiding.LinkedBuildingLayerControlID; //연동 빌딩ID

                                for (int k = 0; k < lstGMapBuildingLayer.Count; k++)
                                {
                                    // Buildings are linked by ID without regard to letter case;
                                    // each building layer that matches adds its own building node.
                                    if (lstGMapBuildingLayer[k].ID.ToUpper() == strBuildingID.ToUpper())
                                    {
                                        //빌딩(이름, BuildingControlId)
                                        InsertChildTreeNode(ref CustomGISObjectTreeView, lstGMapBuildingLayer[k].Name, lstGMapBuildingLayer[k].ID, lstGMapBuildingLayer[k].ParentID, i, "_BUILDING_", CustomTreeView.NODETYPE.BUILDING);
                                        // Index of the building node just added under layer i.
                                        // Floors and floor objects are placed through this index.
                                        int nBuildingNode = CustomGISObjectTreeView.treeView.Nodes[i].Nodes.Count - 1;

                                        List<GMapFloorLayer> lstGMapFloorLayer = lstGMapBuildingLayer[k].GMapFloorList;

                                        for (int l = 0; l < lstGMapFloorLayer.Count; l++)
                                        {
                                            //층(층이름, BulidingControlId + floorlayerId)
                                            InsertChildTreeNode_2Depth(ref CustomGISObjectTreeView, lstGMapFloorLayer[l].Name, lstGMapFloorLayer[l].ID, lstGMapFloorLayer[l].ParentID, i, nBuildingNode);

                                            List<GMapObject> lstGMapFloorObject = lstGMapFloorLayer[l].GMapObjectList;
                                            for (int m = 0; m < lstGMapFloorObject.Count; m++)
                                            {
                                                //장치(이름, ID)
                                                if (lstGMapFloorObject[m].ObjectType == GMapObjectType.Camera)
                                                {
                                                    InsertChildCameraTreeNode_3Depth(ref CustomGISObjectTreeView, lstGMapFloorObject[m].Name, lstGMapFloorObject[m].ID, lstGMapFloorObject[m].ParentID, ((GMapCamera)lstGMapFloorObject[m]).CameraSubType, i, nBuildingNode, l);
                                                }
                                                else if (lstGMapFloorObject[m].ObjectType == GMapObjectType.Sensor)
                                                {
                                                    InsertChildSensorTreeNode_3Depth(ref CustomGISObjectTreeView, lstGMapFloorObject[m].Name, lstGMapFloorObject[m].ID, lstGMapFloorObject[m].ParentID, ((GMapAlarmIn)lstGMapFloorObject[m]).AlarmInSubType, i, nBuildingNode, l);
                                                }
                                                else if(lstGMapFloorObject[m].ObjectType == GMapObjectType.Alarm)
                                                {
                                                    InsertChildRelayTreeNode_3Depth(ref CustomGISObjectTreeView, lstGMapFloorObject[m].Name, lstGMapFloorObject[m].ID, lstGMapFloorObject[m].ParentID, ((GMapAlarmOut)lstGMapFloorObject[m]).AlarmOutSubType, i, nBuildingNode, l);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (lstGMapNormalLayer[i].GMapObjectList[j].ObjectType == GMapObjectType.Camera)
                        {
                            GMapCamera gMapCamera = lstGMapNormalLayer[i].GMapObjectList[j] as GMapCamera;
                            CustomTreeView.NODETYPE nodeType = CustomTreeView.NODETYPE.CAMERA;
                            // The object ID must be a GUID string, because Guid.Parse throws
                            // otherwise. Cameras that m_DataCenter does not know get no tree node.
                            Camera camInfo = m_DataCenter.GetChannel(Guid.Parse(gMapCamera.ID)) as Camera;
                            if (camInfo != null)
                            {
                                // Any one of the PTZ, Tilt or Pan bits is enough. For example, a
                                // camera that reports only Pan gives a non-zero AND and becomes
                                // PTZCAMERA.
                                if ((camInfo.m_nPtzCap & ((uint)PtzCapability.PTZ | (uint)PtzCapability.Tilt | (uint)PtzCapability.Pan)) > 0)
                                {
                                    nodeType = CustomTreeView.NODETYPE.PTZCAMERA;
                                }
                                else
                                {
                                    nodeType = CustomTreeView.NODETYPE.CAMERA;
                                }
                                CustomTreeView.NODESUBTYPE nodeSubType = GetNodeSubType(camInfo);
                                InsertChildTreeNode(ref CustomGISObjectTreeView, lstGMapNormalLayer[i].GMapObjectList[j].Name, lstGMapNormalLayer[i].GMapObjectList[j].ID, lstGMapNormalLayer[i].GMapObjectList[j].ParentID, i, "_DEVICE_", nodeType, nodeSubType);
                            }
                        }
                        else if (lstGMapNormalLayer[i].GMapObjectList[j].ObjectType == GMapObjectType.Sensor)
                        {
                            GMapAlarmIn Sensor = lstGMapNormalLayer[i].GMapObjectList[j] as GMapAlarmIn;
                            CustomTreeView.NODESUBTYPE nodeSubType = CustomTreeView.NODESUBTYPE.UNKNOWN;

                            // Sensor subtypes that are not listed keep NODESUBTYPE.UNKNOWN.
                            switch (Sensor.AlarmInSubType)
                            { 
                                case CHANNEL_SUB_TYPE.ALARM_ID_VMS2:
                                    nodeSubType = CustomTreeView.NODESUBTYPE.ALARM_VMS2;
                                    break;
                                case CHANNEL_SUB_TYPE.ALARM_ID_SUPERNOVA8:
                                    nodeSubType = CustomTreeView.NODESUBTYPE.ALARM_SUPERNOVA8;
                                    break;
                                case CHANNEL_SUB_TYPE.ALARM_ID_SUPERSTAR:
                                    nodeSubType = CustomTreeView.NODESUBTYPE.ALARM_SUPERSTAR;
                                    break;
                            }
                            InsertChildTreeNode(ref CustomGISObjectTreeView, lstGMapNormalLayer[i].GMapObjectList[j].Name, lstGMapNormalLayer[i].GMapObjectList[j].ID, lstGMapNormalLayer[i].GMapObjectList[j].ParentID, i, "_DEVICE_", CustomTreeView.NODETYPE.SENSOR, nodeSubType);
                        }
                        else if (lstGMapNormalLayer[i].GMapObjectList[j].ObjectType == GMapObjectType.Alarm)
                        {
                            GMapAlarmOut Relay = lstGMapNormalLayer[i].GMapObjectList[j] as GMapAlarmOut;
                            CustomTreeView.NODESUBTYPE nodeSubType = CustomTreeView.NODESUBTYPE.UNKNOWN;
                            // Relay subtypes that are not listed keep NODESUBTYPE.UNKNOWN.
                            switch (Relay.AlarmOutSubType)
                            {
                                case CHANNEL_SUB_TYPE.ALARM_ID_VMS_VIRTUAL:
                                    nodeSubType = CustomTreeView.NODESUBTYPE.RELAY_VMS;
                                    break;
                                case CHANNEL_SUB_TYPE.ALARM_ID_LIRAS200:
                                    nodeSubType = CustomTreeView.NODESUBTYPE.RELAY_LIRAS200;
                                    break;
                                case CHANNEL_SUB_TYPE.ALARM_ID_SUPERSTAR:
                                    nodeSubType = CustomTreeView.NODESUBTYPE.RELAY_SUPERSTAR;
                                    break;
                                case CHANNEL_SUB_TYPE.ALARM_ID_SUPERNOVA8:
                                    nodeSubType = CustomTreeView.NODESUBTYPE.RELAY_SUPERNOVA8;
                                    break;
                            }
                            InsertChildTreeNode(ref CustomGISObjectTreeView, Relay.Name, Relay.ID, Relay.ParentID, i, "_DEVICE_", CustomTreeView.NODETYPE.ALARM, nodeSubType);
                        }
                        else if (lstGMapNormalLayer[i].GMapObjectList[j].ObjectType == GMapObjectType.Icon)
                        {
                            InsertChildTreeNode(ref CustomGISObjectTreeView, lstGMapNormalLayer[i].GMapObjectList[j].Name, lstGMapNormalLayer[i].GMapObjectList[j].ID, lstGMapNormalLayer[i].GMapObjectList[j].ParentID, i, "_DEVICE_", CustomTreeView.NODETYPE.ICON);
                        }
                        else if (lstGMapNormalLayer[i].GMapObjectList[j].ObjectType == GMapObjectType.Polygon)
                        {
                            InsertChildTreeNode(ref CustomGISObjectTreeView, lstGMapNormalLayer[i].GMapObjectList[j].Name, lstGMapNormalLayer[i].GMapObjectList[j].ID, lstGMapNormalLayer[i].GMapObjectList[j].ParentID, i, "_DEVICE_", CustomTreeView.NODETYPE.POLYGON);
                        }
                    }
                }
                // The favorite tree is loaded only in this branch, after the object tree has been
                // filled.
                m_bObjectInit = false;
                Load_Favorite_MultiSelect();
            }
        }



        /// <summary>
        /// Maps a camera's channel subtype to the tree subtype used for its icon. DVR, NVR and AIO
        /// cameras are split into PTZ and normal using the same PTZ, Tilt and Pan mask, file
        /// cameras are never split, and UCC sensor and relay subtypes share one value. Any other
        /// subtype returns UNKNOWN.
        /// </summary>
        private CustomTreeView.NODESUBTYPE GetNodeSubType(Camera camInfo)
        {
            CHANNEL_SUB_TYPE camChannelSubType = camInfo.ChannelSubType;
            switch (camChannelSubType)
            {
                case CHANNEL_SUB_TYPE.TYPE_CHL_DVR:
                    if ((camInfo.m_nPtzCap & ((uint)PtzCapability.PTZ | (uint)PtzCapability.Tilt | (uint)PtzCapability.Pan)) > 0)
                        return CustomTreeView.NODESUBTYPE.DVR_PTZCAM;
                    else
                        return CustomTreeView.NODESUBTYPE.DVR_NORMALCAM;

                case CHANNEL_SUB_TYPE.TYPE_CHL_NVR:
                    if ((camInfo.m_nPtzCap & ((uint)PtzCapability.PTZ | (uint)PtzCapability.Tilt | (uint)PtzCapability.Pan)) > 0)
                        return CustomTreeView.NODESUBTYPE.NVR_PTZCAM;
                    else
                        return CustomTreeView.NODESUBTYPE.NVR_NORMALCAM;

                case CHANNEL_SUB_TYPE.TYPE_CHL_FILE:
                    return CustomTreeView.NODESUBTYPE.FILECAM;

                case CHANNEL_SUB_TYPE.TYPE_CHL_AIO:
                    if ((camInfo.m_nPtzCap & ((uint)PtzCapability.PTZ | (uint)PtzCapability.Tilt | (uint)PtzCapability.Pan)) > 0)
                        return CustomTreeView.NODESUBTYPE.UCC_PTZCAM;
                    else
                        return CustomTreeView.NODESUBTYPE.UCC_NORMALCAM;

                case CHANNEL_SUB_TYPE.SENSOR_ID_UCC_AIO:
                case CHANNEL_SUB_TYPE.RELAY_ID_UCC_AIO:
                    return CustomTreeView.NODESUBTYPE.UCC_MIXERDECODER;

                default:
                    break;
            }
            return CustomTreeView.NODESUBTYPE.UNKNOWN;
        }
        #region ADD_TREE_NODE

        /// <summary>
        /// 부모 노드 추가
        /// </summary>
        /// <param name="tree"></param>
        /// <param name="strText"></param>
        /// <param name="strUID"></param>
        /// <param name="nTreeType"></param>
        /// <param name="cntTxt"></param>
        private void InsertParentTreeNode(ref CustomScrollTree tree, string strText, string strUID, GOBJECT_TYPE nTreeType, ContextMenuStrip cntTxt)
        {
            TreeNode tnode = new TreeNode();
            CustomTreeView.NodeInfo Ninfo = new CustomTreeView.NodeInfo();
            Ninfo.NodeStatus = 0;
            Ninfo.NodeOvered = false;
            Ninfo.UID = strUID;

            // The numeric value of nTreeType is stored in CameraLevel.
            Ninfo.CameraLevel = (uint)nTreeType;

            tnode.Text = strText;
            if (nTreeType == GOBJECT_TYPE.SPOT)
            {
                tnode.Name = "_SPOT_";
                Ninfo.NodeType = CustomTreeView.NODETYPE.SPOT;
            }
            else if (nTreeType == GOBJECT_TYPE.AREA)
            {
                tnode.Name = "_AREA_";
                Ninfo.NodeType = CustomTreeView.NODETYPE.AREA;
            }
            else if (nTreeType == GOBJECT_TYPE.ROUTE)
            {
                tnode.Name = "_ROUTET_";
                Ninfo.NodeType = CustomTreeView.NODETYPE.ROUTE;
            }
            else
            {
                tnode.Name = "_LAYER_";
                Ninfo.NodeType = CustomTreeView.NODETYPE.LAYER;
            }

            tnode.Checked = true;
            tnode.Tag = Ninfo;

            // Spot, area and route nodes that come with a context menu go under the root node
            // whose index equals the enum value. Those root nodes must already exist in that
            // order. Without a menu they are added as new root nodes.
            if (nTreeType == GOBJECT_TYPE.AREA || nTreeType == GOBJECT_TYPE.ROUTE || nTreeType == GOBJECT_TYPE.SPOT)
            {
                if (cntTxt != null)
                {
                    tree.treeView.Nodes[(int)nTreeType].Nodes.Add(tnode);
                    tree.treeView.Nodes[(int)nTreeType].Nodes[tree.treeView.Nodes[(int)nTreeType].Nodes.Count - 1].ContextMenuStrip = cntTxt;
                }
                else
                {
                    tree.treeView.Nodes.Add(tnode);
                }
            }
            else
            {
                tree.treeView.Nodes.Add(tnode);
            }
        }

        /// <summary>
        /// 자식 노드 추가
        /// </summary>
        /// <param name="tree"></param>
        /// <param name="strText"></param>
        /// <param name="strUID"></param>
        /// <param name="strParentUID"></param>
        /// <param name="nIndex"></param>
        /// <param name="strType"></param>
        /// <param name="nodeType"></param>
        /// <param name="nodeSubType"></param>
        private void InsertChildTreeNode(ref CustomScrollTree tree, string strText, string strUID, string strParentUID, int nIndex, string strType, CustomTreeView.NODETYPE nodeType, CustomTreeView.NODESUBTYPE nodeSubType = CustomTreeView.NODESUBTYPE.UNKNOWN)
        {
            TreeNode tnode = new TreeNode();
            CustomTreeView.NodeInfo Ninfo = new CustomTreeView.NodeInfo();
            Ninfo.NodeStatus = 0;
            Ninfo.NodeOvered = false;
            Ninfo.NodeType = nodeType;
            Ninfo.NodeSubType = nodeSubType;
            Ninfo.UID = strUID;
            Ninfo.NodePID = strParentUID;
            Ninfo.NodeCtrlType = CustomTreeView.NODE_CONTROL_TYPE.CHILD;

            tnode.Text = strText;
            tnode.Tag = Ninfo;
            tnode.Name = strType;
            tnode.Checked = true;

            // Only channel-backed nodes look up m_DataCenter to take their initial connect,
            // recording and alarm state. strUID must then be a GUID string. Other node types keep
            // status 0.
            if (Ninfo.NodeType == CustomTreeView.NODETYPE.CAMERA || Ninfo.NodeType == CustomTreeView.NODETYPE.PTZCAMERA || Ninfo.NodeType == CustomTreeView.NODETYPE.ALARM || Ninfo.NodeType == CustomTreeView.NODETYPE.SENSOR)
            {
                BaseUnit unitInfo = m_DataCenter.GetChannel(Guid.Parse(strUID));
                if (unitInfo != null) UpdateStatusTreeNode(tnode, unitInfo);
            }

            // nIndex selects an existing root node; an index past the last root throws.
            tree.treeView.Nodes[nIndex].Nodes.Add(tnode);
        }

        /// <summary>
        /// 카메라 상태변경
        /// </summary>
        /// <param name="Nodes"></param>
        /// <param name="evtObj"></param>
        private void UpdateStatusChildTreeNode(TreeNodeCollection Nodes, EventObj evtObj)
        {
            // Children are updated before the node itself. Each node is tried against every
            // camera, sensor or relay in the event, so the work grows with nodes times units.
            // UpdateStatusTreeNode ignores units whose Uuid differs, so only the matching unit
            // changes a node.
            for (Int32 i = 0; i < Nodes.Count; i++)
            {
                if (Nodes[i].Nodes.Count > 0)
                {
                    UpdateStatusChildTreeNode(Nodes[i].Nodes, evtObj);
                }

                BaseUnit unitInfo = null;

                for (Int32 j = 0; j < evtObj.m_lstData.Count; j++)
                {
                    // Cameras match by is, so derived camera types count. Sensors and relays must
                    // match the exact type.
                    if (evtObj.m_lstData[j] is Camera ||
                        evtObj.m_lstData[j].GetType() == typeof(Sensor) ||
                        evtObj.m_lstData[j].GetType() == typeof(Relay))
                    {
                        unitInfo = (BaseUnit)evtObj.m_lstData[j];

                        TreeNode updateNode = Nodes[i];
                        if (updateNode != null && unitInfo != null)
                        {
                            UpdateStatusTreeNode(updateNode, unitInfo);
                        }
                    }
                }
            }
        }

        private void UpdateStatusTreeNode(TreeNode updatedNode, BaseUnit unitInfo)
        {
            CustomTreeView.NodeInfo Ninfo = ((CustomTreeView.NodeInfo)updatedNode.Tag);

            // Only camera, PTZ camera, alarm and sensor nodes carry channel status; other nodes
            // return unchanged.
            if (Ninfo.NodeType != CustomTreeView.NODETYPE.CAMERA && Ninfo.NodeType != CustomTreeView.NODETYPE.PTZCAMERA && Ninfo.NodeType != CustomTreeView.NODETYPE.ALARM && Ninfo.NodeType != CustomTreeView.NODETYPE.SENSOR)
            {
                return;
            }

            if (Guid.Parse(Ninfo.UID) != unitInfo.Uuid)
            {
                return;
            }
            // Connect takes priority over disable. For example, a unit whose status has the
            // CONNECT bit while Disable is true is still shown as CONNECT.
            if ((unitInfo.Status & ENTITY_STATUS.CONNECT) == ENTITY_STATUS.CONNECT)
            {
                Ninfo.NodeStatus = CustomTreeView.NODESTATUS.CONNECT;
            }
            else if (unitInfo.Disable == true)
            {
                Ninfo.NodeStatus = CustomTreeView.NODESTATUS.DISABLE;
            }
            else
            {
                Ninfo.NodeStatus = CustomTreeView.NODESTATUS.NOT_CONNECT;
            }

            if ((unitInfo.Status & ENTITY_STATUS.RECORDING) == ENTITY_STATUS.RECORDING)
            {
                Ninfo.NowRecording = true;
            }
            else
            {
                Ninfo.NowRecording = false;
            }

            // The alarm flag is only written for sensor channels; other nodes keep whatever
            // NowAlarmON they already had.
            if (unitInfo.ChannelType == CHANNEL_TYPE.SENSOR && (unitInfo.Status & ENTITY_STATUS.ALARM) == ENTITY_STATUS.ALARM)
            {
                Ninfo.NowAlarmON = true;
            }
            else
            {
                if (unitInfo.ChannelType == CHANNEL_TYPE.SENSOR && (unitInfo.Status & ENTITY_STATUS.ALARM) != ENTITY_STATUS.ALARM)
                {
                    Ninfo.NowAlarmON = false;
                }
            }

            // The edited info is stored back in Tag, so the changes reach the node even if
            // NodeInfo is a value type and the cast produced a copy.
            updatedNode.Tag = Ninfo;
        }

        /// <summary>
        /// Recursively renames nodes to the title built from their channel, children first. Only
        /// plain CAMERA nodes are renamed; PTZ cameras and units that m_DataCenter no longer knows
        /// keep their text.
        /// </summary>
        private void ChangeViewCameraNameOfDevice(TreeNodeCollection Nodes)
        {
            for (Int32 i = 0; i < Nodes.Count; i++)
            {
                if (Nodes[i].Nodes.Count > 0)
                {
                    ChangeViewCameraNameOfDevice(Nodes[i].Nodes);
                }

                if (((CustomTreeView.NodeInfo)Nodes[i].Tag).NodeType == CustomTreeView.NODETYPE.CAMERA)
                {
                    CustomTreeView.NodeInfo Ninfo = ((CustomTreeView.NodeInfo)Nodes[i].Tag);
                    BaseUnit unitInfo = m_DataCenter.GetChannel(Guid.Parse(Ninfo.UID));

                    if (unitInfo != null)
                    {
                        Nodes[i].Text = GMapCommonUtil.GetUnitTitle(unitInfo);
                    }
                }
            }
        }

        /// <summary>
        /// 층 자식 노드 추가
        /// </summary>
        /// <param name="tree"></param>
        /// <param name="strText"></param>
        /// <param name="strUID"></param>
        /// <param name="strParentUID"></param>
        /// <param name="nIndex1Depth"></param>
        /// <param name="nIndex2Depth"></param>
        private void InsertChildTreeNode_2Depth(ref CustomScrollTree tree, string strText, string strUID, string strParentUID, int nIndex1Depth, int nIndex2Depth)
        {
            TreeNode tnode = new TreeNode();
            CustomTreeView.NodeInfo Ninfo = new CustomTreeView.NodeInfo();
            Ninfo.NodeStatus = 0;
            Ninfo.NodeOvered = false;
            Ninfo.NodeType = CustomTreeView.NODETYPE.FLOOR;
            Ninfo.UID = strUID;
            Ninfo.NodePID = strParentUID;
            // Floor nodes use the BUILDING control type and are added under building nIndex2Depth
            // of layer nIndex1Depth.
            Ninfo.NodeCtrlType = CustomTreeView.NODE_CONTROL_TYPE.BUILDING;

            tnode.Text = strText;
            tnode.Tag = Ninfo;
            tnode.Name = "_FLOOR_";
            tnode.Checked = true;
            tree.treeView.Nodes[nIndex1Depth].Nodes[nIndex2Depth].Nodes.Add(tnode);
        }

        /// <summary>
        /// SUBTYPE 추가
        /// </summary>
        /// <param name="tree"></param>
        /// <param name="strText"></param>
        /// <param name="strUID"></param>
        /// <param name="strParentUID"></param>
        /// <param name="cameraSubType"></param>
        /// <param name="nIndex1Depth"></param>
        /// <param name="nIndex2Depth"></param>
        /// <param name="nIndex3Depth"></param>
        private void InsertChildCameraTreeNode_3Depth(ref CustomScrollTree tree, string strText, string strUID, string strParentUID, CHANNEL_SUB_TYPE cameraSubType, int nIndex1Depth, int nIndex2Depth, int nIndex3Depth)
        {
            TreeNode tnode = new TreeNode();
            CustomTreeView.NodeInfo Ninfo = new CustomTreeView.NodeInfo();
            Ninfo.NodeStatus = 0;
            Ninfo.NodeOvered = false;

            Ninfo.NodeType = CustomTreeView.NODETYPE.CAMERA;
            Ninfo.UID = strUID;
            Ninfo.NodePID = strParentUID;
            Ninfo.NodeCtrlType = CustomTreeView.NODE_CONTROL_TYPE.CHILD;

            tnode.Text = strText;
            tnode.Tag = Ninfo;
            // The _FLOOR_OBJECT_ name is what ManagerFloor and the double-click handler use to
            // recognise objects on a floor.
            tnode.Name = "_FLOOR_OBJECT_";
            tnode.Checked = true;
            tree.treeView.Nodes[nIndex1Depth].Nodes[nIndex2Depth].Nodes[nIndex3Depth].Nodes.Add(tnode);
        }

        /// <summary>
        /// Sensor 추가
        /// </summary>
        /// <param name="tree"></param>
        /// <param name="strText"></param>
        /// <param name="strUID"></param>
        /// <param name="strParentUID"></param>
        /// <param name="alarmInSubType"></param>
        /// <param name="nIndex1Depth"></param>
        /// <param name="nIndex2Depth"></param>
        /// <param name="nIndex3Depth"></param>
        private void InsertChildSensorTreeNode_3Depth(ref CustomScrollTree tree, string strText, string strUID, string strParentUID, CHANNEL_SUB_TYPE alarmInSubType, int nIndex1Depth, int nIndex2Depth, int nIndex3Depth)
        {
            TreeNode tnode = new TreeNode();
            CustomTreeView.NodeInfo Ninfo = new CustomTreeView.NodeInfo();
            Ninfo.NodeStatus = 0;
            Ninfo.NodeOvered = false;

            Ninfo.NodeType = CustomTreeView.NODETYPE.SENSOR;
            Ninfo.UID = strUID;
            Ninfo.NodePID = strParentUID;
            Ninfo.NodeCtrlType = CustomTreeView.NODE_CONTROL_TYPE.CHILD;

            tnode.Text = strText;
            tnode.Tag = Ninfo;
            tnode.Name = "_FLOOR_OBJECT_";
            tnode.Checked = true;
            tree.treeView.Nodes[nIndex1Depth].Nodes[nIndex2Depth].Nodes[nIndex3Depth].Nodes.Add(tnode);
        }

        /// <summary>
        /// Relay 추가
        /// </summary>
        /// <param name="tree"></param>
        /// <param name="strText"></param>
        /// <param name="strUID"></param>
        /// <param name="strParentUID"></param>
        /// <param name="alarmOutSubType"></param>
        /// <param name="nIndex1Depth"></param>
        /// <param name="nIndex2Depth"></param>
        /// <param name="nIndex3Depth"></param>
        private void InsertChildRelayTreeNode_3Depth(ref CustomScrollTree tree, string strText, string strUID, string strParentUID, CHANNEL_SUB_TYPE alarmOutSubType, int nIndex1Depth, int nIndex2Depth, int nIndex3Depth)
        {
            TreeNode tnode = new TreeNode();
            CustomTreeView.NodeInfo Ninfo = new CustomTreeView.NodeInfo();
            Ninfo.NodeStatus = 0;
            Ninfo.NodeOvered = false;

            Ninfo.NodeType = CustomTreeView.NODETYPE.ALARM;
            Ninfo.UID = strUID;
            Ninfo.NodePID = strParentUID;
            Ninfo.NodeCtrlType = CustomTreeView.NODE_CONTROL_TYPE.CHILD;

            tnode.Text = strText;
            tnode.Tag = Ninfo;
            tnode.Name = "_FLOOR_OBJECT_";
            tnode.Checked = true;
            // Same path as the camera and sensor variants: layer, building, floor. Only the node
            // type differs between the three.
            tree.treeView.Nodes[nIndex1Depth].Nodes[nIndex2Depth].Nodes[nIndex3Depth].Nodes.Add(tnode);
        }
        #endregion

        #region FULL SCREEN
        /// <summary>
        /// 상세뷰 FULL SCREEN으로 실행되었는지 확인
        /// </summary>        
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape leaves full screen only while m_bIsFullScreen is set. The key is still passed
            // to the base handler either way.
            if (keyData == Keys.Escape && m_bIsFullScreen == true)
            {
                ExecuteFullScreen();
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        public override int StartService()
        {
            // The message thread is started before the MAP/LOAD request is sent. The method always
            // returns 0.
            base.StartMsgThread();

            RequestObj reqObj = new RequestObj();
            reqObj.m_nCommand = REQ_TYPE.MAP;
            reqObj.m_nSubCommand = SUB_REQ_TYPE.LOAD;
            Request(ref reqObj);
            return 0;
        }
    }
}
