/*
 * Edits, persists and tears down the content of the map container, acting on controls that the
 * rest of the partial class creates and keeps. Name, description, geometry and lock changes are
 * pushed into existing building, floor, camera, icon and layer controls, found by ID through the
 * finder and list helpers. Route, distance and region methods put their controls on the
 * normal-layer canvas and replace or reuse the current ones; the home-position methods go through
 * the load and save handlers and keep a cached home point for drawing the marker. Name helpers
 * produce names that are not yet used, ignoring case. Release runs Clear, detaches handlers,
 * disposes the map and nulls the handlers and menu items, so calls that use loadHandler or
 * saveHandler only work before it.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

using DllGoogleMapViewerMan.Controls.LayerControls;
using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.EventArguments;
using DllGoogleMapViewerMan.Model;

using System;
using System.Windows.Media.Effects;


namespace DllGoogleMapViewerMan.Controls
{
    public partial class GMapContainerControl : UserControl
    {
        #region == event handler ==
        /// <summary>
        /// Runs when a building layer reports a rotation change: it finds the building control on
        /// the normal layer that this layer is linked to and has it take on the layer's updated
        /// model. Senders that are not a BuildingLayerControl, and links to a building that cannot
        /// be found, are ignored.
        /// </summary>
        private void buildingLayerControl_eBuildingControlRotateAngleChanged(object sender, EventArgs e)
        {
            var buildingLayerControl = sender as BuildingLayerControl;
            if (buildingLayerControl == null)
            {
                return;
            }

            BuildingControl buildingControl = FindGMapObjectControlFromNormalLayer(buildingLayerControl.LinkedBuildingControlID) as BuildingControl;
            if (buildingControl != null)
            {
                buildingControl.Modify(buildingLayerControl.GMapObject);
            }
        }
        #endregion

        /// <summary>
        /// Applies a changed building model to its control on the map and to every building layer
        /// linked to it. Nothing happens if no BuildingControl has the building's ID.
        /// </summary>
        public void ModifyBuilding(GMapBuilding gmapBuilding)
        {
            BuildingControl buildingControl = FindGMapObjectControl(gmapBuilding.ID) as BuildingControl;
            if (buildingControl == null)
            {
                return;
            }

            buildingControl.Modify(gmapBuilding);
            for (int i = 0; i < BuildingLayerControlList.Count; i++)
            {
                // Layer IDs are compared with ToUpper on both sides, so "b1" matches "B1"; every
                // matching layer is updated, not just the first.
                if (BuildingLayerControlList[i].ID.ToUpper() == gmapBuilding.LinkedBuildingLayerControlID.ToUpper())
                {
                    BuildingLayerControlList[i].Modify(gmapBuilding);
                    // Each updated layer's model is announced through the messenger so that other
                    // listeners can refresh.
                    GMapMessenger.Instance.NotifyGMapObjectModified(BuildingLayerControlList[i].GMapObject);
                }
            }
        }

        /// <summary>
        /// Copies a new name and description onto the control the request refers to, chosen by the
        /// object type. Building layers, floor layers and cameras are looked up in their own
        /// control lists and return on the first hit; a type whose search finds nothing falls
        /// through to the generic ID lookup and then to the normal layers, so the request still
        /// reaches any control with that ID.
        /// </summary>
        public void ModifyObject(GMapObjectModify obj)
        {
            if (obj.m_nType == GMapObjectType.BuildingLayer)
            {
                string strID = obj.m_strID;
                List<GMapObjectControl> lstControl = NormalLayerGMapObjectControlList;
                for (int i = 0; i < lstControl.Count; i++)
                {
                    if (lstControl[i].GMapObjectType == GMapObjectType.Building)
                    {
                        BuildingControl buildingControl = (BuildingControl)lstControl[i];
                        // A building-layer request is applied to the map's BuildingControl linked
                        // to that layer, not to the layer control itself, and this comparison is
                        // case-sensitive, unlike the ones in ModifyBuilding.
                        if (buildingControl.LinkedBuildingLayerControlID == strID)
                        {
                            lstControl[i].Description = obj.m_strDescription;
                            lstControl[i].NameExt = obj.m_strName;
                            return;
                        }
                    }
                }
            }
            if (obj.m_nType == GMapObjectType.FloorLayer)
            {
                List<BuildingLayerControl> lstBuildingLayer = BuildingLayerControlList;
                for (int i = 0; i < lstBuildingLayer.Count; i++)
                {
                    List<FloorLayerControl> lstFloorLayer = lstBuildingLayer[i].GetFloorControlList();
                    for (int j = 0; j < lstFloorLayer.Count; j++)
                    {
                        if (lstFloorLayer[j].ID == obj.m_strID)
                        {
                            lstFloorLayer[j].NameExt = obj.m_strName;
                            lstFloorLayer[j].Description = obj.m_strDescription;
                            return;
                        }
                    }
                }
            }
            if (obj.m_nType == GMapObjectType.Camera)
            {
                List<BuildingLayerControl> lstBuildingLayer = BuildingLayerControlList;
                for (int i = 0; i < lstBuildingLayer.Count; i++)
                {
                    List<FloorLayerControl> lstFloorLayer = lstBuildingLayer[i].GetFloorControlList();
                    for (int j = 0; j < lstFloorLayer.Count; j++)
                    {
                        // Camera views are searched on every floor of every building before the
                        // camera icons of that floor.
                        List<CameraViewControl> lstCamView = lstFloorLayer[j].GetAllCameraViewControl();
                        for (int k = 0; k < lstCamView.Count; k++)
                        {
                            if (lstCamView[k].ID == obj.m_strID)
                            {
                                // A match on a camera view renames four places: the view, its
                                // icon, and both of its model objects, so that they all show the
                                // same text.
                                lstCamView[k].NameExt = obj.m_strName;
                                lstCamView[k].Description = obj.m_strDescription;
                                lstCamView[k].CameraIconControl.NameExt = obj.m_strName;
                                lstCamView[k].CameraIconControl.Description = obj.m_strDescription;
                                lstCamView[k].GMapObject.Name = obj.m_strName;
                                lstCamView[k].GMapObject.Description = obj.m_strDescription;
                                lstCamView[k].GMapUIObject.Name = obj.m_strName;
                                lstCamView[k].GMapUIObject.Description = obj.m_strDescription;

                                return;
                            }
                        }
                        List<CameraIconControl> lstCamIcon = lstFloorLayer[j].GetAllCameraIconControl();
                        for (int k = 0; k < lstCamIcon.Count; k++)
                        {
                            if (lstCamIcon[k].ID == obj.m_strID)
                            {
                                lstCamIcon[k].NameExt = obj.m_strName;
                                lstCamIcon[k].Description = obj.m_strDescription;
                                return;
                            }
                        }
                    }
                }
            }
            // Reached for any type whose search above found nothing, including building layers,
            // floor layers and cameras with no match.
            GMapObjectControl control = Find(obj.m_strID);
            if (control != null)
            {
                control.NameExt = obj.m_strName;
                control.Description = obj.m_strDescription;
                // Icons show their name as visible text as well, so it is set on the icon's Text
                // too.
                if (control.GMapObjectType == GMapObjectType.Icon)
                {
                    IconControl icon = (IconControl)control;
                    icon.Text = obj.m_strName;
                }
            }
            else
            {
                // When no object control has the ID, the request may refer to a normal layer; the
                // first layer with that ID is renamed.
                List<NormalLayerControl> lstNormalLayerControl = NormalLayerControlList;
                for (int i = 0; i < lstNormalLayerControl.Count; i++)
                {
                    if (lstNormalLayerControl[i].ID == obj.m_strID)
                    {
                        lstNormalLayerControl[i].NameExt = obj.m_strName;
                        lstNormalLayerControl[i].Description = obj.m_strDescription;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Moves and resizes existing controls to the geometry stored in the given models. An item
        /// is skipped when no control has its ID or when it is not a GMapUIObject, since only those
        /// carry position and size.
        /// </summary>
        public void ModifyObjects(List<GMapObject> gmapObjectList)
        {
            for (int i = 0; i < gmapObjectList.Count; i++)
            {
                GMapObjectControl ctrl = FindGMapObjectControl(gmapObjectList[i].ID);
                if (ctrl != null)
                {
                    GMapUIObject uiObj = gmapObjectList[i] as GMapUIObject;
                    if (uiObj != null)
                    {
                        // The rectangle is built from the model's stored position and size; for
                        // example ObjectX 10, ObjectY 20, ObjectWidth 100 and ObjectHeight 50 give
                        // a rect from (10,20) to (110,70).
                        Rect rect = new Rect();
                        rect.X = uiObj.ObjectX;
                        rect.Y = uiObj.ObjectY;
                        rect.Width = uiObj.ObjectWidth;
                        rect.Height = uiObj.ObjectHeight;
                        ctrl.ForceResize(rect);
                    }
                }
            }
        }

        /// <summary>
        /// Locks every selected control; a selected camera icon also locks the camera view linked
        /// to it, so that the two are locked together.
        /// </summary>
        public void LockSelectedObjects()
        {
            List<GMapObjectControl> lstSelectedObjectControl = GetSelectedGMapObjectControlList();
            for (int i = 0; i < lstSelectedObjectControl.Count; i++)
            {
                lstSelectedObjectControl[i].IsLocked = true;
                CameraIconControl camIconControl = lstSelectedObjectControl[i] as CameraIconControl;
                if (camIconControl != null)
                {
                    camIconControl.CameraViewControl.IsLocked = true;
                }
            }
        }

        /// <summary>
        /// The reverse of LockSelectedObjects: unlocks the selected controls and, for camera icons,
        /// their linked views.
        /// </summary>
        public void UnlockSelectedObjects()
        {
            List<GMapObjectControl> lstSelectedObjectControl = GetSelectedGMapObjectControlList();
            for (int i = 0; i < lstSelectedObjectControl.Count; i++)
            {
                lstSelectedObjectControl[i].IsLocked = false;
                CameraIconControl camIconControl = lstSelectedObjectControl[i] as CameraIconControl;
                if (camIconControl != null)
                {
                    camIconControl.CameraViewControl.IsLocked = false;
                }
            }
        }

        /// <summary>
        /// Shows a favorite route. Returns false when a saved route with the same ID is already on
        /// the map, which is then moved to its first point and made the only selected favorite;
        /// otherwise creates a new current route control and returns true.
        /// </summary>
        public bool SetRoute(GMapFavoriteRoute gmapFavoriteRoute)
        {
            for (int i = 0; i < m_lstRouteCtrl.Count; i++)
            {
                if (m_lstRouteCtrl[i].ID == gmapFavoriteRoute.ID)
                {
                    m_lstRouteCtrl[i].MoveFirstPoint();
                    UnselectFavorite();
                    m_lstRouteCtrl[i].SelectOnlyMe();
                    SelectRouteObjects(m_lstRouteCtrl[i]);
                    return false;
                }
            }
            // Only one unsaved route is kept: the previous current route is taken off the canvas
            // and released before the new one is made.
            if (currentRouteControl != null)
            {
                if (xCanvasNormalLayerControls.Children.Contains(currentRouteControl))
                {
                    xCanvasNormalLayerControls.Children.Remove(currentRouteControl);
                }
                currentRouteControl.Release();
                currentRouteControl = null;
            }
            // An empty rect intersects nothing, so this clears the previous selection before the
            // route is added.
            SelectObject(Rect.Empty);

            currentRouteControl = new RouteControl(xGMapControl, gmapFavoriteRoute);
            currentRouteControl.CenterLatLng = xGMapControl.Position;
            // The line color string is turned into a brush with the WPF BrushConverter; colors
            // that do not become a SolidColorBrush leave the route's default line look in place.
            SolidColorBrush solidBrush = new BrushConverter().ConvertFromString(gmapFavoriteRoute.LineColor) as SolidColorBrush;
            if (solidBrush != null)
            {
                currentRouteControl.SetRouteProperties(solidBrush, gmapFavoriteRoute.LineThicknessMiter, gmapFavoriteRoute.LineOpacity);
            }
            xCanvasNormalLayerControls.Children.Add(currentRouteControl);

            // Without a point list the route is left on the canvas with no rect update and nothing
            // selected.
            if (gmapFavoriteRoute.PointLatLngList != null)
            {
                currentRouteControl.UpdateGMapObjectRect();
                SelectRouteObjects(currentRouteControl);
            }

            return true;
        }

        /// <summary>
        /// Takes the unsaved current route off the canvas and releases it; does nothing if there is
        /// none.
        /// </summary>
        public void ClearCurrentRoute()
        {
            if (currentRouteControl != null)
            {
                if (xCanvasNormalLayerControls.Children.Contains(currentRouteControl))
                {
                    xCanvasNormalLayerControls.Children.Remove(currentRouteControl);
                }
                currentRouteControl.Release();
                currentRouteControl = null;
            }
        }

        /// <summary>
        /// Reports whether the favorite point being edited has changed. The index -1 means no point
        /// is being edited: the getter then gives false and the setter does nothing.
        /// </summary>
        public bool IsChangedModifiedPoint
        {
            get
            {
                if (m_nModifiedPointIndex == -1)
                {
                    return false;
                }
                return m_lstFavoritePoint[m_nModifiedPointIndex].m_bModifiedPoint;
            }
            set
            {
                if (m_nModifiedPointIndex != -1)
                {
                    m_lstFavoritePoint[m_nModifiedPointIndex].m_bModifiedPoint = value;
                }
            }
        }
        /// <summary>
        /// Same pattern as IsChangedModifiedPoint for the region being edited, using
        /// m_nModifiedRegionIndex with -1 as "none".
        /// </summary>
        public bool IsChangedModifiedArea
        {
            get
            {
                if (m_nModifiedRegionIndex == -1)
                {
                    return false;
                }
                return m_lstCurrentRegion[m_nModifiedRegionIndex].m_bIsModified;
            }
            set
            {
                if (m_nModifiedRegionIndex != -1)
                {
                    m_lstCurrentRegion[m_nModifiedRegionIndex].m_bIsModified = value;
                }
            }
        }
        /// <summary>
        /// Tracks the modified flag of the current unsaved route; false and a no-op setter when
        /// there is no current route.
        /// </summary>
        public bool IsChangedModifiedRoute
        {
            get
            {
                if (currentRouteControl == null)
                {
                    return false;
                }
                return currentRouteControl.m_bModifyChanged;
            }
            set
            {
                if (currentRouteControl != null)
                {
                    currentRouteControl.m_bModifyChanged = value;
                }
            }
        }
        /// <summary>
        /// Gives an empty string, not null, when there is no current route.
        /// </summary>
        public string GetCurrentRouteID()
        {
            if (currentRouteControl == null)
            {
                return "";
            }
            return currentRouteControl.ID;
        }
        /// <summary>
        /// Adds a saved route parsed from XML to the map. A route whose ID is already in
        /// m_lstRouteCtrl is not loaded again.
        /// </summary>
        public void LoadRoute(string xmlData)
        {
            SelectObject(Rect.Empty);
            GMapFavoriteRoute gmapRouteTemp = GMapFavoriteRoute.ParseXml(xmlData);
            // The parsed route is copied into a new GMapFavoriteRoute with the same ID, name,
            // color, thickness, points and opacity, and null as its last argument.
            GMapFavoriteRoute gmapRoute = new GMapFavoriteRoute(gmapRouteTemp.ID, gmapRouteTemp.Name, gmapRouteTemp.LineColor, gmapRouteTemp.LineThicknessMiter, gmapRouteTemp.PointLatLngList, gmapRouteTemp.LineOpacity, null);

            for (int i = 0; i < m_lstRouteCtrl.Count; i++)
            {
                if (m_lstRouteCtrl[i].ID == gmapRoute.ID)
                {
                    return;
                }
            }
            RouteControl routeControl = new RouteControl(xGMapControl, gmapRoute);
            // If the current unsaved route has the same name as the loaded one, it is removed and
            // released, so the saved copy takes its place on the canvas.
            if (currentRouteControl != null)
            {
                if (currentRouteControl.NameExt == gmapRoute.Name)
                {
                    if (xCanvasNormalLayerControls.Children.Contains(currentRouteControl))
                    {
                        xCanvasNormalLayerControls.Children.Remove(currentRouteControl);
                    }
                    currentRouteControl.Release();
                    currentRouteControl = null;
                }                
            }
            routeControl.CenterLatLng = xGMapControl.Position;
            SolidColorBrush solidBrush = new BrushConverter().ConvertFromString(gmapRoute.LineColor) as SolidColorBrush;
            if (solidBrush != null)
            {
                routeControl.SetRouteProperties(solidBrush, gmapRoute.LineThicknessMiter, gmapRoute.LineOpacity);
            }
            xCanvasNormalLayerControls.Children.Add(routeControl);
            // Loaded routes join m_lstRouteCtrl, which SetRoute searches by ID; this is what makes
            // a later SetRoute with that ID reuse it.
            m_lstRouteCtrl.Add(routeControl);

            if (gmapRoute.PointLatLngList != null)
            {
                routeControl.UpdateGMapObjectRect();
                SelectRouteObjects(routeControl);
            }
            // Marked as saved and left unselected after SelectRouteObjects, so that loading does
            // not leave it selected; a current route that is still there is unselected as well.
            routeControl.m_bSaved = true;
            routeControl.Unselect();
            if (currentRouteControl != null)
            {
                currentRouteControl.Unselect();
            }
        }

        /// <summary>
        /// Stores the home position through the save handler, shows the home marker and redraws it;
        /// the second overload stores a given center and zoom level instead.
        /// </summary>
        public void SetHome()
        {
            saveHandler.SetHome();
            xCanvasHomePosition.Visibility = Visibility.Visible;
            RefreshHomeUI();
        }
        public void SetHome(PointLatLng centerLatLng, int zoomLevel)
        {
            saveHandler.SetHome(centerLatLng, zoomLevel);
            xCanvasHomePosition.Visibility = Visibility.Visible;
            RefreshHomeUI();
        }
        /// <summary>
        /// Loading and saving are passed straight to the load and save handlers, and their success
        /// flag is returned.
        /// </summary>
        public bool Load(string filePath)
        {
            return loadHandler.Load(filePath);
        }
        public bool Load_Notice()
        {
            return loadHandler.Load_Notice();
        }
        public bool Save(string filePath)
        {
            return saveHandler.Save(filePath);
        }
        public bool SaveEmpty(string filePath)
        {
            return saveHandler.SaveEmpty(filePath);
        }
        /// <summary>
        /// Moves the map to the stored home. When the load handler reports that there is no home,
        /// the marker is hidden; otherwise it is shown and placed.
        /// </summary>
        public void GoHome()
        {
            bool bHome = loadHandler.GoHome();
            if (!bHome)
            {
                xCanvasHomePosition.Visibility = Visibility.Collapsed;
            }
            else
            {
                xCanvasHomePosition.Visibility = Visibility.Visible;
                RefreshHomeUI();
            }
        }
        /// <summary>
        /// Asks for confirmation first and only hides the marker and removes the stored home on OK.
        /// </summary>
        public void RemoveHome()
        {
            // The language text can hold a literal backslash-n pair; Replace turns it into a real
            // line break for the message box.
            if (MessageBox.Show(CommonLanguage.GetText("IDS_CMS_CONFIRM_DELETE_HOME").Replace("\\n", "\n"), "Caution", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                xCanvasHomePosition.Visibility = Visibility.Collapsed;
                saveHandler.RemoveHome();
            }
        }

        #region == event handler ==
        /// <summary>
        /// Messenger commands for going home and removing the home position reuse the public
        /// methods, so they behave the same as direct calls.
        /// </summary>
        private void Instance_eCommandGMapGoHome(object sender, EventArgs e)
        {
            GoHome();
        }

        private void Instance_eCommandRemoveHomePosition(object sender, EventArgs e)
        {
            RemoveHome();
        }
        #endregion

        /// <summary>
        /// Sets the cached home point, so RefreshHomeUI draws it without asking the load handler.
        /// </summary>
        public void RememberHomePosition(PointLatLng homePointLatLng)
        {
            rememberedHomePointLatLng = homePointLatLng;
            isRememberHomePointLatLng = true;
            RefreshHomeUI();
        }
        /// <summary>
        /// Places the home marker so that its center sits on the home point. The point comes from
        /// the load handler only while nothing is cached; after that the cached value is used.
        /// </summary>
        private void RefreshHomeUI()
        {
            if (!isRememberHomePointLatLng)
            {
                //계속 DB접속하고 있을 필요 없으니 처음만 그리고 그 다음에는 Cache된 위치 사용하도록한다.
                rememberedHomePointLatLng = loadHandler.GetHomePosition();
                isRememberHomePointLatLng = true;
            }

            // The point is converted to canvas coordinates at the current map view, so this has to
            // run again after the map moves or zooms to keep the marker in place.
            Point pt = xGMapControl.FromLatLngToLocal(rememberedHomePointLatLng);
            // Half the marker size is subtracted to center it: a local point of (200,150) and a 32
            // by 32 marker give Left 184 and Top 134.
            Canvas.SetLeft(xHomeControl, pt.X - (xHomeControl.Width / 2));
            Canvas.SetTop(xHomeControl, pt.Y - (xHomeControl.Height / 2));
        }

        /// <summary>
        /// Starts a new distance measurement: any existing distance control is removed and released
        /// first, so at most one is shown, and the selection is cleared before the new control is
        /// put on the canvas.
        /// </summary>
        public void SetDistance(GMapDistance gmapDistance)
        {
            if (currentDistanceControl != null)
            {
                if (xCanvasNormalLayerControls.Children.Contains(currentDistanceControl))
                {
                    xCanvasNormalLayerControls.Children.Remove(currentDistanceControl);
                }
                currentDistanceControl.Release();
                currentDistanceControl = null;
            }
            SelectObject(Rect.Empty);

            currentDistanceControl = new DistanceControl(xGMapControl, gmapDistance);
            // The new control is given the map's current center position.
            currentDistanceControl.CenterLatLng = xGMapControl.Position;
            xCanvasNormalLayerControls.Children.Add(currentDistanceControl);
        }

        /// <summary>
        /// True when a building layer is currently open, read from CurrentBuildingLayerControl.
        /// </summary>
        public bool IsExistSelectedBuilding()
        {
            if (CurrentBuildingLayerControl == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// True when a floor of the open building is currently selected.
        /// </summary>
        public bool IsExistSelectedFloor()
        {
            if (CurrentFloorLayerControl == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Checks the floors of the currently open building for the name, ignoring case.
        /// </summary>
        public bool IsExistFloor(string floorName)
        {
            List<FloorLayerControl> lstFloor = CurrentBuildingLayerControl.GetFloorControlList();
            for (int i = 0; i < lstFloor.Count; i++)
            {
                if (lstFloor[i].NameExt.ToUpper() == floorName.ToUpper())
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Checks all building layers for the name, ignoring case.
        /// </summary>
        public bool IsExistBuilding(string buildingName)
        {
            List<BuildingLayerControl> lstBuilding = BuildingLayerControlList;
            for (int i = 0; i < lstBuilding.Count; i++)
            {
                if (lstBuilding[i].NameExt.ToUpper() == buildingName.ToUpper())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gives the first name "F" plus a number, counting from 1, that no floor of the open
        /// building uses, ignoring case; with floors "F1" and "f2" it tries F1 and F2, finds both
        /// taken and returns "F3". An empty string means no building is open.
        /// </summary>
        public string GetUniqueFloorName()
        {
            if (CurrentBuildingLayerControl == null)
            {
                return string.Empty;
            }

            List<FloorLayerControl> lstFloor = CurrentBuildingLayerControl.GetFloorControlList();
            int floorNum = 0;
            string floorName;
            bool isExist;
            do
            {
                floorNum++;
                floorName = "F" + floorNum;
                isExist = false;
                for (int i = 0; i < lstFloor.Count; i++)
                {
                    if (lstFloor[i].NameExt.ToUpper() == floorName.ToUpper())
                    {
                        isExist = true;
                        break;
                    }
                }
            } while (isExist);

            return floorName;
        }

        /// <summary>
        /// The first free "Building" plus number among the building layers' names, as made by
        /// GetUniqueName.
        /// </summary>
        public string GetUniqueBuildingLayerName()
        {
            return GetUniqueName("Building", BuildingLayerControlList.ConvertAll(x => x.NameExt));
        }

        /// <summary>
        /// The first free "Line" plus number among the names of all polygon controls.
        /// </summary>
        public string GetUniqueLineName()
        {
            return GetUniqueName("Line", TotalGMapObjectControlList.FindAll(x => x is PolygonControl).ConvertAll(x => x.NameExt));
        }

        /// <summary>
        /// 이름 목록에 없는 첫 번째 prefix + 번호 (대소문자 무시)
        /// </summary>
        private string GetUniqueName(string prefix, List<string> lstName)
        {
            // Counts up from 1 until the name is not in the list: with "Line1" and "LINE2"
            // present, Line1 and Line2 are taken and "Line3" is returned. An empty list gives
            // prefix plus 1.
            int num = 0;
            string name;
            do
            {
                num++;
                name = prefix + num;
            } while (lstName.Exists(x => x.ToUpper() == name.ToUpper()));

            return name;
        }
        /// <summary>
        /// Names of the open building's floors in list order; an empty list when no building is
        /// open.
        /// </summary>
        public List<string> GetCurrentBuildingFloorNameList()
        {
            if (CurrentBuildingLayerControl == null)
            {
                return new List<string>();
            }

            List<FloorLayerControl> lstFloor = CurrentBuildingLayerControl.GetFloorControlList();
            List<string> lstStr = new List<string>();
            for (int i = 0; i < lstFloor.Count; i++)
            {
                lstStr.Add(lstFloor[i].NameExt);
            }
            return lstStr;
        }

        /// <summary>
        /// Collects the names of all icon controls, as used by the name checks; duplicates are
        /// kept.
        /// </summary>
        public List<string> GetExistIconNameList()
        {
            List<string> lstExistIconNames = new List<string>();
            List<GMapObjectControl> lstControls = TotalGMapObjectControlList;
            for (int i = 0; i < lstControls.Count; i++)
            {
                if (lstControls[i] is IconControl)
                {
                    lstExistIconNames.Add(lstControls[i].NameExt);
                }
            }
            return lstExistIconNames;
        }

        /// <summary>
        /// Collects the names of all polygon controls in the same way.
        /// </summary>
        public List<string> GetExistPolygonNameList()
        {
            List<string> lstExistPolygonNames = new List<string>();
            List<GMapObjectControl> lstControls = TotalGMapObjectControlList;
            for (int i = 0; i < lstControls.Count; i++)
            {
                if (lstControls[i] is PolygonControl)
                {
                    lstExistPolygonNames.Add(lstControls[i].NameExt);
                }
            }
            return lstExistPolygonNames;
        }

        /// <summary>
        /// Shows a favorite region parsed from XML. XML that parses to null is ignored. Every
        /// region control with the same ID, ignoring case, is shown; a new region is created only
        /// when none exists.
        /// </summary>
        public void ShowRegion(string xmlData)
        {
            GMapFavoriteRegion gmapObject = GMapFavoriteRegion.ParseXml(xmlData);
            if (gmapObject == null)
            {
                return;
            }

            string id = gmapObject.ID;
            string name = gmapObject.Name;
            bool bExist = false;
            List<RegionControl> lstRegionControl = RegionControlList;
            for (int i = 0; i < lstRegionControl.Count; i++)
            {
                if (lstRegionControl[i].ID.ToUpper() == id.ToUpper())
                {
                    lstRegionControl[i].Show();
                    bExist = true;
                }
            }

            if (!bExist)
            {
                CreateRegion(gmapObject);
            }
        }

        /// <summary>
        /// Hides every region control whose ID matches, ignoring case; an unknown ID changes
        /// nothing.
        /// </summary>
        public void HideRegion(string id)
        {
            List<RegionControl> lstRegionControl = RegionControlList;
            for (int i = 0; i < lstRegionControl.Count; i++)
            {
                if (lstRegionControl[i].ID.ToUpper() == id.ToUpper())
                {
                    lstRegionControl[i].Hide();
                }
            }
        }

        /// <summary>
        /// Sets the background image file name of the selected floor; nothing happens when no floor
        /// is selected.
        /// </summary>
        public void AddFloorImage(string floorImageName)
        {
            if (currentFloorLayerControl == null)
            {
                return;
            }
            currentFloorLayerControl.BackImageFileNameExtOnly = floorImageName;
        }

        /// <summary>
        /// Clears the file name in the floor's model and the shown image source, so the picture
        /// disappears at once.
        /// </summary>
        public void RemoveFloorImage()
        {
            if (currentFloorLayerControl == null)
            {
                return;
            }
            ((Model.Layers.GMapFloorLayer)currentFloorLayerControl.GMapObject).BackImageFileNameExtOnly = string.Empty;
            currentFloorLayerControl.xBackgroundImage.Source = null;
        }

        /// <summary>
        /// Locking the floor layer keeps its background image in place; the unlock method below
        /// reverses this.
        /// </summary>
        public void LockFloorImage()
        {
            if (currentFloorLayerControl == null)
            {
                return;
            }
            currentFloorLayerControl.IsLocked = true;

        }

        public void UnlockFloorImage()
        {
            if (currentFloorLayerControl == null)
            {
                return;
            }
            currentFloorLayerControl.IsLocked = false;
        }

        /// <summary>
        /// Final teardown of the control. Clear runs first, while the layers and handlers still
        /// exist, then each handler attached elsewhere in the class is detached.
        /// </summary>
        public void Release()
        {
            Clear();

            // Handlers are removed with new delegate instances; C# matches them to the attached
            // ones by target and method, so this removes the original subscriptions.
            xCanvasControlsRoot.SizeChanged -= new SizeChangedEventHandler(xCanvasControlsRoot_SizeChanged);
            xCanvasSpecial.SizeChanged -= new SizeChangedEventHandler(xCanvasSpecial_SizeChanged);

            GMapMessenger.Instance.eGMapObjectSelectionChanged -= new System.EventHandler<GMapObjectSelectionChangedEventArgs>(Instance_eGMapObjectSelectionChanged);
            GMapMessenger.Instance.eClearGMapObjectSelection -= new System.EventHandler<System.EventArgs>(Instance_eClearGMapObjectSelection);
            GMapMessenger.Instance.eCommandChangeGMapObjectVisible -= new System.EventHandler<GMapObjectVisibleChangedEventArgs>(Instance_eCommandChangeGMapObjectVisible);
            GMapMessenger.Instance.eGMapBuildingControlRemoved -= new System.EventHandler<GMapBuildingControlRemovedEventArgs>(Instance_eGMapBuildingControlRemoved);
            GMapMessenger.Instance.eCommandChangeFloorLayer -= new System.EventHandler<GMapChangeFloorLayerEventArgs>(Instance_eCommandChangeFloorLayer);

            GMapMessenger.Instance.eGMapFavoriteRegionChanged -= new System.EventHandler<GMapObjectControlEventArgs>(Instance_eGMapFavoriteRegionChanged);
            GMapMessenger.Instance.eCommandRemoveGMapRegion -= new System.EventHandler<GMapObjectControlEventArgs>(Instance_eCommandRemoveGMapRegion);
            GMapMessenger.Instance.eCommandSaveGMapRegion -= new System.EventHandler<GMapObjectControlEventArgs>(Instance_eCommandSaveGMapRegion);
            GMapMessenger.Instance.eCommandGMapRegionShowCamera -= new System.EventHandler<System.EventArgs>(Instance_eCommandGMapRegionShowCamera);
            GMapMessenger.Instance.eCommandGMapGoHome -= new System.EventHandler<System.EventArgs>(Instance_eCommandGMapGoHome);
            GMapMessenger.Instance.eCommandRemoveHomePosition -= new System.EventHandler<System.EventArgs>(Instance_eCommandRemoveHomePosition);
            GMapMessenger.Instance.eCommandGMapControlClicked -= new System.EventHandler<System.EventArgs>(Instance_eCommandGMapControlClicked);

            xGridMain.MouseLeftButtonDown -= new MouseButtonEventHandler(xGridMain_MouseLeftButtonDown);
            xGridMain.MouseMove -= new MouseEventHandler(xGridMain_MouseMove);
            xGridMain.MouseLeftButtonUp -= new MouseButtonEventHandler(xGridMain_MouseLeftButtonUp);

            this.MouseRightButtonUp -= new MouseButtonEventHandler(GMapContainerControl_MouseRightButtonUp);
            this.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(GMapContainerControl_PreviewMouseLeftButtonDown);
            this.PreviewMouseRightButtonDown -= new MouseButtonEventHandler(GMapContainerControl_PreviewMouseRightButtonDown);

            GMapEnvironment.eGMapEnvironmentChanged -= new System.EventHandler<GMapEnvironmentChangedEventArgs>(GMapEnvironment_eGMapEnvironmentChanged);

            xContextMenu.Opened -= new RoutedEventHandler(ContextMenu_Opened);
            this.ContextMenu = xContextMenu;
            xMenuItemRemovePoint.Click -= new RoutedEventHandler(xMenuItemRemovePoint_Click);
            xMenuItemSaveRoute.Click -= new RoutedEventHandler(xMenuItemSaveRoute_Click);
            xMenuItemRemoveSelectedRoutePoints.Click -= new RoutedEventHandler(xMenuItemRemoveSelectedRoutePoints_Click);
            xMenuItemShowCamera.Click -= new RoutedEventHandler(xMenuItemShowCamera_Click);
            xMenuItemCancelSelection.Click -= new RoutedEventHandler(xMenuItemCancelSelection_Click);
            xMenuItemRouteModifiedCanceled.Click -= new RoutedEventHandler(xMenuItemRouteModifiedCanceled_Click);
            xMenuItemRouteModifiedFinished.Click -= new RoutedEventHandler(xMenuItemRouteModifiedFinished_Click);
            xMenuItemLineSave.Click -= new RoutedEventHandler(xMenuItemLineSave_Click);
            xMenuItemLineModify.Click -= new RoutedEventHandler(xMenuItemLineModify_Click);
            xMenuItemLineModifiedFinished.Click -= new RoutedEventHandler(xMenuItemLineModifiedFinished_Click);
            xMenuItemLineModifiedCanceled.Click -= new RoutedEventHandler(xMenuItemLineModifiedCanceled_Click);
            xMenuItemLineSelectedPointDelete.Click -= new RoutedEventHandler(xMenuItemLineSelectedPointDelete_Click);
            xMenuItemLineDelete.Click -= new RoutedEventHandler(xMenuItemLineDelete_Click);
            xMenuItemInstantPlayer.Click -= new RoutedEventHandler(xMenuItemInstantPlayer_Click);
            xMenuItemSelectMode.Click -= new RoutedEventHandler(xMenuItemSelectMode_Click);
            xMenuItemMeasureDistance.Click -= new RoutedEventHandler(xMenuItemMeasureDistance_Click);
            xMenuItemAlarmTracking.Click -= new RoutedEventHandler(xMenuItemAlarmTracking_Click);
            xMenuItemEventClear.Click -= new RoutedEventHandler(xMenuItemEventClear_Click);
            xMenuItemRefreshMap.Click -= new RoutedEventHandler(xMenuItemRefreshMap_Click);
            xMenuItemCapture.Click -= new RoutedEventHandler(xMenuItemCapture_Click);

            xMenuItemPrint.Click -= new RoutedEventHandler(xMenuItemPrint_Click);
            xMenuItemGoHome.Click -= new RoutedEventHandler(xMenuItemGoHome_Click);

            xGridSetHome.MouseLeftButtonDown -= new MouseButtonEventHandler(xGridSetHome_MouseLeftButtonDown);
            xGridGoHome.MouseLeftButtonDown -= new MouseButtonEventHandler(xGridGoHome_MouseLeftButtonDown);
            xButtonCloseBuilding.Click -= new RoutedEventHandler(xButtonCloseBuilding_Click);
            xButtonMapProviderChangeRoadMap.Click -= new RoutedEventHandler(xButtonMapProviderChangeRoadMap_Click);
            xButtonMapProviderChangeSatellite.Click -= new RoutedEventHandler(xButtonMapProviderChangeSatellite_Click);
            xButtonSearch.Click -= new RoutedEventHandler(xButtonSearch_Click);
            xGMapControl.eMapUpdated -= new System.EventHandler<System.EventArgs>(xGMapControl_eMapUpdated);
            xGMapControl.eTileLoadCompleted -= new System.EventHandler<System.EventArgs>(xGMapControl_eTileLoadCompleted);
            xCanvasMap.SizeChanged -= new SizeChangedEventHandler(xCanvasMap_SizeChanged);
            GMapMessenger.Instance.eGMapMouseHandle -= new System.EventHandler<System.EventArgs>(Instance_eGMapMouseHandle);

            // The child controls are released before the map control is taken off its canvas and
            // disposed.
            xGMapControllerControl.Release();
            xGMapFloorListControl.Release();

            xCanvasMap.Children.Remove(xGMapControl);
            xGMapControl.Dispose();

            CommonLanguage = null;
            loadHandler = null;
            saveHandler = null;
            // The move and resize handler is released before it is dropped; the other handlers and
            // the menu items are only set to null.
            if (moveResizeHandler != null)
            {
                moveResizeHandler.Release();
                moveResizeHandler = null;
            }
            contextMenuHandler = null;
            xContextMenu = null;
            xMenuItemRemovePoint = null;
            xSeparatorPoint = null;
            xMenuItemSaveRoute = null;
            xMenuItemRemoveSelectedRoutePoints = null;
            xSeparatorRoute = null;
            xMenuItemShowCamera = null;
            xMenuItemCancelSelection = null;
            xMenuItemRouteModifiedFinished = null;
            xMenuItemRouteModifiedCanceled = null;
            xMenuItemLineSave = null;
            xMenuItemLineModify = null;
            xMenuItemLineModifiedFinished = null;
            xMenuItemLineModifiedCanceled = null;
            xMenuItemLineSelectedPointDelete = null;
            xMenuItemLineDelete = null;
            xMenuItemSelectMode = null;
            xMenuItemMeasureDistance = null;
            xMenuItemAlarmTracking = null;
            xMenuItemEventClear = null;
            xMenuItemRefreshMap = null;
            xMenuItemCapture = null;
            xMenuItemPrint = null;
            xMenuItemGoHome = null;
            xMenuItemInstantPlayer = null;
        }

        /// <summary>
        /// Empties the map: forgets the current normal layer, releases every normal and building
        /// layer, clears both canvases and the route, distance and region state, and tells
        /// listeners through the messenger.
        /// </summary>
        public void Clear()
        {
            currentNormalLayerID = string.Empty;
            currentNormalLayerControl = null;
            // Both loops walk from the last index down, which keeps them correct even if Release
            // takes the control out of its list.
            for (int i = NormalLayerControlList.Count; i > 0; i--)
            {
                NormalLayerControlList[i - 1].Release();
            }
            for (int i = BuildingLayerControlList.Count; i > 0; i--)
            {
                BuildingLayerControlList[i - 1].Release();
            }
            // The canvases are cleared after the layers are released, so that no released layer
            // stays on screen.
            xCanvasNormalLayerControls.Children.Clear();
            xCanvasBuildingLayerControls.Children.Clear();
            ClearRoute();
            ClearDistance();
            ClearRegion();

            DisposeXScreen();
            m_lstFavoritePoint.Clear();
            GMapMessenger.Instance.NotifyGMapObjectCleared();
        }

        /// <summary>
        /// Unselects every available object control and, for camera icons, their linked camera
        /// views; null entries are skipped.
        /// </summary>
        public void UnselectAll()
        {
            List<GMapObjectControl> lstControls = GetAllAvailableGMapObjectList();
            for (int i = 0; i < lstControls.Count; i++)
            {
                GMapObjectControl objControl = lstControls[i];
                if (objControl != null)
                {
                    objControl.Unselect();
                    if (objControl is CameraIconControl)
                    {
                        (objControl as CameraIconControl).CameraViewControl.Unselect();
                    }
                }
            }
        }

        /// <summary>
        /// Selects each object whose local rect intersects the given rect, adding to the current
        /// selection without unselecting the others. For a camera control left unselected, the
        /// linked view of a camera icon is unselected too, so the two do not stay out of step.
        /// </summary>
        private void ForceSelectObject(Rect rect)
        {
            List<GMapObjectControl> lstControls = GetAllAvailableGMapObjectList();
            for (int i = 0; i < lstControls.Count; i++)
            {
                GMapObjectControl objControl = lstControls[i];
                if (objControl != null)
                {
                    Rect objRect = objControl.GetLocalRect();
                    if (rect.IntersectsWith(objRect))
                    {
                        objControl.Select();
                    }
                    if (objControl.GMapObjectType == GMapObjectType.Camera && !objControl.IsSelected)
                    {
                        if (objControl is CameraIconControl)
                        {
                            (objControl as CameraIconControl).CameraViewControl.Unselect();
                        }
                    }
                }
            }
        }
    }
}
