/*
 * Drives the favorites panel of the map viewer: it handles context-menu opening for areas and
 * routes, and it adds, renames, edits, cancels and deletes favorite points, regions and routes
 * stored as XML files under the database path's Console\GoogleMap folders. Each tree node's
 * NodeInfo keeps the file path in UID and the GOBJECT_TYPE in CameraLevel. Handlers parse that
 * file through GetInnerXML and pass the IDs to googleMapViewerWPF1.
 * GMapMessenger.Instance.m_CurrentModifiedType records which kind of edit is active, and
 * ModifiedSomethigDialogForm closes any open edit before a new one starts. Alarm-output and
 * instant-player commands go out as RequestObj requests.
 */
using System;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using CommonLib;
using CommonLib.Channels;
using CommonCustomControlLib;
using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.Model;
using System.ComponentModel;
using DllGoogleMapViewerMan.EventArguments;
using NodeInfo = CommonCustomControlLib.CustomTreeView.NodeInfo;

namespace DllGoogleMapViewerMan
{
    public partial class GoogleMapViewer : CommonCustomControlLib.DockingCustomForm
    {
        /// <summary>
        /// Shows either Modify or the Finished/Cancel pair, depending on whether the right-clicked
        /// region is the one being edited. When the shared modify type is not AREA, any route or
        /// point edit in progress is closed first.
        /// </summary>
        private void m_CnTxtArea_Opening(object sender, CancelEventArgs e)
        {
            if (DllGoogleMapViewerMan.Common.GMapMessenger.Instance.m_CurrentModifiedType != DllGoogleMapViewerMan.Common.GMapMessenger.MODIFY_TYPE.AREA)
            {
                ModifiedSomethigDialogForm();
            }

            // An empty m_strCurrentModifiedArea means no region is under edit, so only Modify is
            // offered.
            if (m_strCurrentModifiedArea != "")
            {
                // The selected node's UID is the favorite's XML file path, so the region ID comes
                // from the file content rather than from the node text.
                string strXmlLocation = ((NodeInfo)CustomFavoriteTreeView.treeView.m_SelectedNode.Tag).UID;
                GMapFavoriteRegion gmapFavRoute = GMapFavoriteRegion.ParseXml(GetInnerXML(strXmlLocation));
                // Matching IDs mean the menu opened on the region under edit, so Finished and
                // Cancel replace Modify.
                if (gmapFavRoute.ID == m_strCurrentModifiedArea)
                {
                    // The area menu is indexed with the same m_nRoute* constants as the route
                    // menu, so both menus must keep Modify, Finished and Cancel at those
                    // positions.
                    m_CnTxtArea.Items[GoogleMapCommonLib.m_nRouteModify].Visible = false;
                    m_CnTxtArea.Items[GoogleMapCommonLib.m_nRouteModifyFinished].Visible = true;
                    m_CnTxtArea.Items[GoogleMapCommonLib.m_nRouteModifyCancel].Visible = true;
                }
                else
                {
                    // The menu opened on a different region while one is being edited, so unsaved
                    // shape changes go through the save form before Modify is shown.
                    if (googleMapViewerWPF1.IsModifiedArea)
                        CallAreaSaveForm();
                    m_CnTxtArea.Items[GoogleMapCommonLib.m_nRouteModify].Visible = true;
                    m_CnTxtArea.Items[GoogleMapCommonLib.m_nRouteModifyFinished].Visible = false;
                    m_CnTxtArea.Items[GoogleMapCommonLib.m_nRouteModifyCancel].Visible = false;
                }
            }
            else
            {
                m_CnTxtArea.Items[GoogleMapCommonLib.m_nRouteModify].Visible = true;
                m_CnTxtArea.Items[GoogleMapCommonLib.m_nRouteModifyFinished].Visible = false;
                m_CnTxtArea.Items[GoogleMapCommonLib.m_nRouteModifyCancel].Visible = false;
            }
        }

        /// <summary>
        /// Same item switching as the area menu, but keyed on the shared modify type being ROUTE
        /// and on m_strModifyRouteID. ModifiedSomethigDialogForm never changes
        /// m_CurrentModifiedType, so a non-ROUTE type on entry always reaches the final else and
        /// shows only Modify.
        /// </summary>
        private void m_CnTxtRoute_Opening(object sender, CancelEventArgs e)
        {
            if (DllGoogleMapViewerMan.Common.GMapMessenger.Instance.m_CurrentModifiedType != DllGoogleMapViewerMan.Common.GMapMessenger.MODIFY_TYPE.ROUTE)
            {
                ModifiedSomethigDialogForm();
            }

            if (DllGoogleMapViewerMan.Common.GMapMessenger.Instance.m_CurrentModifiedType == DllGoogleMapViewerMan.Common.GMapMessenger.MODIFY_TYPE.ROUTE)
            {
                string strXmlLocation = ((NodeInfo)CustomFavoriteTreeView.treeView.m_SelectedNode.Tag).UID;
                GMapFavoriteRoute gmapFavRoute = GMapFavoriteRoute.ParseXml(GetInnerXML(strXmlLocation));
                // m_strModifyRouteID is set by RouteModify, so a match means this is the route
                // currently being edited.
                if (gmapFavRoute.ID == m_strModifyRouteID)
                {
                    m_CnTxtRoute.Items[GoogleMapCommonLib.m_nRouteModify].Visible = false;
                    m_CnTxtRoute.Items[GoogleMapCommonLib.m_nRouteModifyFinished].Visible = true;
                    m_CnTxtRoute.Items[GoogleMapCommonLib.m_nRouteModifyCancel].Visible = true;
                }
                else
                {
                    if (googleMapViewerWPF1.IsModifiedRoute)
                        CallRouteSaveForm();
                    m_CnTxtRoute.Items[GoogleMapCommonLib.m_nRouteModify].Visible = true;
                    m_CnTxtRoute.Items[GoogleMapCommonLib.m_nRouteModifyFinished].Visible = false;
                    m_CnTxtRoute.Items[GoogleMapCommonLib.m_nRouteModifyCancel].Visible = false;
                }
            }
            else
            {
                m_CnTxtRoute.Items[GoogleMapCommonLib.m_nRouteModify].Visible = true;
                m_CnTxtRoute.Items[GoogleMapCommonLib.m_nRouteModifyFinished].Visible = false;
                m_CnTxtRoute.Items[GoogleMapCommonLib.m_nRouteModifyCancel].Visible = false;
            }
        }

        /// <summary>
        /// Only route edits are handled. The route is reloaded from its saved file so the map shows
        /// the stored copy. The file name is built from the favorite's name through
        /// GetFavoriteFileName, the same way FavoriteDelete builds it. The current route is then
        /// cleared, the mouse returns to panning, and the modify type goes back to NONE.
        /// </summary>
        void googleMapViewerWPF1_eGMapModifyFavoriteCompleted(object sender, GMapModifyFavoriteCompletedEventArgs e)
        {
            if (e.GMapFavorite.FavoriteType == GMapFavorite.GMapFavoriteType.Route)
            {
                m_btnRouteSearch.ButtonToggled = false;
                string strPath = CommUtil.GetDBPath() + "\\Console\\GoogleMap\\FavoriteRoute\\" + DllGoogleMapViewerMan.Controls.GMapContainerControl.GetFavoriteFileName(e.GMapFavorite.Name) + ".xml";
                googleMapViewerWPF1.LoadRoute(GetInnerXML(strPath));
                googleMapViewerWPF1.ClearCurrentRoute();
                googleMapViewerWPF1.SetGMapMouseOperation(GMapMouseOperation.MapPanning);
                DllGoogleMapViewerMan.Common.GMapMessenger.Instance.m_CurrentModifiedType = DllGoogleMapViewerMan.Common.GMapMessenger.MODIFY_TYPE.NONE;
            }
        }

        void ModifyFormCallback(string strName, string strLat, string strLong)
        {
        }

        /// <summary>
        /// Does nothing while m_DataCenter is null; otherwise it passes the federation flag to the
        /// live event list.
        /// </summary>
        private void SetFederationConfiguration()
        {
            if (m_DataCenter != null)
            {
                bool bMaster = m_DataCenter.IsFederated();
                LiveEventListView.SetFederationConfiguration(bMaster);
            }
        }

        void Instance_eGMapFloorLayerChanged(object sender, GMapFloorLayerChangedEventArgs e)
        {
            // The floor manager is switched to the new layer before the map moves to it.
            ManagerFloor(true, e.SelectedFloorLayerID);
            googleMapViewerWPF1.MoveTo(e.SelectedFloorLayerID);
        }

        void Instance_eGMapFavoriteRemoved(object sender, GMapFavoriteRemovedEventArgs e)
        {
            // Every removed favorite is handled as a point. Its file is found by scanning the
            // FavoritePoint folder for a matching ID, and then the file and its tree node are
            // deleted.
            for (int nIdx = 0; nIdx < e.RemovedFavoriteList.Count; nIdx++)
                FavoriteDelete(GetXmlLocation(e.RemovedFavoriteList[nIdx].ID, GOBJECT_TYPE.SPOT), GOBJECT_TYPE.SPOT, e.RemovedFavoriteList[nIdx].Name);

        }

        void Instance_eGMapEditModeChanged(object sender, GMapEditModeChangedEventArgs e) { }

        void Instance_eCommandRemoveGMapRegion(object sender, GMapObjectControlEventArgs e)
        {
            // The area-mode button is untoggled before the delete. For AREA, FavoriteDelete builds
            // the file path from the name alone, so the ID passed as the first argument does not
            // select the file.
            m_btnAreaMode.ButtonToggled = false;
            BtnToggleCancel(m_btnAreaMode, m_btnAreaMode.ButtonToggled);
            FavoriteDelete(e.GMapObjectControl.GMapObject.ID, GOBJECT_TYPE.AREA, e.GMapObjectControl.GMapObject.Name);
        }


        /// <summary>
        /// Prompts for a name and coordinates, starting from the map centre. It repeats until the
        /// entries are valid or the dialog is cancelled, then builds a point under a new GUID.
        /// </summary>
        private void FavoriteAdd(object sender, EventArgs e)
        {
            m_modifyForm.SetStyle(GoogleModifyForm.GoogleModifyFormStyle.LATLNG);
            m_modifyForm.SetName("");
            PointLatLng point = googleMapViewerWPF1.GetMapCenterPosition();
            m_modifyForm.SetLatLng(point.Lat, point.Lng);

            double lat, lng;
            string strName;

            while (true)
            {
                // The dialog's coordinates are set back to the map centre on every pass, so after
                // a rejected entry it shows the centre again.
                m_modifyForm.SetLatLng(point.Lat, point.Lng);
                lat = 0;
                lng = 0;
                if (m_modifyForm.ShowDialog() != DialogResult.OK)
                    return;
                // Both values must parse as doubles. For example, "37.5" and "abc" fail on the
                // second parse, the coordinate message appears and the dialog reopens.
                if (!double.TryParse(m_modifyForm.GetLat(), out lat) || !double.TryParse(m_modifyForm.GetLong(), out lng))
                {
                    MessageBox.Show(CommonLanguage.GetText("IDS_CMS_RIGHT_COORDINATE"));
                }
                else
                {
                    strName = m_modifyForm.GetName();
                    // The loop ends only with valid coordinates and a non-empty name; cancelling
                    // returns without adding anything.
                    if (strName == "")
                        MessageBox.Show(CommonLanguage.GetText("IDS_CMS_MSG_NAME_CANNOT_BLANK"));
                    else
                        break;
                }
            }

            // The GUID string becomes the favorite's ID, which GetXmlLocation later matches when
            // it looks for the file.
            string strID = Guid.NewGuid().ToString();
            // The dialog name fills both string arguments. The size value, the colour string
            // (opaque black in #AARRGGBB form) and the flag are the same for every manually added
            // point.
            GMapFavoritePoint gmapFavPoint = new GMapFavoritePoint(strID,
                                                                    m_modifyForm.GetName(),
                                                                   new PointLatLng(lat, lng), m_modifyForm.GetName(),
                                                                   (double)12, "#FF000000",
                                                                   true);

            // Calls the add-completed handler directly, so manual adds follow the same save and
            // tree path as adds that come from the map view.
            googleMapViewerWPF1_eGMapAddFavoriteCompleted(sender, new GMapAddFavoriteCompletedEventArgs(gmapFavPoint, true));
        }

        private void FavoriteNameChange(object sender, EventArgs e)
        {
            ChangeFavoriteNames(GOBJECT_TYPE.SPOT);
        }
        private void FavoritePointModify(object sender, EventArgs e)
        {
            // Reads the point's ID from the selected node's file and starts editing that point.
            string strXmlLocation = ((NodeInfo)CustomFavoriteTreeView.treeView.m_SelectedNode.Tag).UID;
            GMapFavoritePoint gmapFavRoute = GMapFavoritePoint.ParseXml(GetInnerXML(strXmlLocation));
            ModifyPoint(gmapFavRoute.ID);
        }

        private void ModifyPoint(string strID)
        {
            // The previous edit is closed before m_strModifyPointID is overwritten, so that edit
            // is saved or locked under its own ID.
            ModifiedSomethigDialogForm();
            m_strModifyPointID = strID;
            googleMapViewerWPF1.ModifyPoint(m_strModifyPointID);
            DllGoogleMapViewerMan.Common.GMapMessenger.Instance.m_CurrentModifiedType = DllGoogleMapViewerMan.Common.GMapMessenger.MODIFY_TYPE.SPOT;

            m_btnRouteSearch.ButtonToggled = false;
        }

        /// <summary>
        /// Saves the point through the view, then clears the modified flag, the stored ID and the
        /// shared modify type.
        /// </summary>
        private void FavoritePointModifyFinished(object sender, EventArgs e)
        {
            googleMapViewerWPF1.SaveModifiedPoint();
            googleMapViewerWPF1.IsModifiedPoint = false;
            m_strModifyPointID = "";
            DllGoogleMapViewerMan.Common.GMapMessenger.Instance.m_CurrentModifiedType = DllGoogleMapViewerMan.Common.GMapMessenger.MODIFY_TYPE.NONE;
        }

        private void FavoritePointModifyCanceled(object sender, EventArgs e)
        {
            // Locks the point and reloads its stored XML, which discards changes made on the map.
            // The file is found by scanning for m_strModifyPointID, so the ID can be cleared only
            // after that lookup.
            googleMapViewerWPF1.LockPoint(true);
            string strPath = this.GetXmlLocation(m_strModifyPointID, GOBJECT_TYPE.SPOT);
            googleMapViewerWPF1.LoadFavoritePoint(GetInnerXML(strPath));
            m_strModifyPointID = "";
            DllGoogleMapViewerMan.Common.GMapMessenger.Instance.m_CurrentModifiedType = DllGoogleMapViewerMan.Common.GMapMessenger.MODIFY_TYPE.NONE;
        }

        private void FavoriteDelete(object sender, System.EventArgs e)
        {
            // The node's CameraLevel holds the GOBJECT_TYPE as a number. An empty name is passed,
            // and only the SPOT branch of FavoriteDelete uses strUID instead of the name.
            string strXmlLocation = ((NodeInfo)CustomFavoriteTreeView.treeView.m_SelectedNode.Tag).UID;
            GOBJECT_TYPE nType = (GOBJECT_TYPE)((NodeInfo)CustomFavoriteTreeView.treeView.m_SelectedNode.Tag).CameraLevel;
            FavoriteDelete(strXmlLocation, nType, "");
        }

        /// <summary>
        /// Removes a favorite from the map, from disk and from the tree. Tree root 0 holds points,
        /// root 1 regions and root 2 routes. Points use strUID as their file path; regions and
        /// routes rebuild the path from strName.
        /// </summary>
        private void FavoriteDelete(string strUID, GOBJECT_TYPE nType, string strName)
        {
            if (nType == GOBJECT_TYPE.SPOT) //FavoritePoint
            {
                // The map is cleared before File.Delete because GetInnerXML reads the same file.
                googleMapViewerWPF1.ClearFavoritePoint(GetInnerXML(strUID));
                File.Delete(strUID);

                // Only the first point node whose stored path equals strUID is removed.
                for (int nIdx = 0; nIdx < CustomFavoriteTreeView.treeView.Nodes[0].Nodes.Count; nIdx++)
                {
                    if (((NodeInfo)CustomFavoriteTreeView.treeView.Nodes[0].Nodes[nIdx].Tag).UID.ToString() == strUID)
                    {
                        CustomFavoriteTreeView.treeView.Nodes[0].Nodes.RemoveAt(nIdx);
                        break;
                    }
                }
            }
            else if (nType == GOBJECT_TYPE.AREA) // Region
            {
                string strPath = CommUtil.GetDBPath() + "\\Console\\GoogleMap";
                string strFileLocation = strPath + "\\FavoriteRegion\\" + DllGoogleMapViewerMan.Controls.GMapContainerControl.GetFavoriteFileName(strName) + ".xml";

                googleMapViewerWPF1.ClearRegion(GetInnerXML(strFileLocation));
                // The existence check skips the delete when no file sits at the path built from
                // the name.
                if (strFileLocation != "" && File.Exists(strFileLocation))
                    File.Delete(strFileLocation);

                for (int nIdx = 0; nIdx < CustomFavoriteTreeView.treeView.Nodes[1].Nodes.Count; nIdx++)
                {
                    string strXmlLocation = ((NodeInfo)CustomFavoriteTreeView.treeView.Nodes[1].Nodes[nIdx].Tag).UID;
                    // Paths are compared as exact strings, so a node is removed only when its
                    // stored UID equals the rebuilt path character for character.
                    if (strXmlLocation == strFileLocation)
                    {
                        CustomFavoriteTreeView.treeView.Nodes[1].Nodes.RemoveAt(nIdx);
                        break;
                    }
                }
            }
            else if (nType == GOBJECT_TYPE.ROUTE)
            {
                string strPath = CommUtil.GetDBPath() + "\\Console\\GoogleMap";
                string strFileLocation = strPath + "\\FavoriteRoute\\" + DllGoogleMapViewerMan.Controls.GMapContainerControl.GetFavoriteFileName(strName) + ".xml";

                googleMapViewerWPF1.ClearRoute(GetInnerXML(strFileLocation));
                if (strFileLocation != "" && File.Exists(strFileLocation))
                    File.Delete(strFileLocation);

                for (int nIdx = 0; nIdx < CustomFavoriteTreeView.treeView.Nodes[2].Nodes.Count; nIdx++)
                {
                    string strXmlLocation = ((NodeInfo)CustomFavoriteTreeView.treeView.Nodes[2].Nodes[nIdx].Tag).UID;
                    if (strXmlLocation == strFileLocation)
                    {
                        CustomFavoriteTreeView.treeView.Nodes[2].Nodes.RemoveAt(nIdx);
                        break;
                    }
                }
            }
            // Runs after every branch, including when no node matched.
            CustomFavoriteTreeView.ChangeTreeSize();
        }

        /// <summary>
        /// Closes whichever edit the shared modify type names. For AREA and SPOT, unsaved changes
        /// go through the save form and the flag is cleared; otherwise the object is locked. For
        /// ROUTE, unsaved changes go through the save form, or else the route returns to the list,
        /// and then it is cleared. The stored IDs are emptied, but m_CurrentModifiedType is left
        /// for callers to set.
        /// </summary>
        private void ModifiedSomethigDialogForm()
        {
            if (DllGoogleMapViewerMan.Common.GMapMessenger.Instance.m_CurrentModifiedType == DllGoogleMapViewerMan.Common.GMapMessenger.MODIFY_TYPE.AREA)
            {
                // Region save or lock happens only when a region ID is stored; the ID is reset in
                // either case.
                if (m_strCurrentModifiedArea != "")
                {
                    if (googleMapViewerWPF1.IsModifiedArea)
                    {
                        CallAreaSaveForm();
                        googleMapViewerWPF1.IsModifiedArea = false;
                    }
                    else
                        googleMapViewerWPF1.LockArea(true);
                }
                m_strCurrentModifiedArea = "";
            }
            else if (DllGoogleMapViewerMan.Common.GMapMessenger.Instance.m_CurrentModifiedType == DllGoogleMapViewerMan.Common.GMapMessenger.MODIFY_TYPE.ROUTE)
            {
                if (googleMapViewerWPF1.IsModifiedRoute)
                {
                    CallRouteSaveForm();
                }
                else
                {
                    googleMapViewerWPF1.SetCurrentRouteToList();
                }
                // The current route is cleared after either the save form or SetCurrentRouteToList
                // has handled it.
                googleMapViewerWPF1.ClearCurrentRoute();
                m_strModifyRouteID = "";
            }
            else if (DllGoogleMapViewerMan.Common.GMapMessenger.Instance.m_CurrentModifiedType == DllGoogleMapViewerMan.Common.GMapMessenger.MODIFY_TYPE.SPOT)
            {
                if (googleMapViewerWPF1.IsModifiedPoint)
                {
                    CallPointSaveForm();
                    googleMapViewerWPF1.IsModifiedPoint = false;
                }
                else
                {
                    googleMapViewerWPF1.LockPoint(true);
                }
                m_strModifyPointID = "";
            }
        }

        private void AreaNameChange(object sender, EventArgs e)
        {
            ChangeFavoriteNames(GOBJECT_TYPE.AREA);
        }

        /// <summary>
        /// The setter copies every value into GMapMessenger.Instance.m_strModifiedAreaID so the
        /// messenger sees the same region ID. Writing m_PstrCurrentModifiedArea directly would skip
        /// that copy.
        /// </summary>
        private string m_strCurrentModifiedArea
        {
            set
            {
                m_PstrCurrentModifiedArea = value;
                DllGoogleMapViewerMan.Common.GMapMessenger.Instance.m_strModifiedAreaID = value;
            }
            get { return m_PstrCurrentModifiedArea; }
        }


        private void AreaModifyChange(object sender, EventArgs e)
        {
            // Reads the region's ID from the selected node's file and starts editing it.
            string strXmlLocation = ((NodeInfo)CustomFavoriteTreeView.treeView.m_SelectedNode.Tag).UID;
            GMapFavoriteRegion gmapFavRegion = GMapFavoriteRegion.ParseXml(GetInnerXML(strXmlLocation));
            AreaModify(gmapFavRegion.ID);
        }

        private void AreaModify(string strItemID)
        {
            // Must run before the new ID is stored. When the previous type was AREA, this call
            // resets m_strCurrentModifiedArea to "", which would erase an ID that had already been
            // set.
            ModifiedSomethigDialogForm();
            m_strCurrentModifiedArea = strItemID;

            googleMapViewerWPF1.ModifyArea(strItemID);
            googleMapViewerWPF1.SetGMapMouseOperation(GMapMouseOperation.MapPanning);

            DllGoogleMapViewerMan.Common.GMapMessenger.Instance.m_CurrentModifiedType = DllGoogleMapViewerMan.Common.GMapMessenger.MODIFY_TYPE.AREA;
            m_btnAreaMode.ButtonToggled = true;
            BtnToggleCancel(m_btnAreaMode, m_btnAreaMode.ButtonToggled);
        }

        private void AreaModifyFinished(object sender, EventArgs e)
        {
            // Saves the region, then clears the flag, the stored ID (including the messenger copy)
            // and the modify type, and untoggles the area button.
            googleMapViewerWPF1.SaveModifiedArea();
            googleMapViewerWPF1.IsModifiedArea = false;
            m_strCurrentModifiedArea = "";
            DllGoogleMapViewerMan.Common.GMapMessenger.Instance.m_CurrentModifiedType = DllGoogleMapViewerMan.Common.GMapMessenger.MODIFY_TYPE.NONE;
            m_btnAreaMode.ButtonToggled = false;
            BtnToggleCancel(m_btnAreaMode, m_btnAreaMode.ButtonToggled);
        }

        private void AreaModifyCanceled(object sender, EventArgs e)
        {
            // The region is cleared before LoadArea so the stored shape replaces the edited one.
            // The ID lookup needs m_strCurrentModifiedArea, which is emptied only afterwards.
            googleMapViewerWPF1.LockArea(true);
            string strFavoriteXml = GetXmlLocation(m_strCurrentModifiedArea, GOBJECT_TYPE.AREA);
            googleMapViewerWPF1.ClearRegion(GetInnerXML(strFavoriteXml));
            googleMapViewerWPF1.LoadArea(GetInnerXML(strFavoriteXml));
            m_strCurrentModifiedArea = "";
            DllGoogleMapViewerMan.Common.GMapMessenger.Instance.m_CurrentModifiedType = DllGoogleMapViewerMan.Common.GMapMessenger.MODIFY_TYPE.NONE;

            m_btnAreaMode.ButtonToggled = false;
            BtnToggleCancel(m_btnAreaMode, m_btnAreaMode.ButtonToggled);
        }

        /// <summary>
        /// Scans the folder for the type, parses every file with extension ".xml" or ".XML" (other
        /// casings are skipped), and returns the full path of a file whose ID equals strID. It
        /// returns "" when the folder is missing or nothing matches. The loop does not stop at a
        /// match, so the last match in GetFiles order wins.
        /// </summary>
        private string GetXmlLocation(string strID, GOBJECT_TYPE nType)
        {

            string strFilePath = CommUtil.GetDBPath() + "\\Console\\GoogleMap";
            string strFolderLocation = "";
            if (nType == GOBJECT_TYPE.AREA)
                strFolderLocation = strFilePath + "\\FavoriteRegion";
            else if (nType == GOBJECT_TYPE.SPOT)
                strFolderLocation = strFilePath + "\\FavoritePoint";
            else if (nType == GOBJECT_TYPE.ROUTE)
                strFolderLocation = strFilePath + "\\FavoriteRoute";

            DirectoryInfo dInfo = new DirectoryInfo(strFolderLocation);
            FileInfo[] fileInfo = null;

            string strResultLocation = "";
            if (dInfo.Exists)
            {
                fileInfo = dInfo.GetFiles();

                for (int nIdx = 0; nIdx < fileInfo.Length; nIdx++)
                {
                    if (fileInfo[nIdx].Extension == ".xml" || fileInfo[nIdx].Extension == ".XML")
                    {
                        GMapFavorite tempFav = null;
                        if (nType == GOBJECT_TYPE.AREA)
                        {
                            tempFav = GMapFavoriteRegion.ParseXml(GetInnerXML(fileInfo[nIdx].FullName));
                        }
                        else if (nType == GOBJECT_TYPE.SPOT)
                        {
                            tempFav = GMapFavoritePoint.ParseXml(GetInnerXML(fileInfo[nIdx].FullName));
                        }
                        if (nType == GOBJECT_TYPE.ROUTE)
                        {
                            tempFav = GMapFavoriteRoute.ParseXml(GetInnerXML(fileInfo[nIdx].FullName));
                        }

                        if (tempFav.ID == strID)
                        {
                            strResultLocation = fileInfo[nIdx].FullName;
                        }
                    }

                }
            }
            return strResultLocation;
        }

        private void RouteNameChange(object sender, EventArgs e)
        {
            ChangeFavoriteNames(GOBJECT_TYPE.ROUTE);
        }

        /// <summary>
        /// Asks for a new name, starting from the node text. It repeats until the dialog is
        /// cancelled or the file path built from the name does not exist yet. Keeping the current
        /// name brings up the same-name message whenever the current file sits at that built path.
        /// Afterwards the node, the favorite, the file and the map are all updated to the new name.
        /// </summary>
        private void ChangeFavoriteNames(GOBJECT_TYPE type)
        {
            m_modifyForm.SetTitleText(CommonLanguage.GetText("IDS_CMS_MODIFY_NAME"));
            m_modifyForm.SetStyle(GoogleModifyForm.GoogleModifyFormStyle.NAME);
            string strName = CustomFavoriteTreeView.treeView.m_SelectedNode.Text;
            string strModifiedName = "";
            m_modifyForm.SetName(strName);

            string strXmlLocation = ((NodeInfo)CustomFavoriteTreeView.treeView.m_SelectedNode.Tag).UID;
            GMapFavorite tempFav = null;
            string strOldFile = "";
            while (true)
            {
                if (m_modifyForm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                strName = m_modifyForm.GetName();
                strModifiedName = strName;
                tempFav = null;

                // strModifiedName keeps the text as typed for display and for the Name field;
                // strName becomes the file-name form used in strOldFile, which is the target path
                // for the renamed file.
                strName = DllGoogleMapViewerMan.Controls.GMapContainerControl.GetFavoriteFileName(strName);

                strOldFile = "";
                if (type == GOBJECT_TYPE.AREA)
                {
                    tempFav = GMapFavoriteRegion.ParseXml(GetInnerXML(strXmlLocation));
                    strOldFile = GMapConstSet.GMapFavoriteRegionPath + strName + ".xml";
                }
                else if (type == GOBJECT_TYPE.ROUTE)
                {
                    tempFav = GMapFavoriteRoute.ParseXml(GetInnerXML(strXmlLocation));
                    strOldFile = GMapConstSet.GMapFavoriteRoutePath + strName + ".xml";
                }
                else if (type == GOBJECT_TYPE.SPOT)
                {
                    tempFav = GMapFavoritePoint.ParseXml(GetInnerXML(strXmlLocation));
                    strOldFile = GMapConstSet.GMapFavoritePointPath + strName + ".xml";
                }
                if (System.IO.File.Exists(strOldFile) == false)
                    break;

                MessageBox.Show(CommonLanguage.GetText("IDS_CMS_EXIST_SAME_NAME"));
            }

            // tempFav stays null only when type is none of the three kinds, and then nothing is
            // written.
            if (tempFav == null)
                return;

            CustomFavoriteTreeView.treeView.m_SelectedNode.Text = strModifiedName;
            tempFav.Name = strModifiedName;

            // The XML is built from the renamed favorite before the old file is deleted. The ID is
            // unchanged, so lookups by ID still find the new file.
            XmlDocument xmlDoc = tempFav.MakeXml();
            File.Delete(strXmlLocation);
            xmlDoc.Save(strOldFile);

            // The node's UID must point at the new file so later handlers read it.
            ChangeXmlLocation(strOldFile);

            if (type == GOBJECT_TYPE.SPOT)
            {
                // A point is reloaded from the new XML, a route is renamed in place by ID, and a
                // region is cleared and reloaded.
                googleMapViewerWPF1.LoadFavoritePoint(xmlDoc.InnerXml);
            }
            else if (type == GOBJECT_TYPE.ROUTE)
            {
                googleMapViewerWPF1.ModifyRouteName(tempFav.ID, tempFav.Name);
            }
            else if (type == GOBJECT_TYPE.AREA)
            {
                googleMapViewerWPF1.ClearRegion(xmlDoc.InnerXml);
                googleMapViewerWPF1.LoadArea(xmlDoc.InnerXml);
            }
        }

        private void ChangeXmlLocation(string strLocation)
        {
            // The Tag is assigned back after the UID changes, which keeps the change even when
            // NodeInfo is a value type.
            NodeInfo nodeInfo = (NodeInfo)CustomFavoriteTreeView.treeView.m_SelectedNode.Tag;
            nodeInfo.UID = strLocation;

            CustomFavoriteTreeView.treeView.m_SelectedNode.Tag = nodeInfo; ;
        }

        private void RouteModifyFinished(object sender, EventArgs e)
        {
            // The modify type is set to ROUTE only for the duration of m_btnRouteSearch_Click and
            // is then reset to NONE.
            googleMapViewerWPF1.SaveModifiedRoute();
            googleMapViewerWPF1.IsModifiedRoute = false;
            DllGoogleMapViewerMan.Common.GMapMessenger.Instance.m_CurrentModifiedType = DllGoogleMapViewerMan.Common.GMapMessenger.MODIFY_TYPE.ROUTE;
            m_btnRouteSearch_Click(null, null);
            DllGoogleMapViewerMan.Common.GMapMessenger.Instance.m_CurrentModifiedType = DllGoogleMapViewerMan.Common.GMapMessenger.MODIFY_TYPE.NONE;
        }

        private void RouteModifyCancel(object sender, EventArgs e)
        {
            // The stored route is found by m_strModifyRouteID and reloaded, which replaces the
            // edited version on the map.
            string strPath = GetXmlLocation(m_strModifyRouteID, GOBJECT_TYPE.ROUTE);
            googleMapViewerWPF1.IsModifiedRoute = false;
            googleMapViewerWPF1.LoadRoute(GetInnerXML(strPath));
            googleMapViewerWPF1.SetGMapMouseOperation(GMapMouseOperation.MapPanning);
            m_btnRouteSearch.ButtonToggled = false;
            DllGoogleMapViewerMan.Common.GMapMessenger.Instance.m_CurrentModifiedType = DllGoogleMapViewerMan.Common.GMapMessenger.MODIFY_TYPE.NONE;
        }

        private void RouteModify(object sender, EventArgs e)
        {
            // Closes any open edit, clears the region ID, stores the route ID and starts the route
            // edit. It then toggles the route button and switches the mouse to SetRoute before
            // setting the modify type to ROUTE.
            string strXmlLocation = ((NodeInfo)CustomFavoriteTreeView.treeView.m_SelectedNode.Tag).UID;
            GMapFavoriteRoute gmapFavRoute = GMapFavoriteRoute.ParseXml(GetInnerXML(strXmlLocation));

            googleMapViewerWPF1.GetCurrentRouteID();
            ModifiedSomethigDialogForm();
            m_strCurrentModifiedArea = "";
            m_strModifyRouteID = gmapFavRoute.ID;
            googleMapViewerWPF1.ModifyRoute(gmapFavRoute.ID);
            m_btnRouteSearch.ButtonToggled = true;
            BtnToggleCancel(m_btnRouteSearch, m_btnRouteSearch.ButtonToggled);
            googleMapViewerWPF1.SetGMapMouseOperation(GMapMouseOperation.SetRoute);
            DllGoogleMapViewerMan.Common.GMapMessenger.Instance.m_CurrentModifiedType = DllGoogleMapViewerMan.Common.GMapMessenger.MODIFY_TYPE.ROUTE;
        }

        private void RouteDelete(object sender, System.EventArgs e)
        {
            // Passes the node text as the name, because FavoriteDelete rebuilds region and route
            // paths from the name.
            string strXmlLocation = ((NodeInfo)CustomFavoriteTreeView.treeView.m_SelectedNode.Tag).UID;
            GOBJECT_TYPE nType = (GOBJECT_TYPE)((NodeInfo)CustomFavoriteTreeView.treeView.m_SelectedNode.Tag).CameraLevel;
            if (nType == GOBJECT_TYPE.AREA)
            {
                FavoriteDelete(strXmlLocation, nType, CustomFavoriteTreeView.treeView.m_SelectedNode.Text);
            }
            else
            {
                FavoriteDelete(strXmlLocation, nType, CustomFavoriteTreeView.treeView.m_SelectedNode.Text);
            }
        }

        private void RouteDelete(string strUID, GOBJECT_TYPE nType, string strLocation) { }

        void Instance_eCommandAlarmOutOn(object sender, GMapAlarmOutOnOffEventArgs e)
        {
            // Sends one AlarmOutCtrl with status 1 under REQ_ALARM_OUTPUT and m_nParam 2; the off
            // handler below differs only in status 0.
            RequestObj req = new RequestObj();
            CommonLib.Control.AlarmOutCtrl obj = new CommonLib.Control.AlarmOutCtrl();
            obj.Uuid = e.AlarmOutUid;
            obj.m_nStatus = 1;
            req.m_nCommand = REQ_TYPE.REQ_ALARM_OUTPUT;
            req.m_lstData.Add(obj);
            req.m_nParam = 2;

            Request(ref req);
        }

        void Instance_eCommandAlarmOutOff(object sender, GMapAlarmOutOnOffEventArgs e)
        {
            RequestObj req = new RequestObj();
            CommonLib.Control.AlarmOutCtrl obj = new CommonLib.Control.AlarmOutCtrl();
            obj.Uuid = e.AlarmOutUid;
            obj.m_nStatus = 0;
            req.m_nCommand = REQ_TYPE.REQ_ALARM_OUTPUT;
            req.m_lstData.Add(obj);
            req.m_nParam = 2;

            Request(ref req);
        }

        void Instance_eCommandShowInstantPlayer(object sender, GMapLogEventArgs e)
        {
            // The event log is converted with ConvertLog before it is sent, and its Uuid becomes
            // the request's node UUID.
            RequestObj req = new RequestObj();
            req.m_lstData.Add(ConvertLog(e.eventLog));
            req.m_nNodeUuid = e.eventLog.Uuid;
            req.m_nCommand = REQ_TYPE.REQ_SHOW_INSTANT_PLAYBACK;
            Request(ref req);
        }

        void Instance_eCommandShowInstantViewer(object sender, GMapLogEventArgs e)
        {
            // Unlike the playback request, this one sends the raw event log and sets m_nParam to
            // 0.
            RequestObj req = new RequestObj();
            req.m_lstData.Add(e.eventLog);
            req.m_nCommand = REQ_TYPE.REQ_SHOW_INSTANT_DEFAULT;
            req.m_nParam = 0;
            req.m_nNodeUuid = e.eventLog.Uuid;
            Request(ref req);
        }

    }
}
