/*
 * Tracks, looks up, adds, removes and moves the map objects that this map container shows in its
 * normal layers, its building layers with their floors, and its route, distance, region and
 * favorite-point overlays. Most lookups go through GetAllAvailableGMapObjectList and filter by
 * type, selection and visibility. The current building, floor, normal layer and polygon are held
 * in fields that the add, remove and move methods both read and reset. Removals are collected into
 * one list and sent as a single GMapMessenger notification. Changes to the map position end in
 * UpdateAllObjectsRect, which re-lays every overlay over the map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using System.Windows.Shapes;
using CommonLib;
using CabLib;
using CommonMultiMonitor;
using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.Controls.LayerControls;
using DllGoogleMapViewerMan.Model;
using DllGoogleMapViewerMan.Model.Layers;
using Point = System.Windows.Point;
using Microsoft.Win32;
using System.Drawing.Imaging;
using Polyline = System.Windows.Shapes.Polyline;
using XmlLib;

using LogLib;
using System.Windows.Threading;

namespace DllGoogleMapViewerMan.Controls
{
    public partial class GMapContainerControl : UserControl
    {
        #region Selection

        /// <summary>
        /// Selects objects by screen rectangle: each available control decides for itself through
        /// AutoSelect whether the rectangle hits it.
        /// </summary>
        private void SelectObject(System.Windows.Rect rect)
        {
            var objectControlList = this.GetAllAvailableGMapObjectList();
            for (int i = 0; i < objectControlList.Count; i++)
            {
                var gmapObjectControl = objectControlList[i];
                if (gmapObjectControl == null)
                {
                    continue;
                }

                gmapObjectControl.AutoSelect(rect);

                // A camera icon left unselected also has its CameraViewControl unselected, so the
                // view does not stay highlighted after its icon drops out of the selection.
                if (gmapObjectControl.GMapObjectType == GMapObjectType.Camera && gmapObjectControl.IsSelected == false)
                {
                    // The type check above is on GMapObjectType, not on the CLR type, so the cast
                    // can still yield null; in that case the camera is skipped.
                    var cameraControl = gmapObjectControl as CameraIconControl;
                    if (cameraControl != null)
                    {
                        (gmapObjectControl as CameraIconControl).CameraViewControl.Unselect();
                    }
                }
            }
        }

        /// <summary>
        /// Adds each listed id to the selection. Nothing is unselected first, so earlier selections
        /// stay, and ids that match no control are ignored.
        /// </summary>
        private void SelectObject(List<string> idList)
        {
            for (int i = 0; i < idList.Count; i++)
            {
                GMapObjectControl gmapObjectControl = this.GetGMapObjectControlFromAvailableLayers(idList[i]);
                if (gmapObjectControl == null)
                {
                    continue;
                }

                // Favorite points are never selected through this path; they are also left out of
                // GetSelectedObjectIDList and GetSelectedGMapObjectList.
                if (gmapObjectControl is FavoritePointControl)
                {
                    continue;
                }

                gmapObjectControl.Select();
            }
        }

        public void ShowSelectedObject()
        {
            List<string> idList = this.GetSelectedObjectIDList();
            this.ShowObject(idList);
        }

        public void HideSelectedObject()
        {
            List<string> idList = this.GetSelectedObjectIDList();
            this.HideObject(idList);
        }

        public void ShowObject(string id)
        {
            List<string> idList = new List<string>();
            idList.Add(id);

            this.ShowObject(idList);
        }

        /// <summary>
        /// Looks each id up with GetGMapObjectControlFromTotalLayers, a different lookup from the
        /// available-layer one that selection uses. Unknown ids are skipped without error.
        /// </summary>
        public void ShowObject(List<string> idList)
        {
            for (int i = 0; i < idList.Count; i++)
            {
                GMapObjectControl gmapObjectControl = this.GetGMapObjectControlFromTotalLayers(idList[i]);
                if (gmapObjectControl == null)
                {
                    continue;
                }

                gmapObjectControl.Show();
            }
        }

        public void HideObject(string id)
        {
            List<string> idList = new List<string>();
            idList.Add(id);

            this.HideObject(idList);
        }

        /// <summary>
        /// Mirrors ShowObject: the same total-layer lookup, skipping unknown ids, calling Hide
        /// instead of Show.
        /// </summary>
        public void HideObject(List<string> idList)
        {
            for (int i = 0; i < idList.Count; i++)
            {
                GMapObjectControl gmapObjectControl = this.GetGMapObjectControlFromTotalLayers(idList[i]);
                if (gmapObjectControl == null)
                {
                    continue;
                }

                gmapObjectControl.Hide();
            }
        }

        /// <summary>
        /// Shorthand for a black notice at the default font size of 20.
        /// </summary>
        public void SetNotice(string text)
        {
            this.SetNotice(text, Brushes.Black);
        }

        /// <summary>
        /// Writes the text, size and brush straight onto the notice text block, replacing whatever
        /// notice was shown before.
        /// </summary>
        public void SetNotice(string text, SolidColorBrush textColor, double textSize = 20)
        {
            this.xTextBlockNotice.Text = text;
            this.xTextBlockNotice.FontSize = textSize;
            this.xTextBlockNotice.Foreground = textColor;
        }

        /// <summary>
        /// Compares ids case-insensitively by upper-casing both sides. Because the loop runs from
        /// the end, the last matching control in the list wins when ids repeat. A null, empty or
        /// blank id returns null before any search.
        /// </summary>
        private GMapObjectControl FindGMapObjectControl(string id)
        {
            if (string.IsNullOrWhiteSpace(id))
            {
                return null;
            }

            var objectControlList = this.GetAllAvailableGMapObjectList();
            for (int i = objectControlList.Count - 1; i >= 0; i--)
            {
                GMapObjectControl temp = objectControlList[i];
                if (temp != null && temp.ID.ToUpper() == id.ToUpper())
                {
                    return temp;
                }
            }

            return null;
        }

        /// <summary>
        /// Same search as FindGMapObjectControl, limited to NormalLayerGMapObjectControlList.
        /// </summary>
        private GMapObjectControl FindGMapObjectControlFromNormalLayer(string id)
        {
            if (string.IsNullOrWhiteSpace(id))
            {
                return null;
            }

            List<GMapObjectControl> gmapObjectControlList = this.NormalLayerGMapObjectControlList;
            for (int i = gmapObjectControlList.Count - 1; i >= 0; i--)
            {
                GMapObjectControl temp = gmapObjectControlList[i];
                if (temp != null && temp.ID.ToUpper() == id.ToUpper())
                {
                    return temp;
                }
            }

            return null;
        }

        /// <summary>
        /// Searches only the children of the current floor; returns null when no floor is current
        /// or the id is blank.
        /// </summary>
        private GMapObjectControl FindGMapObjectControlFromCurrentFloorLayer(string id)
        {
            if (string.IsNullOrWhiteSpace(id))
            {
                return null;
            }

            if (this.currentFloorLayerControl == null)
            {
                return null;
            }

            List<GMapObjectControl> gmapObjectControlList = this.currentFloorLayerControl.GetAllChildGMapObjectControl();
            for (int i = gmapObjectControlList.Count - 1; i >= 0; i--)
            {
                GMapObjectControl temp = gmapObjectControlList[i];
                if (temp != null && temp.ID.ToUpper() == id.ToUpper())
                {
                    return temp;
                }
            }

            return null;
        }

        /// <summary>
        /// Collects ids of controls that are both selected and Visible, so hidden selected controls
        /// are left out. Favorite points are excluded. The list comes out in reverse of the source
        /// order because the loop walks backwards.
        /// </summary>
        private List<string> GetSelectedObjectIDList()
        {
            List<string> gmapObjectList = new List<string>();

            var objectControlList = this.GetAllAvailableGMapObjectList();
            for (int i = objectControlList.Count - 1; i >= 0; i--)
            {
                GMapObjectControl temp = objectControlList[i];
                if (temp != null)
                {
                    if (temp is FavoritePointControl)
                    {
                        continue;
                    }

                    if (temp.IsSelected == true && temp.Visibility == Visibility.Visible)
                    {
                        gmapObjectList.Add(temp.ID);
                    }
                }
            }

            return gmapObjectList;
        }

        /// <summary>
        /// Unlike GetSelectedObjectIDList and GetSelectedGMapObjectList, this variant keeps
        /// favorite points, so its count can be larger for the same selection.
        /// </summary>
        public List<GMapObjectControl> GetSelectedGMapObjectControlList()
        {
            List<GMapObjectControl> gmapObjectControlList = new List<GMapObjectControl>();

            var objectControlList = this.GetAllAvailableGMapObjectList();
            for (int i = objectControlList.Count - 1; i >= 0; i--)
            {
                GMapObjectControl temp = objectControlList[i];
                if (temp != null)
                {
                    if (temp.IsSelected == true && temp.Visibility == Visibility.Visible)
                    {
                        gmapObjectControlList.Add(temp);
                    }
                }
            }

            return gmapObjectControlList;
        }

        /// <summary>
        /// Returns the model objects behind the selected, visible, non-favorite controls, in
        /// reverse source order.
        /// </summary>
        public List<GMapObject> GetSelectedGMapObjectList()
        {
            List<GMapObject> gmapObjectList = new List<GMapObject>();

            var objectControlList = this.GetAllAvailableGMapObjectList();
            for (int i = objectControlList.Count - 1; i >= 0; i--)
            {
                GMapObjectControl temp = objectControlList[i];
                if (temp != null)
                {
                    if (temp is FavoritePointControl)
                    {
                        continue;
                    }

                    if (temp.IsSelected == true && temp.Visibility == Visibility.Visible)
                    {
                        gmapObjectList.Add(temp.GMapObject);
                    }
                }
            }

            return gmapObjectList;
        }

        /// <summary>
        /// Gathers the children of every normal layer whose own ID matches objectID
        /// case-insensitively. If two layers share the ID, the children of both are merged.
        /// objectID must not be null because ToUpper is called on it.
        /// </summary>
        public List<GMapObjectControl> GetGMapLayerChildControlList(string objectID)
        {
            List<GMapObjectControl> gmapLayerChildControlList = new List<GMapObjectControl>();

            List<NormalLayerControl> normalLayerControlList = this.NormalLayerControlList;
            for (int i = 0; i < normalLayerControlList.Count; i++)
            {
                if (normalLayerControlList[i].GMapObject.ID.ToUpper() != objectID.ToUpper())
                {
                    continue;
                }

                gmapLayerChildControlList.AddRange(normalLayerControlList[i].GetAllChildGMapObjectControl());
            }

            return gmapLayerChildControlList;
        }
        
        /// <summary>
        /// Filters on the CLR type CameraIconControl, so it ignores GMapObjectType and includes
        /// hidden and unselected icons.
        /// </summary>
        public List<CameraIconControl> GetGMapCameraIconControlList()
        {
            List<CameraIconControl> cameraIconControlList = new List<CameraIconControl>();

            var objectControlList = this.GetAllAvailableGMapObjectList();
            for (int i = objectControlList.Count - 1; i >= 0; i--)
            {
                GMapObjectControl temp = objectControlList[i];
                if (temp != null && temp is CameraIconControl)
                {
                    cameraIconControlList.Add(temp as CameraIconControl);
                }
            }

            return cameraIconControlList;
        }

        /// <summary>
        /// Builds the list in two passes over the available controls. The first pass takes cameras
        /// whose own ID is the uid. The second takes cameras whose channel in m_DataCenter has the
        /// uid as its ParentUuid. A camera that meets both tests is added twice.
        /// </summary>
        public List<CameraViewControl> GetGMapCameraViewControlByUID(Guid uid)
        {
            List<CameraViewControl> CameraViewControlList = new List<CameraViewControl>();

            // Camera
            var objectControlList = this.GetAllAvailableGMapObjectList();
            for (int i = objectControlList.Count - 1; i >= 0; i--)
            {
                GMapObjectControl temp = objectControlList[i];
                // Guid.Parse throws FormatException when a camera control's ID is not in GUID
                // form, and ArgumentNullException when it is null.
                if (temp != null && temp is CameraIconControl && Guid.Parse(temp.ID) == uid)
                {
                    CameraViewControlList.Add((temp as CameraIconControl).CameraViewControl);
                }
            }

            // The list is fetched again rather than reusing the one from the first pass; both
            // passes see the same kind of source.
            objectControlList = this.GetAllAvailableGMapObjectList();
            for (int i = objectControlList.Count - 1; i >= 0; i--)
            {
                GMapObjectControl gmapObjectControl = objectControlList[i];
                if (gmapObjectControl != null && gmapObjectControl is CameraIconControl)
                {
                    // Cameras with no channel known to m_DataCenter give a null baseUnit and are
                    // skipped.
                    BaseUnit baseUnit =  m_DataCenter.GetChannel(Guid.Parse(gmapObjectControl.ID));
                    if (baseUnit != null && baseUnit.ParentUuid == uid)
                    {
                        CameraViewControlList.Add((gmapObjectControl as CameraIconControl).CameraViewControl);
                    }
                }
            }


            return CameraViewControlList;
        }

        /// <summary>
        /// Returns the view control of every camera icon, visible or not, in reverse source order.
        /// </summary>
        public List<CameraViewControl> GetGMapCameraViewControlList()
        {
            List<CameraViewControl> CameraViewControlList = new List<CameraViewControl>();

            var objectControlList = this.GetAllAvailableGMapObjectList();
            for (int i = objectControlList.Count - 1; i >= 0; i--)
            {
                GMapObjectControl temp = objectControlList[i];
                if (temp != null && temp is CameraIconControl)
                {
                    CameraViewControlList.Add((temp as CameraIconControl).CameraViewControl);
                }
            }

            return CameraViewControlList;
        }

        /// <summary>
        /// Adds a Visibility check to the camera filter; Collapsed and Hidden icons are both
        /// excluded.
        /// </summary>
        public List<CameraIconControl> GetGMapVisibleCameraIconControlList()
        {
            List<CameraIconControl> cameraIconControlList = new List<CameraIconControl>();

            var objectControlList = this.GetAllAvailableGMapObjectList();
            for (int i = objectControlList.Count - 1; i >= 0; i--)
            {
                GMapObjectControl temp = objectControlList[i];
                if (temp != null && temp is CameraIconControl && temp.Visibility == Visibility.Visible)
                {
                    cameraIconControlList.Add(temp as CameraIconControl);
                }
            }

            return cameraIconControlList;
        }

        /// <summary>
        /// Same visibility filter as the camera version, applied to SensorControl instances.
        /// </summary>
        public List<SensorControl> GetGMapVisibleSensorControlList()
        {
            List<SensorControl> SensorControlList = new List<SensorControl>();

            var objectControlList = this.GetAllAvailableGMapObjectList();
            for (int i = objectControlList.Count - 1; i >= 0; i--)
            {
                GMapObjectControl temp = objectControlList[i];
                if (temp != null && temp is SensorControl && temp.Visibility == Visibility.Visible)
                {
                    SensorControlList.Add(temp as SensorControl);
                }
            }

            return SensorControlList;
        }

        /// <summary>
        /// Requires both Visible and IsSelected, so a selected but hidden camera is not returned.
        /// </summary>
        public List<CameraIconControl> GetSelectedCameraIconControlList()
        {
            List<CameraIconControl> cameraIconControlList = new List<CameraIconControl>();

            var objectControlList = this.GetAllAvailableGMapObjectList();
            for (int i = objectControlList.Count - 1; i >= 0; i--)
            {
                GMapObjectControl temp = objectControlList[i];
                if (temp != null && temp is CameraIconControl)
                {
                    CameraIconControl cameraIconControl = temp as CameraIconControl;

                    if (cameraIconControl.Visibility == Visibility.Visible && cameraIconControl.IsSelected == true)
                    {
                        cameraIconControlList.Add(cameraIconControl);
                    }
                }
            }

            return cameraIconControlList;
        }

        /// <summary>
        /// Sensor counterpart of GetSelectedCameraIconControlList; the local names say camera but
        /// the list holds SensorControl items.
        /// </summary>
        public List<SensorControl> GetSelectedSensorControlList()
        {
            List<SensorControl> cameraIconControlList = new List<SensorControl>();

            var objectControlList = this.GetAllAvailableGMapObjectList();
            for (int i = objectControlList.Count - 1; i >= 0; i--)
            {
                GMapObjectControl temp = objectControlList[i];
                if (temp != null && temp is SensorControl)
                {
                    SensorControl cameraIconControl = temp as SensorControl;

                    if (cameraIconControl.Visibility == Visibility.Visible && cameraIconControl.IsSelected == true)
                    {
                        cameraIconControlList.Add(cameraIconControl);
                    }
                }
            }

            return cameraIconControlList;
        }

        /// <summary>
        /// Reads the selected vertex markers of the polygon currently held in
        /// currentPolygonControl; with no current polygon the result is an empty list, not null.
        /// </summary>
        public List<PointControl> GetSelectedLinePointControlList()
        {
            List<PointControl> pointControlList = new List<PointControl>();

            if (this.currentPolygonControl == null)
            {
                return pointControlList;
            }

            for (int i = 0; i < this.currentPolygonControl.m_lstpointControl.Count; i ++)
            {
                if (currentPolygonControl.m_lstpointControl[i].IsSelected)
                {
                    pointControlList.Add(currentPolygonControl.m_lstpointControl[i]);
                }
            }

            return pointControlList;
        }

        /// <summary>
        /// Also scans m_lstFavoritePoint, which sits outside the layers, by appending it to the
        /// available-object list before filtering for selected, visible favorite points.
        /// </summary>
        public List<FavoritePointControl> GetSelectedFavoritePointControlList()
        {
            List<FavoritePointControl> cameraIconControlList = new List<FavoritePointControl>();

            var objectControlList = this.GetAllAvailableGMapObjectList();
            objectControlList.AddRange(this.m_lstFavoritePoint);
            for (int i = objectControlList.Count - 1; i >= 0; i--)
            {
                GMapObjectControl temp = objectControlList[i];
                if (temp != null && temp is FavoritePointControl)
                {
                    FavoritePointControl cameraIconControl = temp as FavoritePointControl;

                    if (cameraIconControl.Visibility == Visibility.Visible && cameraIconControl.IsSelected == true)
                    {
                        cameraIconControlList.Add(cameraIconControl);
                    }
                }
            }

            return cameraIconControlList;
        }
        #endregion

        #region Layers
        /// <summary>
        /// Adds a floor to the current building and makes it the current floor. Returns null when
        /// no building is current, so callers must check the result.
        /// </summary>
        public GMapFloorLayer AddFloor(GMapFloorLayer gmapFloor)
        {
            if (this.currentBuildingLayerControl == null)
            {
                return null;
            }

            // The parent link is set before AddFloor so the building receives a floor that already
            // points at it.
            gmapFloor.ParentID = this.currentBuildingLayerControl.ID;

            this.currentBuildingLayerControl.AddFloor(gmapFloor);
            // ChangeFloor runs before the current-floor fields are set because FindFloorControl is
            // then asked for the control that was just added and shown.
            this.currentBuildingLayerControl.ChangeFloor(gmapFloor.ID);

            this.CurrentFloorLayerID = gmapFloor.ID;
            this.CurrentFloorLayerControl = this.currentBuildingLayerControl.FindFloorControl(gmapFloor.ID);

            // The floor-added notice is sent before the floor-changed notice; the changed notice
            // is sent only if the floor control was found.
            GMapMessenger.Instance.NotifyGMapFloorLayerAdded(gmapFloor);

            if (this.currentFloorLayerControl != null)
            {
                GMapMessenger.Instance.NotifyGMapFloorLayerChanged(this.currentFloorLayerControl.ID);
            }

            // The floor list is redrawn last, after both current fields hold their new values, so
            // it highlights the new floor.
            this.xGMapFloorListControl.RefreshFloorList(this.CurrentBuildingLayerControl, this.currentFloorLayerControl);

            return gmapFloor;
        }

        /// <summary>
        /// Applies the data to whatever floor is current. The floor the argument describes is not
        /// looked up, so its ID does not choose the target. Returns null when no building or no
        /// floor is current, otherwise the same object it was given.
        /// </summary>
        public GMapFloorLayer ModifyFloor(GMapFloorLayer gmapFloor)
        {
            if (this.currentBuildingLayerControl == null)
            {
                return null;
            }

            if (this.currentFloorLayerControl == null)
            {
                return null;
            }

            this.currentFloorLayerControl.Modify(gmapFloor);

            this.xGMapFloorListControl.RefreshFloorList(this.CurrentBuildingLayerControl, this.currentFloorLayerControl);

            // The notice carries the floor control's own GMapObject, not the argument object.
            GMapMessenger.Instance.NotifyGMapObjectModified(this.currentFloorLayerControl.GMapObject);

            return gmapFloor;
        }

        /// <summary>
        /// Creates a visible layer with a new GUID id, an empty name and an empty description.
        /// </summary>
        public NormalLayerControl AddNormalLayer()
        {
            return this.CreateNewGMapNormalLayer(null, null, true, "");
        }

        public NormalLayerControl AddNormalLayer(string id, string name, bool isVisible, string strDescription)
        {
            return this.CreateNewGMapNormalLayer(id, name, isVisible, strDescription);
        }

        /// <summary>
        /// Blank ids get a fresh GUID, and a null name becomes an empty string. The layer is sized
        /// to the controls root canvas's ActualWidth and ActualHeight, which are 0 before that
        /// canvas has been laid out.
        /// </summary>
        private NormalLayerControl CreateNewGMapNormalLayer(string id, string name, bool isVisible, string strDescription)
        {
            if (string.IsNullOrWhiteSpace(id))
            {
                id = Guid.NewGuid().ToString();
            }

            GMapNormalLayer gmapNormalLayer = new GMapNormalLayer(id, name ?? string.Empty, strDescription, GMapObjectType.NormalLayer, "", isVisible);
            NormalLayerControl normalLayerControl = new NormalLayerControl(this.xGMapControl, gmapNormalLayer);
            normalLayerControl.Width = this.xCanvasControlsRoot.ActualWidth;
            normalLayerControl.Height = this.xCanvasControlsRoot.ActualHeight;

            // The layer is placed on the canvas before the added notice goes out, so listeners can
            // already find it among the canvas children.
            this.xCanvasNormalLayerControls.Children.Add(normalLayerControl);

            GMapMessenger.Instance.NotifyGMapNormalLayerAdded(gmapNormalLayer);

            return normalLayerControl;
        }

        /// <summary>
        /// Finds the layer by case-insensitive ID; an unknown id returns without a notice. id must
        /// not be null because of the ToUpper calls.
        /// </summary>
        public void RemoveNormalLayer(string id)
        {
            NormalLayerControl normalLayerControl = null;
            List<NormalLayerControl> normalLayerControlList = this.NormalLayerControlList;
            for (int i = normalLayerControlList.Count - 1; i >= 0; i--)
            {
                NormalLayerControl temp = normalLayerControlList[i];
                if (temp.ID.ToUpper() != id.ToUpper())
                {
                    continue;
                }

                normalLayerControl = temp;
                break;
            }

            if (normalLayerControl == null)
            {
                return;
            }

            // The removed notice is sent while the layer is still on the canvas and before Release
            // runs on it.
            GMapMessenger.Instance.NotifyGMapNormalLayerRemoved(normalLayerControl.GMapObject as GMapNormalLayer);

            normalLayerControl.Visibility = Visibility.Collapsed;
            normalLayerControl.Release();

            this.xCanvasNormalLayerControls.Children.Remove(normalLayerControl);

            // Clears the current normal layer only when the removed layer was the current one;
            // other layers leave the current selection alone.
            if (this.currentNormalLayerControl != null && this.currentNormalLayerControl.ID.ToUpper() == id.ToUpper())
            {
                this.CurrentNormalLayerID = string.Empty;
                this.currentNormalLayerControl = null;
            }
        }

        /// <summary>
        /// Returns false when no building layer has the id, which lets RemoveObject try floors and
        /// plain objects next.
        /// </summary>
        public bool RemoveBuildingLayer(string id)
        {
            BuildingLayerControl buildingLayerControl = null;

            List<BuildingLayerControl> buildingLayerControlList = this.BuildingLayerControlList;
            for (int i = buildingLayerControlList.Count - 1; i >= 0; i--)
            {
                BuildingLayerControl temp = buildingLayerControlList[i];
                if (temp.ID.ToUpper() != id.ToUpper())
                {
                    continue;
                }

                buildingLayerControl = temp;
                break;
            }

            if (buildingLayerControl == null)
            {
                return false;
            }

            // A building layer has a linked control inside the normal layers. That control is
            // removed from every normal layer first so no marker is left for a building that no
            // longer exists.
            string linkedBuildingControlID = buildingLayerControl.LinkedBuildingControlID;

            List<NormalLayerControl> normalLayerControlList = this.NormalLayerControlList;
            for(int i = 0; i < normalLayerControlList.Count; i ++)
            {
                normalLayerControlList[i].RemoveObject(linkedBuildingControlID);
            }

            GMapMessenger.Instance.NotifyGMapBuildingLayerRemoved(buildingLayerControl.GMapObject as GMapBuildingLayer);

            buildingLayerControl.Visibility = Visibility.Collapsed;

            buildingLayerControl.Release();

            // The Contains check makes the canvas removal a no-op when the control is not a child
            // of the building canvas.
            if (this.xCanvasBuildingLayerControls.Children.Contains(buildingLayerControl))
            {
                this.xCanvasBuildingLayerControls.Children.Remove(buildingLayerControl);
            }

            // Removing the current building also drops the current floor, since the floor belongs
            // to it, and then switches the editor back to normal-layer editing.
            if (this.currentBuildingLayerControl != null && this.currentBuildingLayerControl.ID.ToUpper() == id.ToUpper())
            {
                this.currentBuildingLayerID = string.Empty;
                this.currentBuildingLayerControl = null;

                this.currentFloorLayerID = string.Empty;
                this.currentFloorLayerControl = null;

                this.ChangeNormalLayerEditMode();
            }

            return true;
        }

        public bool IsCurrentFloorLayerSelected()
        {
            if (this.currentFloorLayerControl != null && this.currentFloorLayerControl.IsSelected == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Asks each building in turn to remove the floor; the first one that reports success ends
        /// the search and the method returns true.
        /// </summary>
        public bool RemoveFloorLayer(string id)
        {
            List<BuildingLayerControl> buildingLayerControlList = this.BuildingLayerControlList;
            for (int i = buildingLayerControlList.Count - 1; i >= 0; i--)
            {
                BuildingLayerControl buildingLayerControl = buildingLayerControlList[i];

                if (buildingLayerControl.RemoveFloor(id) == true)
                {
                    // Only when the removed floor was the current one is a new current floor
                    // chosen. For example, removing the current floor from a building with floors
                    // A and B shows A, the first in the list, and sends a floor-changed notice for
                    // A. With no floors left, the current floor is cleared and no notice is sent.
                    if (this.currentFloorLayerControl != null && this.currentFloorLayerControl.ID.ToUpper() == id.ToUpper())
                    {
                        if (this.currentBuildingLayerControl.GetFloorControlList().Count > 0)
                        {
                            // Reads the floor list of the current building, not of the building
                            // the floor was removed from, so the two may differ when a non-current
                            // building held the floor.
                            this.currentBuildingLayerControl.ChangeFloor(this.currentBuildingLayerControl.GetFloorControlList()[0]);

                            this.CurrentFloorLayerControl = this.currentBuildingLayerControl.GetCurrentVisibleFloor();
                            if (this.CurrentFloorLayerControl != null)
                            {
                                this.CurrentFloorLayerID = CurrentFloorLayerControl.ID;
                            }

                            GMapMessenger.Instance.NotifyGMapFloorLayerChanged(this.currentFloorLayerID);
                        }
                        else
                        {
                            this.currentFloorLayerID = string.Empty;
                            this.currentFloorLayerControl = null;
                        }
                    }

                    // The floor list is refreshed on every successful removal, whether or not the
                    // current floor changed.
                    this.xGMapFloorListControl.RefreshFloorList(this.CurrentBuildingLayerControl, this.currentFloorLayerControl);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Tries in order to treat the id as a building, then as a floor, then as a plain object.
        /// Only the last case sends NotifyGMapObjectRemoved here; the layer removals send their own
        /// notices.
        /// </summary>
        public void RemoveObject(string id)
        {
            if (this.RemoveBuildingLayer(id) == true)
            {
                return;
            }

            if (this.RemoveFloorLayer(id) == true)
            {
                return;
            }

            List<GMapObject> removedGMapObjectList = new List<GMapObject>();

            List<string> idList = new List<string>();
            idList.Add(id);

            List<NormalLayerControl> normalLayerControlList = this.NormalLayerControlList;
            for (int i = 0; i < normalLayerControlList.Count; i ++)
            {
                removedGMapObjectList.AddRange(normalLayerControlList[i].RemoveObjects(idList));
            }

            // Walks every floor of every building, not just the current floor, so an object on a
            // hidden floor is also removed.
            List<BuildingLayerControl> buildingLayerControlList = this.BuildingLayerControlList;
            for (int i = 0; i < buildingLayerControlList.Count; i++)
            {
                List<FloorLayerControl> floorLayerControlList = buildingLayerControlList[i].GetFloorControlList();
                for (int j = 0; j < floorLayerControlList.Count; j ++)
                {
                    removedGMapObjectList.AddRange(floorLayerControlList[j].RemoveObjects(idList));
                }
            }

            if (removedGMapObjectList.Count > 0)
            {
                GMapMessenger.Instance.NotifyGMapObjectRemoved(removedGMapObjectList);
            }
        }

        /// <summary>
        /// Batch removal across every normal layer and every building. Passing isRaiseEvent false
        /// removes silently. Building and floor layers themselves are not matched here, only
        /// objects inside them.
        /// </summary>
        public void RemoveObjects(List<string> idList, bool isRaiseEvent = true)
        {
            List<GMapObject> removedGMapObjectList = new List<GMapObject>();

            List<NormalLayerControl> normalLayerControlList = this.NormalLayerControlList;
            for (int i = 0; i < normalLayerControlList.Count; i++)
            {
                removedGMapObjectList.AddRange(normalLayerControlList[i].RemoveObjects(idList));
            }

            List<BuildingLayerControl> buildingLayerControlList = this.BuildingLayerControlList;
            for (int i = 0; i < buildingLayerControlList.Count; i++)
            {
                removedGMapObjectList.AddRange(buildingLayerControlList[i].RemoveObjects(idList));
            }

            if (isRaiseEvent && removedGMapObjectList.Count > 0)
            {
                GMapMessenger.Instance.NotifyGMapObjectRemoved(removedGMapObjectList);
            }
        }

        /// <summary>
        /// Removes the selected objects from every normal layer, then handles the current floor. A
        /// selected floor asks for confirmation before it is deleted; otherwise the floor's
        /// selected children are removed. Floors other than the current one are not touched.
        /// </summary>
        public void RemoveSelectedObjects()
        {
            List<GMapObject> removedGMapObjectList = new List<GMapObject>();

            List<NormalLayerControl> normalLayerControlList = this.NormalLayerControlList;
            for (int i = 0; i < normalLayerControlList.Count; i ++)
            {
                removedGMapObjectList.AddRange(normalLayerControlList[i].RemoveSelectedObjects());
            }

            if (this.currentFloorLayerControl != null)
            {
                if (this.currentFloorLayerControl.IsSelected == true)
                {
                    // The message text comes from CommonLanguage under the
                    // IDS_CMS_CONFIRM_DELETE_FLOOR key; Yes deletes the whole floor, and
                    // RemoveFloorLayer sends its own notices.
                    if (System.Windows.MessageBox.Show(CommonLanguage.GetText("IDS_CMS_CONFIRM_DELETE_FLOOR"), "", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        this.RemoveFloorLayer(this.currentFloorLayerControl.ID);
                    }
                    else
                    {
                        // On No, objects already taken from normal layers are still reported
                        // before the early return, so listeners never miss removals that did
                        // happen.
                        if (removedGMapObjectList.Count > 0)
                        {
                            GMapMessenger.Instance.NotifyGMapObjectRemoved(removedGMapObjectList);
                        }
                        return;
                    }
                }
                else
                {
                    removedGMapObjectList.AddRange(this.currentFloorLayerControl.RemoveSelectedObjects());
                }
            }

            if (removedGMapObjectList.Count > 0)
            {
                GMapMessenger.Instance.NotifyGMapObjectRemoved(removedGMapObjectList);
            }
        }

        /// <summary>
        /// Gathers selected favorite points from the normal layers, the current floor and
        /// m_lstFavoritePoint, and reports them together through NotifyGMapFavoriteRemoved rather
        /// than the object-removed notice.
        /// </summary>
        public void RemoveSelectedFavoritePoints()
        {
            List<GMapObject> removedGMapObjectList = new List<GMapObject>();

            List<NormalLayerControl> normalLayerControlList = this.NormalLayerControlList;
            for (int i = 0; i < normalLayerControlList.Count; i++)
            {
                removedGMapObjectList.AddRange(normalLayerControlList[i].RemoveSelectedFavoritePoints());
            }

            if (this.currentFloorLayerControl != null)
            {
                removedGMapObjectList.AddRange(this.currentFloorLayerControl.RemoveSelectedFavoritePoints());
            }
            // Entries of m_lstFavoritePoint are only added to the notice list; this method does
            // not remove them from m_lstFavoritePoint.
            removedGMapObjectList.AddRange(this.m_lstFavoritePoint.Where(point => point.IsSelected).Select(point => point.GMapObject));

            if (removedGMapObjectList.Count > 0)
            {
                GMapMessenger.Instance.NotifyGMapFavoriteRemoved(removedGMapObjectList);
            }
        }
        #endregion

        #region Move

        /// <summary>
        /// Returns the first match in list order, whereas FindGMapObjectControl returns the last.
        /// id must not be null because it is not checked before ToUpper.
        /// </summary>
        private GMapObjectControl Find(string id)
        {
            var objectControlList = this.GetAllAvailableGMapObjectList();
            for (int i = 0; i < objectControlList.Count; i++)
            {
                GMapObjectControl gmapObjectControl = objectControlList[i];
                if (gmapObjectControl == null)
                {
                    continue;
                }

                // The expression reads as (a == b) == false, so it skips controls whose ID differs
                // from id when compared case-insensitively.
                if (gmapObjectControl.ID.ToUpper() == id.ToUpper() == false)
                {
                    continue;
                }

                return gmapObjectControl;
            }

            return null;
        }

        /// <summary>
        /// Returns true only when the id names a normal layer itself, after switching to normal
        /// edit mode. When it names an object inside a layer, the map is centred on that object and
        /// the loop goes on through the remaining layers, so the method still ends with false.
        /// </summary>
        private bool MoveToNormalObject(string id)
        {
            if (string.IsNullOrWhiteSpace(id))
            {
                return false;
            }

            List<NormalLayerControl> normalLayerControlList = this.NormalLayerControlList;
            for (int i = 0; i < normalLayerControlList.Count; i++)
            {
                if (normalLayerControlList[i].ID.ToUpper() == id.ToUpper())
                {
                    if (this.GMapEditMode != GMapEditMode.EditNormal)
                    {
                        this.ChangeNormalLayerEditMode();
                    }

                    return true;
                }

                // Layers are checked before their children, so a layer whose ID matches returns
                // before its own children are scanned.
                List<GMapObjectControl> gmapObjectControlList = normalLayerControlList[i].GetAllChildGMapObjectControl();
                int targetIndex = -1;

                for (int j = 0; j < gmapObjectControlList.Count; j ++)
                {
                    if (gmapObjectControlList[j].ID.ToUpper() == id.ToUpper())
                    {
                        if (this.GMapEditMode != GMapEditMode.EditNormal)
                        {
                            this.ChangeNormalLayerEditMode();
                        }

                        // Edit mode is switched before the map is centred on the object's
                        // CenterLatLng, so the move happens in the normal-layer view.
                        this.xGMapControl.Position = gmapObjectControlList[j].CenterLatLng;
                        targetIndex = j;
                        break;
                    }
                }

                // A polygon found this way becomes the only selection and the current polygon. All
                // its vertex markers are unselected and its modify flags are reset, so it starts
                // without pending vertex edits.
                if (targetIndex != -1 && gmapObjectControlList[targetIndex].GMapObjectType == GMapObjectType.Polygon)
                {
                    gmapObjectControlList[targetIndex].SelectOnlyMe();

                    this.currentPolygonControl = (PolygonControl)gmapObjectControlList[targetIndex];

                    for (int j = 0; j < this.currentPolygonControl.m_lstpointControl.Count;  j ++)
                    {
                        this.currentPolygonControl.m_lstpointControl[j].IsSelected = false;
                    }

                    this.currentPolygonControl.m_bModify = false;
                    this.currentPolygonControl.m_bModifyChanged = false;
                }
            }

            return false;
        }

        /// <summary>
        /// Resolves an id that names a building, a floor, or an object on a floor. A building id is
        /// passed on to MoveToNormalObject with the building's linked control, so the result is
        /// whatever that method returns.
        /// </summary>
        private bool MoveToBuildingObject(string id)
        {
            if (string.IsNullOrWhiteSpace(id))
            {
                return false;
            }

            List<BuildingLayerControl> buildingLayerControlList = this.BuildingLayerControlList;
            for (int i = 0; i < buildingLayerControlList.Count; i++)
            {
                if (buildingLayerControlList[i].ID.ToUpper() == id.ToUpper())
                {
                    return this.MoveToNormalObject(buildingLayerControlList[i].LinkedBuildingControlID);
                }

                List<FloorLayerControl> floorLayerControlList = buildingLayerControlList[i].GetFloorControlList();
                for (int j = 0; j < floorLayerControlList.Count; j ++)
                {
                    if (floorLayerControlList[j].ID.ToUpper() == id.ToUpper())
                    {
                        // For a floor, the map is centred on it only when
                        // ChangeBuildingLayerEditMode reports a change; true is returned either
                        // way.
                        bool isChanged = this.ChangeBuildingLayerEditMode(buildingLayerControlList[i].ID, floorLayerControlList[j].ID);

                        if (isChanged == true)
                        {
                            this.xGMapControl.Position = floorLayerControlList[j].CenterLatLng;
                        }

                        return true;
                    }
                    else
                    {
                        // This else branch runs for each floor whose ID does not match, so the
                        // children of every floor of every building are searched until one
                        // matches.
                        List<GMapObjectControl> gmapObjectControlList = floorLayerControlList[j].GetAllChildGMapObjectControl();
                        for (int k = 0; k < gmapObjectControlList.Count; k ++)
                        {
                            if (gmapObjectControlList[k].ID.ToUpper() == id.ToUpper())
                            {
                                // For an object on a floor, the building and floor are made
                                // current and the map is centred on the object whether or not the
                                // mode call reports a change.
                                this.ChangeBuildingLayerEditMode(buildingLayerControlList[i].ID, floorLayerControlList[j].ID);
                                this.xGMapControl.Position = gmapObjectControlList[k].CenterLatLng;

                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Runs on the UI thread. From another thread the work is queued through BeginInvoke, so
        /// the call returns before the map has moved.
        /// </summary>
        public void MoveTo(string id)
        {
            if (this.Dispatcher.CheckAccess())
            {
                this.MoveTo_Internal(id);
            }
            else
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.MoveTo_Internal(id);
                }));
            }
        }

        /// <summary>
        /// Both searches always run, and their results are ignored. An id found among normal-layer
        /// objects and also among building objects therefore moves the map twice, and the building
        /// result is applied last.
        /// </summary>
        private void MoveTo_Internal(string id)
        {
            if (string.IsNullOrWhiteSpace(id))
            {
                return;
            }

            this.MoveToNormalObject(id);
            this.MoveToBuildingObject(id);
        }

        /// <summary>
        /// Sets the map centre directly, queued through the Dispatcher when called off the UI
        /// thread, the same way as MoveTo(string).
        /// </summary>
        public void MoveTo(PointLatLng pointLatLng)
        {
            if (this.Dispatcher.CheckAccess())
            {
                this.xGMapControl.Position = pointLatLng;
            }
            else
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.xGMapControl.Position = pointLatLng;
                }));
            }
        }
        #endregion

        #region Add objects

        /// <summary>
        /// Cameras dropped onto the map get a fixed 200 by 200 size.
        /// </summary>
        public void AddCamera(GMapCamera gmapCamera, DragEventArgs e)
        {
            Size size = new Size(200, 200);
            this.AddCamera(gmapCamera, e, size);
        }

        private void AddCamera(GMapCamera gmapCamera, DragEventArgs e, Size size)
        {
            // The drop point is taken relative to xGMapControl, so it is in map-control
            // coordinates, not container coordinates.
            Point point = e.GetPosition(this.xGMapControl);
            this.AddGMapObject(gmapCamera, point, size, GMapObjectType.Camera);
        }

        /// <summary>
        /// Sensors get a fixed 100 by 100 size, half that of a camera, and are added as
        /// GMapObjectType.Sensor.
        /// </summary>
        public void AddSensor(GMapObject gmapObject, DragEventArgs e)
        {
            Size size = new Size(100, 100);
            this.AddSensor(gmapObject, e, size);
        }

        private void AddSensor(GMapObject gmapObject, DragEventArgs e, Size size)
        {
            Point point = e.GetPosition(this.xGMapControl);
            this.AddGMapObject(gmapObject, point, size, GMapObjectType.Sensor);
        }

        /// <summary>
        /// Alarm outputs use the same 100 by 100 size as sensors but are added as
        /// GMapObjectType.Alarm.
        /// </summary>
        public void AddAlarmOut(GMapObject gmapObject, DragEventArgs e)
        {
            Size size = new Size(100, 100);
            this.AddAlarmOut(gmapObject, e, size);
        }

        private void AddAlarmOut(GMapObject gmapObject, DragEventArgs e, Size size)
        {
            Point point = e.GetPosition(this.xGMapControl);
            this.AddGMapObject(gmapObject, point, size, GMapObjectType.Alarm);
        }
        #endregion

        #region Update

        /// <summary>
        /// Recomputes the screen rectangle of every overlay after the map moves: all normal layers,
        /// only the current building, the current and stored routes, favorite points, the current
        /// distance control, and the current and stored regions. The home UI is refreshed last,
        /// after the rectangles have been updated.
        /// </summary>
        private void UpdateAllObjectsRect()
        {
            List<NormalLayerControl> normalLayerControlList = this.NormalLayerControlList;
            for (int i = 0; i < normalLayerControlList.Count; i++)
            {
                normalLayerControlList[i].UpdateGMapObjectRect();
            }

            // Only the current building is updated; the other building layers keep their old
            // rectangles until one of them becomes current.
            if (this.currentBuildingLayerControl != null)
            {
                this.currentBuildingLayerControl.UpdateGMapObjectRect();
            }

            if (this.currentRouteControl != null)
            {
                this.currentRouteControl.UpdateGMapObjectRect();
            }

            for (int i = 0; i < this.m_lstRouteCtrl.Count; i++)
            {
                m_lstRouteCtrl[i].UpdateGMapObjectRect();
            }

            for (int i = 0; i < this.m_lstFavoritePoint.Count; i++)
            {
                m_lstFavoritePoint[i].UpdateGMapObjectRect();
            }

            if (this.currentDistanceControl != null)
            {
                this.currentDistanceControl.UpdateGMapObjectRect();
            }

            if(this.m_CurrentRegion != null)
            {
                m_CurrentRegion.UpdateGMapObjectRect();
            }

            List<RegionControl> allRegionControlList = this.RegionControlList;
            for (int i = 0; i < allRegionControlList.Count; i++)
            {
                allRegionControlList[i].UpdateGMapObjectRect();
            }

            this.RefreshHomeUI();
        }

        /// <summary>
        /// Handler for the map's position-changed event; it ignores the new point and re-lays every
        /// overlay from the map's current state.
        /// </summary>
        private void xGMapControl_OnPositionChanged(PointLatLng point)
        {
            this.DoWork_PositionChanged();
        }

        private void DoWork_PositionChanged()
        {
            this.UpdateAllObjectsRect();
        }
        #endregion
    }
}
