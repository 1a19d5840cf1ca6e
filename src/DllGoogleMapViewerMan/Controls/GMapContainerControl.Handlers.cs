/*
 * Handles the map container's user interaction and messenger events: context-menu actions for
 * polygon lines, routes and selection; resizing of the map, layer canvases and region controls;
 * map-type and home buttons; keyboard input; and adding, loading, saving and removing map objects,
 * favorite points and favorite regions. A new object goes through an AddGMapObject overload, which
 * checks the current layer for the same ID, then through GMapFactory, and then
 * GMapObjectControlCreated places it and notifies the messenger. GMapEditMode and the current
 * normal, building and floor layer fields decide where objects are placed and searched.
 * InitGMapControl wires the map events, and the first tile-load completion sets the zoom, goes
 * home and loads the saved layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DllGoogleMapViewerMan.Model;
using System.Xml;
using System.Windows.Threading;
using System.IO;
using DllGoogleMapViewerMan.Common;
using LogLib;
using DllGoogleMapViewerMan.Controls.LayerControls;
using System.Windows.Input;
using DllGoogleMapViewerMan.Util;
using DllGoogleMapViewerMan.EventArguments;
namespace DllGoogleMapViewerMan.Controls
{
    public partial class GMapContainerControl : UserControl
    {
        #region Menu Event
        #region LINE MENU

        #region xMenuItemLineModifiedFinished_Click
        /// <summary>
        /// Ends polygon editing started by xMenuItemLineModify_Click. It clears both modify flags,
        /// locks and unselects the control, writes it back into m_lstPolygonControl over the entry
        /// with the same ID, and returns the mouse to panning. If no entry has that ID, the list is
        /// left unchanged and the edited control is not added.
        /// </summary>
        private void xMenuItemLineModifiedFinished_Click(object sender, RoutedEventArgs e)
        {
            currentPolygonControl.m_bModify = false;
            currentPolygonControl.m_bModifyChanged = false;
            currentPolygonControl.IsLocked = true;
            currentPolygonControl.Unselect();

            // 새로 수정된 Polgon으로 변경해 준다 
            for (int i = 0; i < m_lstPolygonControl.Count; i++)
            {
                if (m_lstPolygonControl[i].ID == currentPolygonControl.ID)
                {
                    // Replaces the entry at its index so list order is kept. The loop stops at the
                    // first ID match, so any later entry with the same ID is not touched.
                    m_lstPolygonControl[i] = currentPolygonControl;
                    break;
                }
            }

            // 원래 상태로 돌려놓기 
            GMapMouseOperation = GMapMouseOperation.MapPanning;
        }
        #endregion // xMenuItemLineModifiedFinished_Click
        #region xMenuItemLineModify_Click
        /// <summary>
        /// Takes a snapshot of each point's center and bound coordinates before editing is enabled,
        /// so the shape from before the edit can be restored later. Both revert lists are cleared
        /// first so an older snapshot never mixes with this one. They stay index-aligned with
        /// m_lstpointControl.
        /// </summary>
        private void xMenuItemLineModify_Click(object sender, RoutedEventArgs e)
        {
            // 원복 정보를 생성한다
            m_polygonCtrlRevertCenterPointlist.Clear();
            m_polygonCtrlRevertBoundPointlist.Clear();
            for (int i = 0; i < currentPolygonControl.m_lstpointControl.Count; i++)
            {
                m_polygonCtrlRevertCenterPointlist.Add(currentPolygonControl.m_lstpointControl[i].CenterLatLng);
                m_polygonCtrlRevertBoundPointlist.Add(currentPolygonControl.m_lstpointControl[i].BoundLatLng);
            }
            // Unlocking the polygon and switching to AddPolygon lets mouse input reach the
            // polygon's points for editing.
            currentPolygonControl.m_bModify = true;
            currentPolygonControl.IsLocked = false;
            GMapMouseOperation = GMapMouseOperation.AddPolygon;
        }
        #endregion // xMenuItemLineModify_Click
        #region xMenuItemLineSave_Click
        /// <summary>
        /// Marks the polygon being drawn as saved, unselects it and appends it to
        /// m_lstPolygonControl. It then drops the current reference, so a later line action needs
        /// another current polygon. Unlike the finish handler, this appends without looking for an
        /// entry with the same ID.
        /// </summary>
        private void xMenuItemLineSave_Click(object sender, RoutedEventArgs e)
        {
            currentPolygonControl.m_bSaved = true;
            currentPolygonControl.Unselect();
            m_lstPolygonControl.Add(currentPolygonControl);
            currentPolygonControl = null;
            GMapMouseOperation = GMapMouseOperation.MapPanning;
        }
        #endregion // xMenuItemLineSave_Click

        #endregion // LINE MENU

        #region ROUTE MENU
        #region xMenuItemRouteModifiedFinished_Click
        private void xMenuItemRouteModifiedFinished_Click(object sender, RoutedEventArgs e)
        {
            // Route finish and cancel do no local work; they only publish the current route
            // control through the messenger so that subscribers can act on it.
            GMapMessenger.Instance.NotifyGMapModifyRouteCompleted(currentRouteControl, true);
        }
        #endregion // xMenuItemRouteModifiedFinished_Click
        #region xMenuItemRouteModifiedCanceled_Click
        private void xMenuItemRouteModifiedCanceled_Click(object sender, RoutedEventArgs e)
        {
            GMapMessenger.Instance.NotifyGMapRouteManagement(currentRouteControl, GMapRouteControlManagementEventArgs.RouteControlType.MODIFY_CANCEL, true);
        }
        #endregion // xMenuItemRouteModifiedCanceled_Click
        #endregion // ROUTE MENU
        #region xMenuItemCancelSelection_Click
        private void xMenuItemCancelSelection_Click(object sender, RoutedEventArgs e)
        {
            // Clears ordinary object selection and favorite-point selection, which are kept
            // separately.
            UnselectAll();
            UnselectFavorite();
        }
        #endregion // xMenuItemCancelSelection_Click
        #endregion // Menu Event

        #region GMapContainerControl_PreviewMouseMove
        private void GMapContainerControl_PreviewMouseMove(object sender, MouseEventArgs e)
        {
        }
        #endregion // GMapContainerControl_PreviewMouseMove

        #region Event Listener
        private void Instance_eCommandGMapRegionShowCamera(object sender, EventArgs e)
        {
            // Messenger command that sends the currently selected cameras to the wall display.
            ShowSelectedCamerasToWall();
        }
        #region Instance_eCommandSaveGMapRegion
        private void Instance_eCommandSaveGMapRegion(object sender, GMapObjectControlEventArgs e)
        {
            SaveRegion(e.GMapObjectControl);
        }
        #endregion // Instance_eCommandSaveGMapRegion
        #region Instance_eCommandRemoveGMapRegion
        private void Instance_eCommandRemoveGMapRegion(object sender, GMapObjectControlEventArgs e)
        {
            // Only RegionControl instances are handled. Each is released before it is taken off
            // the special canvas; other control types are ignored.
            if (e.GMapObjectControl is RegionControl)
            {
                (e.GMapObjectControl as RegionControl).Release();
                xCanvasSpecial.Children.Remove(e.GMapObjectControl as RegionControl);
            }
        }
        #endregion // Instance_eCommandRemoveGMapRegion
        /// <summary>
        /// Keeps every region control the same size as xCanvasSpecial so that region drawing covers
        /// the whole map area after a resize.
        /// </summary>
        private void xCanvasSpecial_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            List<RegionControl> lstRegion = this.RegionControlList;
            for (int i = 0; i < lstRegion.Count; i++)
            {
                lstRegion[i].Width = xCanvasSpecial.ActualWidth;
                lstRegion[i].Height = xCanvasSpecial.ActualHeight;
            }
        }
        #endregion // Event Listener

        #region xButtonSearch_Click
        private void xButtonSearch_Click(object sender, RoutedEventArgs e)
        {
            // Opens the search view modally on the current map control. ShowDialog blocks until
            // the view closes, and the view is released after that.
            View.GMapSearchView dlg = new View.GMapSearchView(this.xGMapControl);
            dlg.ShowDialog();
            dlg.Release();
            dlg = null;
        }
        #endregion // xButtonSearch_Click

        #region xCanvasControlsRoot_SizeChanged
        /// <summary>
        /// Stretches each child canvas, then each normal layer, then each building layer to the
        /// root canvas's actual size. If a lookup returns null, the method ends there and the
        /// groups after it keep their old size.
        /// </summary>
        private void xCanvasControlsRoot_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Console.WriteLine("xCanvasControlsRoot_SizeChanged");
            List<Canvas> lstCanvas = GMapLayerUtil.GetAllChildCanvas(xCanvasControlsRoot);
            if (lstCanvas == null)
            {
                return;
            }
            for (int i = 0; i < lstCanvas.Count; i++)
            {
                if (lstCanvas[i] != null)
                {
                    lstCanvas[i].Width = xCanvasControlsRoot.ActualWidth;
                    lstCanvas[i].Height = xCanvasControlsRoot.ActualHeight;
                }
            }

            List<NormalLayerControl> lstNormalLayer = GMapLayerUtil.GetAllChildNormalLayerControl(xCanvasNormalLayerControls);
            if (lstNormalLayer == null)
            {
                return;
            }
            for (int i = 0; i < lstNormalLayer.Count; i++)
            {
                lstNormalLayer[i].Width = xCanvasControlsRoot.ActualWidth;
                lstNormalLayer[i].Height = xCanvasControlsRoot.ActualHeight;
            }

            List<BuildingLayerControl> lstBuilding = GMapLayerUtil.GetAllChildBuildingLayerControl(xCanvasBuildingLayerControls);
            if (lstBuilding == null)
            {
                return;
            }
            for (int i = 0; i < lstBuilding.Count; i++)
            {
                lstBuilding[i].Width = xCanvasControlsRoot.ActualWidth;
                lstBuilding[i].Height = xCanvasControlsRoot.ActualHeight;
            }
        }
        #endregion // xCanvasControlsRoot_SizeChanged

        #region xButtonCloseBuilding_Click
        private void xButtonCloseBuilding_Click(object sender, RoutedEventArgs e)
        {
            ChangeNormalLayerEditMode();
        }
        #endregion // xButtonCloseBuilding_Click

        #region xButtonAddFloorLayer_Click
        private void xButtonAddFloorLayer_Click(object sender, RoutedEventArgs e)
        {
        }
        #endregion // xButtonAddFloorLayer_Click

        #region ChangeObjectName
        /// <summary>
        /// Renames the object found by ID. Icons also show the new name as their text. An unknown
        /// ID does nothing.
        /// </summary>
        public void ChangeObjectName(string objectID, string objectName)
        {
            GMapObjectControl control = Find(objectID);
            if (control != null)
            {
                control.NameExt = objectName;
                if (control.GMapObjectType == GMapObjectType.Icon)
                {
                    ((IconControl)control).Text = objectName;
                }
            }
        }
        #endregion // ChangeObjectName

        #region GetUniqueFloorLayerName
        /// <summary>
        /// Finds the first name in the series "F1", "F2", ... that no floor of the current building
        /// uses, ignoring case. For example, floors named "f1" and "F3" take iIndex through 1
        /// (taken) and 2 (free), so the result is "F2". With no current building, "Floor1" is
        /// returned without any check.
        /// </summary>
        private string GetUniqueFloorLayerName()
        {
            if (currentBuildingLayerControl == null)
            {
                return "Floor1";
            }

            int iIndex = 0;
            List<FloorLayerControl> lstFloors = currentBuildingLayerControl.GetFloorControlList();

            String strFloorName;
            bool bSameName;
            do
            {
                iIndex++;
                strFloorName = "F" + iIndex.ToString();
                bSameName = false;
                for (int i = 0; i < lstFloors.Count; i++)
                {
                    if (lstFloors[i].NameExt.ToUpper() == strFloorName.ToUpper())
                    {
                        bSameName = true;
                        break;
                    }
                }
            } while (bSameName);
            return strFloorName;
        }
        #endregion // GetUniqueFloorLayerName

        #region xButtonSetFloorImage_Click
        /// <summary>
        /// Lets the user pick a background image for the current floor and does nothing if there is
        /// no current floor. A file from outside GMapImagePath is first copied into that folder
        /// under a unique name from GetUniqueImageFilePath. Only the file name, not the full path,
        /// is stored on the floor.
        /// </summary>
        private void xButtonSetFloorImage_Click(object sender, RoutedEventArgs e)
        {
            if (currentFloorLayerControl == null)
            {
                return;
            }
            string strDefaultPath = GMapConstSet.GMapImagePath;
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            dlg.Title = "Set Floor Image";
            dlg.FileName = "*.jpg;*.png;*.bmp";
            dlg.Filter = "image Files (*.jpg;*.png;*.bmp)|*.jpg;*.png;*.bmp";
            dlg.InitialDirectory = strDefaultPath;
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (System.IO.File.Exists(dlg.FileName) == false)
                {
                    System.Windows.MessageBox.Show(CommonLanguage.GetText("IDS_CMS_FILE_NOT_FOUND"));
                    return;
                }
                string strFilePath = dlg.FileName;

                string strDirectory = System.IO.Path.GetDirectoryName(strFilePath);
                string strExt = System.IO.Path.GetExtension(strFilePath);
                string strNameOnly = System.IO.Path.GetFileNameWithoutExtension(strFilePath);
                string strNameToApply = System.IO.Path.GetFileName(strFilePath);
                // The folder test adds a trailing backslash and upper-cases both sides. For
                // example, a file in "C:\Img" with GMapImagePath "c:\img\" counts as the same
                // folder, so nothing is copied. A GMapImagePath without a trailing backslash never
                // matches, and every pick is then copied.
                if ((strDirectory + "\\").ToUpper() != GMapConstSet.GMapImagePath.ToUpper())
                {
                    string strNewPath = GMapConstSet.GetUniqueImageFilePath(strNameOnly, strExt);
                    System.IO.File.Copy(strFilePath, strNewPath);
                    strNameToApply = System.IO.Path.GetFileName(strNewPath);
                }

                // Setting this property is the only step that applies the image; the floor control
                // works from the file name alone.
                currentFloorLayerControl.BackImageFileNameExtOnly = strNameToApply;
            }
        }
        #endregion // xButtonSetFloorImage_Click

        #region GoogleMap Type Change relative
        #region xButtonMapProviderChangeRoadMap_Click
        private void xButtonMapProviderChangeRoadMap_Click(object sender, RoutedEventArgs e)
        {
            // The two map-type buttons swap: the chosen type's button is hidden and the other one
            // is shown, so only the type not in use is offered.
            ChangeGoogleMapType(GoogleMapType.RoadMap);
            xButtonMapProviderChangeRoadMap.Visibility = Visibility.Collapsed;
            xButtonMapProviderChangeSatellite.Visibility = Visibility.Visible;
        }
        #endregion // xButtonMapProviderChangeRoadMap_Click
        #region xButtonMapProviderChangeSatellite_Click
        private void xButtonMapProviderChangeSatellite_Click(object sender, RoutedEventArgs e)
        {
            ChangeGoogleMapType(GoogleMapType.Satellite);
            xButtonMapProviderChangeRoadMap.Visibility = Visibility.Visible;
            xButtonMapProviderChangeSatellite.Visibility = Visibility.Collapsed;
        }
        #endregion // xButtonMapProviderChangeSatellite_Click
        #endregion // GoogleMap Type Change releation

        #region Home Control
        #region xGridSetHome_MouseLeftButtonDown
        private void xGridSetHome_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Stores the current map view as home.
            SetHome();
        }
        #endregion // xGridSetHome_MouseLeftButtonDown
        #region xGridGoHome_MouseLeftButtonDown
        private void xGridGoHome_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Moves the map back to the stored home view.
            GoHome();
        }
        #endregion // xGridGoHome_MouseLeftButtonDown
        #endregion // Home Control
        #region GoogleMap Control handling
        #region InitGMapControl
        /// <summary>
        /// Builds the map control, sizes it to xCanvasMap and adds it to that canvas. It then wires
        /// the map-update, first-tile-load, canvas-resize and messenger mouse events. If
        /// CreateControls fails, it returns false before the control is added or any handler is
        /// attached.
        /// </summary>
        private bool InitGMapControl()
        {
            SetLanguage();
            xGMapControl = new GoogleMapControl();
            bool bRes = xGMapControl.CreateControls();
            if (!bRes)
            {
                return false;
            }

            xGMapControl.Width = xCanvasMap.ActualWidth;
            xGMapControl.Height = xCanvasMap.ActualHeight;

            xCanvasMap.Children.Add(xGMapControl);
            xGMapControl.eMapUpdated += new EventHandler<EventArgs>(xGMapControl_eMapUpdated);
            xGMapControl.eTileLoadCompleted += new EventHandler<EventArgs>(xGMapControl_eTileLoadCompleted);
            xCanvasMap.SizeChanged += new SizeChangedEventHandler(xCanvasMap_SizeChanged);
            GMapMessenger.Instance.eGMapMouseHandle += new EventHandler<EventArgs>(Instance_eGMapMouseHandle);
            return true;
        }
        #endregion // InitGMapControl
        #region Instance_eGMapMouseHandle
        private void Instance_eGMapMouseHandle(object sender, EventArgs e)
        {
            UnselectAll();
            // Clears the selection and captures the mouse to the map control, so that drag input
            // keeps going to the map even when the pointer leaves it.
            Mouse.Capture(xGMapControl);
        }
        #endregion // Instance_eGMapMouseHandle
        #region xCanvasMap_SizeChanged
        void xCanvasMap_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Keeps the map control the same size as its host canvas.
            xGMapControl.Width = xCanvasMap.ActualWidth;
            xGMapControl.Height = xCanvasMap.ActualHeight;
        }
        #endregion // xCanvasMap_SizeChanged
        #region xGMapControl_eMapUpdated
        void xGMapControl_eMapUpdated(object sender, EventArgs e)
        {
            // Each map update recalculates every object's rectangle so overlays follow the map's
            // pan and zoom.
            DoWork_SizeChanged();
        }
        #endregion // xGMapControl_eMapUpdated
        #region DoWork_SizeChanged
        private void DoWork_SizeChanged()
        {
            UpdateAllObjectsRect();
        }
        #endregion // DoWork_SizeChanged
        #region xGMapControl_eTileLoadCompleted
        void xGMapControl_eTileLoadCompleted(object sender, EventArgs e)
        {
            // Runs only once, because the handler unsubscribes itself. The setup that follows
            // (default zoom, controller link, go home, load the saved layout) touches UI elements.
            // It runs directly when already on the dispatcher thread and is otherwise queued with
            // BeginInvoke; both branches do the same four steps in the same order.
            DoWork_SizeChanged();
            xGMapControl.eTileLoadCompleted -= xGMapControl_eTileLoadCompleted;
            if (Dispatcher.CheckAccess())
            {
                xGMapControl.Zoom = GMapConstSet.DefaultZoom;
                this.xGMapControllerControl.SetGoogleMapControl(this.xGMapControl);
                GoHome();
                this.Load(GMapConstSet.GMapControlFullPath);
            }
            else
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    xGMapControl.Zoom = GMapConstSet.DefaultZoom;
                    this.xGMapControllerControl.SetGoogleMapControl(this.xGMapControl);
                    GoHome();
                    this.Load(GMapConstSet.GMapControlFullPath);
                }));
            }
        }
        #endregion // xGMapControl_eTileLoadCompleted
        #endregion //GoogleMap Control handling

        #region ChangeGoogleMapType
        public void ChangeGoogleMapType(GoogleMapType googleMapType)
        {
            xGMapControl.ChangeGoogleMapType(googleMapType);
        }
        #endregion // ChangeGoogleMapType

        #region OnMoveEvent
        /// <summary>
        /// Places the map control at the given point by setting its Left and Top.
        /// </summary>
        public void OnMoveEvent(System.Drawing.Point p)
        {
            xGMapControl.Left = p.X;
            xGMapControl.Top = p.Y;
        }
        #endregion // OnMoveEvent

        #region SetWebBrowserWrapperViewWindowState
        public void SetWebBrowserWrapperViewWindowState(WindowState state)
        {
            // Passes the window state on to the browser wrapper that hosts the map.
            xGMapControl.googleMapWrapper.WindowState = state;
        }
        #endregion // SetWebBrowserWrapperViewWindowState

        private void GMapEnvironment_eGMapEnvironmentChanged(object sender, GMapEnvironmentChangedEventArgs e)
        {
            // Only a change of application type rebuilds the context menu; other environment
            // changes are ignored here.
            if (e.EnvironmentType == GMapEnvironmentType.ApplicationType)
            {
                contextMenuHandler.CheckContextMenu();
            }
        }

        /// <summary>
        /// Right-click takes keyboard focus so that OnKeyDown receives later keys. It asks the
        /// messenger for a screenshot and refreshes the context menu before the menu opens.
        /// </summary>
        private void GMapContainerControl_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            Keyboard.Focus(this);

            GMapMessenger.Instance.NotifyGMapScreenShot();
            contextMenuHandler.CheckContextMenu();
        }

        private void GMapContainerControl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Taking keyboard focus on left-click lets the Delete key and key sequences reach
            // OnKeyDown.
            Keyboard.Focus(this);
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // This branch runs only while Alt, Ctrl and Shift are all held. The name of each
            // pressed key is appended, so letter keys add one character each.
            if ((Keyboard.Modifiers & (ModifierKeys.Alt | ModifierKeys.Control | ModifierKeys.Shift)) == (ModifierKeys.Alt | ModifierKeys.Control | ModifierKeys.Shift))
            {
                this.BRModeUserInputKey += e.Key;
                if (this.BRModeUserInputKey.Length > this.BRModeKey.Length)
                {
                    // Keeps only the last BRModeKey.Length characters so the match can slide over
                    // the input. For example, with a three-character key, the input "XABC" becomes
                    // "ABC".
                    this.BRModeUserInputKey = this.BRModeUserInputKey.Substring(this.BRModeUserInputKey.Length - this.BRModeKey.Length, this.BRModeKey.Length);
                }
                // A case-insensitive match toggles the mode panel between visible and collapsed.
                // The buffer is not cleared after a match.
                if (this.BRModeUserInputKey.ToUpper() == BRModeKey.ToUpper())
                {
                    if(xWrapPanelMode.Visibility == Visibility.Visible)
                    {
                        xWrapPanelMode.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        xWrapPanelMode.Visibility = Visibility.Visible;
                    }
                }
            }
            // Delete removes selected favorite points and selected map objects, each only when its
            // environment flag is enabled; both can run on the same key press.
            if (e.Key == Key.Delete)
            {
                if (GMapEnvironment.EnableDeleteFavorite)
                {
                    RemoveSelectedFavoritePoints();
                }
                if (GMapEnvironment.EnableDeleteGMapObject)
                {
                    RemoveSelectedObjects();
                }
            }
        }

        private void Instance_eGMapObjectSelectionChanged(object sender, EventArgs e)
        {
        }

        private void Instance_eClearGMapObjectSelection(object sender, EventArgs e)
        {
            // Clears every object selection when the messenger asks for it.
            UnselectAll();
        }

        private void Instance_eCommandChangeGMapObjectVisible(object sender, GMapObjectVisibleChangedEventArgs e)
        {
            ChangeGMapObjectVisible(e.ObjectID, e.IsVisible);
        }

        /// <summary>
        /// Finds the object by ID and stops at the first match. The search order is normal layers,
        /// then building layers, then objects on normal layers, then floors and their objects. IDs
        /// are compared without regard to case, and a blank ID does nothing.
        /// </summary>
        public void ChangeGMapObjectVisible(string objectID, bool isVisible)
        {
            if (string.IsNullOrWhiteSpace(objectID)) return;

            // Normal Layer Object인지 알아본다
            List<NormalLayerControl> lstNormalLayers = this.NormalLayerControlList;
            for (int i = 0; i < lstNormalLayers.Count; i++)
            {
                if (lstNormalLayers[i].GMapObject.ID.ToUpper() == objectID.ToUpper())
                {
                    // Showing a normal-layer item while a building is being edited switches back
                    // to normal-layer edit mode first, so the item is shown in the mode that
                    // displays it.
                    if (isVisible && this.GMapEditMode == GMapEditMode.EditBuilding)
                    {
                        ChangeNormalLayerEditMode();
                    }

                    // For a normal layer, visibility is applied to each child control and not to
                    // the layer itself.
                    List<GMapObjectControl> lstChildGMapObjectControls = GetGMapLayerChildControlList(objectID);
                    for (int j = 0; j < lstChildGMapObjectControls.Count; j++)
                    {
                        if (isVisible)
                        {
                            lstChildGMapObjectControls[j].ShowVisible(isVisible);
                        }
                        else
                        {
                            lstChildGMapObjectControls[j].HideVisible(isVisible);
                        }
                    }
                    return;
                }
            }

            List<BuildingLayerControl> lstBuildingLayers = this.BuildingLayerControlList;
            for (int i = 0; i < lstBuildingLayers.Count; i++)
            {
                if (lstBuildingLayers[i].GMapObject.ID.ToUpper() == objectID.ToUpper())
                {
                    // A building layer changes its own visibility, and its linked building control
                    // on the normal layer gets the same visibility.
                    lstBuildingLayers[i].ChangeVisible(isVisible);

                    GMapObjectControl gmapObjectControl = FindGMapObjectControlFromNormalLayer(lstBuildingLayers[i].LinkedBuildingControlID);
                    if (gmapObjectControl is BuildingControl)
                    {
                        BuildingControl linkedBuilding = FindGMapObjectControlFromNormalLayer(lstBuildingLayers[i].LinkedBuildingControlID) as BuildingControl;
                        if (linkedBuilding != null)
                        {
                            linkedBuilding.ChangeVisible(isVisible);
                        }
                    }
                    return;
                }
            }

            List<GMapObjectControl> lstNormalLayerGMapObjectControl = NormalLayerGMapObjectControlList;
            for (int i = 0; i < lstNormalLayerGMapObjectControl.Count; i++)
            {
                if (lstNormalLayerGMapObjectControl[i].GMapObject.ID.ToUpper() == objectID.ToUpper())
                {
                    if (isVisible && this.GMapEditMode == GMapEditMode.EditBuilding)
                    {
                        ChangeNormalLayerEditMode();
                    }

                    lstNormalLayerGMapObjectControl[i].ChangeVisible(isVisible);
                    return;
                }
            }

            // Each floor is checked first by its own ID and then by the IDs of its child objects;
            // the first match in building and floor order wins.
            for (int i = 0; i < lstBuildingLayers.Count; i++)
            {
                List<FloorLayerControl> lstFloorControl = lstBuildingLayers[i].GetFloorControlList();

                for (int j = 0; j < lstFloorControl.Count; j++)
                {
                    if (lstFloorControl[j].GMapObject.ID.ToUpper() == objectID.ToUpper())
                    {
                        lstFloorControl[j].ChangeVisible(isVisible);
                        return;
                    }
                    else
                    {
                        List<GMapObjectControl> lstChildControl = lstFloorControl[j].GetAllChildGMapObjectControl();
                        for (int k = 0; k < lstChildControl.Count; k++)
                        {
                            if (lstChildControl[k].GMapObject.ID.ToUpper() == objectID.ToUpper())
                            {
                                lstChildControl[k].ChangeVisible(isVisible);
                                return;
                            }
                        }
                    }

                }
            }
        }
        private void Instance_eGMapBuildingControlRemoved(object sender, GMapBuildingControlRemovedEventArgs e)
        {
            // Removes the building layer linked to the building control that was removed.
            this.RemoveBuildingLayer(e.LinkedBuildingLayerControlID);
        }

        private void Instance_eCommandChangeFloorLayer(object sender, GMapChangeFloorLayerEventArgs e)
        {
            // Switches editing to the building and floor selected elsewhere.
            this.ChangeBuildingLayerEditMode(e.SelectedBuildingLayerID, e.SelectedFloorLayerID);
        }

        private void Instance_eGMapFavoriteRegionChanged(object sender, GMapObjectControlEventArgs e)
        {
            // Selects the objects that lie in the changed favorite region.
            SelectFavoriteRegionObjects(e.GMapObjectControl as RegionControl);
        }

        private void GMapContainerControl_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Stores the lat/lng of the point where the right button was released, converted from
            // map-local pixels, in lastMouseRightButtonDownPointLatLng.
            Point pos = e.GetPosition(xGMapControl);
            lastMouseRightButtonDownPointLatLng = xGMapControl.FromLocalToLatLng((int)pos.X, (int)pos.Y);
        }



        #region AddFavoritePoint
        /// <summary>
        /// Creates a favorite point sized by its pinned width and height. Returns null if an object
        /// with the same ID already exists in the current layer.
        /// </summary>
        public GMapObjectControl AddFavoritePoint(GMapFavorite gmapFavorite, Point point)
        {
            GMapObjectControl control = AddGMapObject(
                gmapFavorite,
                point,
                new Size(gmapFavorite.PinnedWidth, gmapFavorite.PinnedHeight),
                GMapObjectType.FavoritePoint);
            return control;
        }
        #endregion // AddFavoritePoint

        #region AddRegion
        public void AddRegion(GMapFavoriteRegion gmapRegion)
        {
            // Replaces the region being drawn. The previous one is removed from the canvas and
            // released before a new region is created. The new region is left unsaved and unlocked
            // for editing.
            if (m_CurrentRegion != null)
            {
                if (xCanvasSpecial.Children.Contains(m_CurrentRegion))
                {
                    xCanvasSpecial.Children.Remove(m_CurrentRegion);
                }
                m_CurrentRegion.Release();
            }
            m_CurrentRegion = CreateRegion(gmapRegion);
            m_CurrentRegion.m_bIsSaved = false;
            m_CurrentRegion.IsLocked = false;
        }
        #endregion // AddRegion
        #region CreateRegion
        public RegionControl CreateRegion(GMapFavoriteRegion gmapRegion)
        {
            // A region that declares a point count but has no points gets PointCount points on an
            // ellipse. The ellipse uses the default radius and is centered on the current map
            // position in local pixels. Each point is converted back to lat/lng.
            if (gmapRegion.PointCount > 0)
            {
                if (gmapRegion.PointLatLngList == null || gmapRegion.PointLatLngList.Count < 1)
                {
                    Point currentPosition = this.xGMapControl.FromLatLngToLocal(this.xGMapControl.Position);
                    List<Point> lstEllipse = GMapMath.CalcEllipsePointList(currentPosition, GMapConstSet.AreaEllipseDefaultRadius, gmapRegion.PointCount);
                    for (int i = 0; i < lstEllipse.Count; i++)
                    {
                        int x = (int)lstEllipse[i].X;
                        int y = (int)lstEllipse[i].Y;
                        gmapRegion.PointLatLngList.Add(xGMapControl.FromLocalToLatLng(x, y));
                    }
                }
            }


            // The control is added to the special canvas before the objects inside the region are
            // selected, and its context menu is refreshed to match its state.
            RegionControl control = new RegionControl(xGMapControl, gmapRegion);
            xCanvasSpecial.Children.Add(control);
            SelectFavoriteRegionObjects(control);
            control.RefreshContextMenu();
            return control;
        }
        #endregion // CreateRegion
        #region SaveRegion
        /// <summary>
        /// Writes a favorite region as XML to the favorite-region folder. An unnamed region asks
        /// for a name. Cancel or a blank name stops the save, and an existing file with the entered
        /// name stops it with a message. A region that already has a name overwrites its own file.
        /// After saving, the XML is loaded back and the region being drawn is removed. Only a newly
        /// named region is announced as added.
        /// </summary>
        public void SaveRegion(GMapObjectControl control)
        {
            if (control == null)
            {
                return;
            }

            if ((control is RegionControl) == false)
            {
                return;
            }

            RegionControl regionControl = (control as RegionControl);
            GMapFavoriteRegion gmapRegion = regionControl.GMapObject as GMapFavoriteRegion;

            if (gmapRegion == null)
            {
                return;
            }

            bool bIsNewObject = false;
            string strName = gmapRegion.Name;
            string strDisplayName = strName;
            // This path is used for a region that already has a name. Unnamed regions get their
            // path from the name entered in the dialog.
            string strFilePath = GMapConstSet.GMapFavoriteRegionPath + GetFavoriteFileName(strName) + ".xml";
            if (string.IsNullOrWhiteSpace(strName))
            {
                View.NameView dlg = new View.NameView();
                dlg.SetTitle(CommonLanguage.GetText("IDS_CMS_ADD_AREA"));
                if (dlg.ShowDialog() == true)
                {
                    strName = dlg.TextName;
                    strDisplayName = strName;
                    if (string.IsNullOrWhiteSpace(strName)) return;
                    strName = GetFavoriteFileName(strName);
                    strFilePath = GMapConstSet.GMapFavoriteRegionPath + strName + ".xml";
                    if (System.IO.File.Exists(strFilePath))
                    {
                        MessageBox.Show(CommonLanguage.GetText("IDS_CMS_EXIST_SAME_NAME"));
                        return;
                    }
                    bIsNewObject = true;
                }
                else
                {
                    return;
                }
            }

            // Rendering Event를 유지하며 Object를 갈아끼운다 .
            GMapFavoriteRegion gmapRegionToSave = new GMapFavoriteRegion(gmapRegion.ID, strDisplayName, gmapRegion.PointCount, gmapRegion.PointLatLngList);
            XmlDocument doc = gmapRegionToSave.MakeXml();
            if (doc == null)
            {
                return;
            }
            doc.Save(strFilePath);

            // Loading from the saved XML creates the region control that stays on the map, which
            // is why the region being drawn is removed next.
            LoadRegion(doc.InnerXml);

            if (m_CurrentRegion != null)
            {

                if (xCanvasSpecial.Children.Contains(m_CurrentRegion))
                {
                    xCanvasSpecial.Children.Remove(m_CurrentRegion);
                }
                m_CurrentRegion.Release();
            }

            if (bIsNewObject)
            {
                GMapFavoriteRegion addedRegion = new GMapFavoriteRegion(gmapRegion.ID, strDisplayName, gmapRegion.PointCount, gmapRegion.PointLatLngList);
                GMapMessenger.Instance.NotifyGMapAddFavoriteCompleted(addedRegion, true);
            }
        }
        #endregion // SaveRegion

        #region IsEnableCreateGMapObjectControl
        private bool IsEnableCreateGMapObjectControl(GMapObject gmapObject)
        {
            // Shows a message and refuses creation if the ID is already in the current layer.
            if (IsObjectAlreadyExistInCurrentLayer(gmapObject.ID))
            {
                MessageBox.Show(CommonLanguage.GetText("IDS_CMS_ALREADY_ADDED_OBJECT"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks the current floor layer in building edit mode and the current normal layer
        /// otherwise. Returns false if that layer is missing. IDs are compared without regard to
        /// case.
        /// </summary>
        private bool IsObjectAlreadyExistInCurrentLayer(string id)
        {
            BaseLayerControl layerControl = currentNormalLayerControl;
            if (GMapEditMode == GMapEditMode.EditBuilding)
            {
                layerControl = currentFloorLayerControl;
            }
            if (layerControl == null) return false;

            List<GMapObjectControl> lstControls = layerControl.GetAllChildGMapObjectControl();
            for (int i = 0; i < lstControls.Count; i++)
            {
                if (lstControls[i].ID.ToUpper() == id.ToUpper())
                {
                    return true;
                }
            }
            return false;
        }

        #endregion // IsEnableCreateGMapObjectControl

        #region GMapObjectControlCreated
        /// <summary>
        /// Gmap이 아닌 다른쪽에서 추가된 경우는, MessengerInstance.NotifyGMapObjectAdded()를 받아서 처리해 줘야 한다 
        /// </summary>
        /// <param name="control"></param>
        private void GMapObjectControlCreated(GMapObjectControl control)
        {
            LogManager.OutputDebugString(LogType.UI_BORDER, this, "Gmap GMapObjectControlCreated 시작 " + control.Name);
            // The edit mode decides the destination: the current normal layer in normal mode, the
            // current floor layer in building mode.
            bool bIsNormalLayer = true;
            if (GMapEditMode == GMapEditMode.EditBuilding)
            {
                bIsNormalLayer = false;
            }

            // 먼저 Normal Layer Object인지 확인한다 
            if (control is FavoritePointControl)
            {
                // Favorite points go onto the normal-layer canvas and into m_lstFavoritePoint in
                // any edit mode. They are not attached to a layer and are not announced to the
                // tree.
                xCanvasNormalLayerControls.Children.Add(control);
                // Favorite Point Editmode가 아니라, normal이나 editbuilding에는 항상 들어가야 한다 ( 보였다가 안보였다 할 수 있으므로 )
                m_lstFavoritePoint.Add(control as FavoritePointControl);
                return;
            }
            else
            {
                if (bIsNormalLayer)
                {
                    NormalLayerControl normalLayerControl = null;
                    // With no current normal layer, the first child of the normal canvas is reused
                    // if it is a normal layer; otherwise a new layer is added. The chosen layer
                    // becomes current.
                    if (currentNormalLayerControl == null)
                    {
                        if (xCanvasNormalLayerControls.Children.Count > 0 && xCanvasNormalLayerControls.Children[0] is NormalLayerControl)
                        {
                            normalLayerControl = xCanvasNormalLayerControls.Children[0] as NormalLayerControl;
                        }
                        else
                        {
                            normalLayerControl = AddNormalLayer();
                        }
                        currentNormalLayerControl = normalLayerControl;
                    }
                    else
                    {
                        normalLayerControl = currentNormalLayerControl;
                    }
                    if (currentNormalLayerControl == null) return;

                    currentNormalLayerControl.AddGMapObjectControl(control);

                    // The parent ID links the object to its layer.
                    control.GMapObject.ParentID = normalLayerControl.ID;

                    // Normal Layer에 속한 것만 Child UI Object에 추가 해 준다
                    GMapUIObject UIObject = control.GMapObject as GMapUIObject;
                    if (UIObject != null)
                    {
                        // The tree gets a new GMapUIObject built from the control, with the layer
                        // as parent and fixed size values. Only objects whose model is a
                        // GMapUIObject are announced.
                        GMapObject newGMapObjectToTree = new GMapUIObject(control.ID, control.NameExt, control.GMapObjectType, control.Description, normalLayerControl.ID,
                            UIObject.IsVisible, true, true,
                            36, 36, 20, 30, 36, 36);

                        GMapMessenger.Instance.NotifyGMapObjectAdded(newGMapObjectToTree);
                    }
                }
                else
                {
                    // Building Layer인 경우, Floor Control (Building Control도 포함)이 올라가 있는 Layer에 GMapObjectControl을 추가해 준다
                    if (currentFloorLayerControl == null) return;

                    // On a floor, the object is attached and given the floor as parent even when
                    // no announcement follows.
                    currentFloorLayerControl.AddGMapObjectControl(control);
                    control.GMapObject.ParentID = currentFloorLayerControl.ID;

                    // Favorite points on a floor are attached but not announced to the tree.
                    if (control.GMapObjectType == GMapObjectType.FavoritePoint)
                    {
                        return;
                    }

                    GMapObject newGMapObjectToTree = new GMapUIObject(control.ID, control.NameExt, control.GMapObjectType, control.Description, currentFloorLayerControl.ID,
                        (control.GMapObject as GMapUIObject).IsVisible, true, true,
                        36, 36, 20, 30, 36, 36);
                    GMapMessenger.Instance.NotifyGMapObjectAdded(newGMapObjectToTree);
                }
            }
            LogManager.OutputDebugString(LogType.UI_BORDER, this, "Gmap GMapObjectControlCreated 종료 " + control.Name);
        }
        #endregion // GMapObjectControlCreated

        #region AddGMapObject
        /// <summary>
        /// Every overload runs the same steps: the duplicate check in the current layer, creation
        /// by GMapFactory, then placement through AddGMapObjectControl. Null is returned for a
        /// duplicate or when the factory returns null.
        /// </summary>
        public GMapObjectControl AddGMapObject(GMapObject gmapObject, Point center, Size size, GMapObjectType gmapObjectType)
        {
            if (!IsEnableCreateGMapObjectControl(gmapObject)) return null;
            return AddGMapObjectControl(GMapFactory.CreateGMapObject(gmapObject, center, size, gmapObjectType));
        }

        public GMapObjectControl AddGMapObject(GMapObject gmapObject, Rect rect, GMapObjectType gmapObjectType)
        {
            if (!IsEnableCreateGMapObjectControl(gmapObject)) return null;
            return AddGMapObjectControl(GMapFactory.CreateGMapObject(gmapObject, rect, gmapObjectType));
        }

        public GMapObjectControl AddGMapObject(GMapObject gmapObject, PointLatLng centerLatLng, PointLatLng boundLatLng, GMapObjectType gmapObjectType, bool isSelected = true)
        {
            if (!IsEnableCreateGMapObjectControl(gmapObject)) return null;
            return AddGMapObjectControl(GMapFactory.CreateGMapObject(gmapObject, centerLatLng, boundLatLng, gmapObjectType, isSelected));
        }

        private GMapObjectControl AddGMapObjectControl(GMapObjectControl control)
        {
            // A null control from the factory is passed back without placement.
            if (control == null) return null;
            GMapObjectControlCreated(control);
            return control;
        }
        #endregion // AddGMapObject

        #region LoadFavoritePoint
        public void LoadFavoritePoint(string xmlData)
        {
            // Updates an existing favorite point if any layer already holds a control with the
            // parsed ID; otherwise it creates a new one.
            GMapFavoritePoint favoritePoint = GMapFavoritePoint.ParseXml(xmlData);
            GMapObjectControl foundPoint = GetGMapObjectControlFromTotalLayers(favoritePoint.ID);

            if (foundPoint != null)
            {
                (foundPoint as FavoritePointControl).Text = favoritePoint.Name;
                (foundPoint as FavoritePointControl).NameExt = favoritePoint.Name;
                (foundPoint as FavoritePointControl).BoundLatLng = favoritePoint.PointLatLng;
                (foundPoint as FavoritePointControl).IsLocked = false;
                (foundPoint as FavoritePointControl).ForceMove(favoritePoint.PointLatLng);
                (foundPoint as FavoritePointControl).IsLocked = true;
                (foundPoint as FavoritePointControl).UpdateGMapObjectRect();
            }
            else
            {
                // A new point is placed at the local pixel position of its lat/lng and then
                // unselected.
                Point point = xGMapControl.FromLatLngToLocal(favoritePoint.PointLatLng);
                GMapObjectControl control = AddFavoritePoint(favoritePoint, new Point(point.X, point.Y));
                control.Unselect();
            }
        }
        #endregion // LoadFavoritePoint

        #region xMenuItemRemovePoint_Click
        private void xMenuItemRemovePoint_Click(object sender, RoutedEventArgs e)
        {
            // Removes the selected favorite points from the context menu.
            RemoveSelectedFavoritePoints();
        }
        #endregion // xMenuItemRemovePoint_Click

        #region ClearFavoritePoint

        /// <summary>
        /// GMapFavoritePoint를 제공 받아서 삭제를 수행한다
        /// </summary>
        /// <param name="xmlData"></param>
        public bool ClearFavoritePoint(string xmlData)
        {
            // Returns false if no control on any layer has the parsed ID. Otherwise the point is
            // removed from m_lstFavoritePoint and, if it is on the normal canvas, removed from
            // there and released. True is returned even when the control was not on that canvas.
            GMapFavoritePoint favoritePoint = GMapFavoritePoint.ParseXml(xmlData);
            GMapObjectControl foundControl = GetGMapObjectControlFromTotalLayers(favoritePoint.ID);
            if (foundControl == null)
            {
                return false;
            }


            // 먼저 m_lstFavoritePoint에서 삭제
            for (int i = 0; i < m_lstFavoritePoint.Count; i++)
            {
                if (m_lstFavoritePoint[i].ID == foundControl.ID)
                {
                    m_lstFavoritePoint.RemoveAt(i);
                    break;
                }
            }

            // xNormalCanvas에 Child로 들어가 있으면 Child에서 제거 
            if (foundControl != null && xCanvasNormalLayerControls.Children.Contains(foundControl))
            {
                xCanvasNormalLayerControls.Children.Remove(foundControl);
                foundControl.Release();
                foundControl = null;
            }
            return true;
        }
        #endregion // ClearFavoritePoint

        #region xMenuItemSaveRoute_Click
        private void xMenuItemSaveRoute_Click(object sender, RoutedEventArgs e)
        {
            // Saves the current route from the context menu.
            SaveRoute();
        }
        #endregion // xMenuItemSaveRoute_Click
    }
}
