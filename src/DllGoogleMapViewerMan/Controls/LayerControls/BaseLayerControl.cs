/*
 * Manages one map layer's object controls in two canvases: one for map objects and one for camera
 * field-of-view controls, which are kept apart from their camera icons. Adding places a control in
 * the object canvas and, for a camera icon, its view in the view canvas, updating each control's
 * position first. Removal works by ID, by selection, or on selected favorite points only, and
 * returns the model objects of the removed controls. A camera icon and its view must leave their
 * canvases together, and a removed building is announced through the messenger with its ID and
 * linked building layer ID. Release empties both canvases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.IO;

using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.Model;
using DllGoogleMapViewerMan.EventArguments;
using DllGoogleMapViewerMan.Util;

namespace DllGoogleMapViewerMan.Controls.LayerControls
{
    /// <summary>
    /// The layer itself ignores selection, moving, resizing and modification, and passes position
    /// updates and release on to its children.
    /// </summary>
    public class BaseLayerControl : GMapObjectControl
    {
        protected TextBlock dp = new TextBlock(); // Debug Point

        /// <summary>
        /// Marks this control as a normal layer and puts the layer object's name into the debug
        /// text block.
        /// </summary>
        public BaseLayerControl(GoogleMapControl gmapControl, GMapObject gmapObject) : base(gmapControl, gmapObject)
        {
            this.GMapObjectType = GMapObjectType.NormalLayer;

            // An attached ZIndex of 1 ranks the camera view canvas above siblings left at the
            // default 0 in whatever panel hosts both canvases, so fields of view draw over
            // objects.
            Panel.SetZIndex(xCanvasCameraView, 1);

            this.dp.Text = gmapObject.Name;
        }

        /// <summary>
        /// Holds every object control of the layer; all lookups, removals and selection changes go
        /// through this canvas.
        /// </summary>
        protected Canvas xCanvasObjects = new Canvas();
        /// <summary>
        /// Holds only the camera view controls of camera icons in the object canvas, so they can be
        /// drawn on a separate level.
        /// </summary>
        protected Canvas xCanvasCameraView = new Canvas();

        // 주어진 컨트롤을 현재 레이어 개체 리스트에 추가한다. (카메라 아이콘에 붙어 있지는 않은 시계열, 카메라 화각, 건물 등을 대상으로 한다.)
        public void AddGMapObjectControl(GMapObjectControl control)
        {
            // The control's rectangle is computed from its map object before it joins the canvas,
            // so it appears at the right place on the first layout.
            control.UpdateGMapObjectRect();
            
            this.xCanvasObjects.Children.Add(control); // 명시적으로 컨트롤을 추가한다.

            // 카메라 아이콘일 경우 화각 정보도 추가한다. (카메라 화각은 카메라 아이콘에 붙어 있지는 않다.)
            if(control is CameraIconControl)
            {
                (control as CameraIconControl).CameraViewControl.UpdateGMapObjectRect();
                (control as CameraIconControl).CameraViewControl.UpdateConnectLinePosition();
                
                this.xCanvasCameraView.Children.Add((control as CameraIconControl).CameraViewControl); // 카메라 화각을 추가한다.
            }
        }

        // 주어진 id와 매칭되는 객체를 찾아 컨트롤 리스트에서 제거한다. [GMapObject 리스트 반환]
        public GMapObject RemoveObject(string id)
        {
            // Wraps the single ID in a one-element list so the same matching and release steps as
            // the bulk removal apply.
            List<string> idList = new List<string>();
            idList.Add(id);

            List<GMapObject> removedObjList = this.RemoveObjects(idList);

            // If several children share the ID, all are removed but only the first entry is
            // returned; with children "A1", "B2", "a1" and ID "a1", the backward scan finds index
            // 2 first, so that object is returned. With no match the result is null.
            if (removedObjList.Count > 0)
                return removedObjList[0];
            else
                return null;
        }

        // 주어진 ID 리스트에 포함된 객체들을 찾아 컨트롤 리스트에서 일제히 제거한다. [GMapObject 리스트 반환]
        public List<GMapObject> RemoveObjects(List<string> idList)
        {
            // Every ID in the list is checked against every child, and matching does not stop at
            // the first hit, so duplicates of one ID all get removed.
            List<GMapObject> removedObjList = new List<GMapObject>();

            for(int i = 0; i < idList.Count; i++)
            {
                // Walking from the last child down lets RemoveAt(j) drop an element without
                // shifting the children still to be visited.
                for(int j = this.xCanvasObjects.Children.Count - 1; j >= 0; j--)
                {
                    GMapObjectControl foundObjectControl = this.xCanvasObjects.Children[j] as GMapObjectControl;

                    // IDs are compared upper-cased, so "a1" and "A1" match.
                    if (foundObjectControl != null && foundObjectControl.ID.ToUpper() == idList[i].ToUpper())
                    {
                        removedObjList.Add(foundObjectControl.GMapObject);

                        if (foundObjectControl is BuildingControl)
                        {
                            // The ID and linked layer ID are read before Release so the
                            // notification still carries them after the control is torn down.
                            string removedBuildingControlID = foundObjectControl.ID;
                            string removedBuildingControlLinkedBuildingLayerControlID = (foundObjectControl as BuildingControl).LinkedBuildingLayerControlID;

                            foundObjectControl.Release();
                            this.xCanvasObjects.Children.RemoveAt(j);

                            // The notification is sent only after the control has left the canvas.
                            GMapMessenger.Instance.NotifyGMapBuildingControlRemoved(removedBuildingControlID, removedBuildingControlLinkedBuildingLayerControlID);
                        }
                        else
                        {
                            if(foundObjectControl is CameraIconControl)
                            {
                                // A camera view is detached from its own canvas first, then
                                // released, so no released view stays visible after its icon is
                                // removed.
                                if (this.xCanvasCameraView.Children.Contains((foundObjectControl as CameraIconControl).CameraViewControl))
                                {
                                    this.xCanvasCameraView.Children.Remove((foundObjectControl as CameraIconControl).CameraViewControl);
                                }

                                (foundObjectControl as CameraIconControl).CameraViewControl.Release();
                            }

                            foundObjectControl.Release();
                            this.xCanvasObjects.Children.RemoveAt(j);
                        }
                    }
                }
            }

            // Order follows the scan: grouped by ID order, and within one ID from the highest
            // child index down.
            return removedObjList;
        }

        // 현재 리스트 중 IsSelected 상태인 객체들만 일제히 제거한다. [GMapObject 리스트 반환]
        public List<GMapObject> RemoveSelectedObjects()
        {
            List<GMapObject> removedObjList = new List<GMapObject>();

            // Backward iteration again keeps indexes valid while selected children are removed.
            for (int i = this.xCanvasObjects.Children.Count - 1; i >= 0; i--)
            {
                GMapObjectControl foundObjectControl = this.xCanvasObjects.Children[i] as GMapObjectControl;

                if (foundObjectControl != null && foundObjectControl.IsSelected)
                {
                    removedObjList.Add(foundObjectControl.GMapObject);

                    // A camera icon's view leaves the view canvas and is released before the icon
                    // itself.
                    if (foundObjectControl is CameraIconControl)
                    {
                        if (this.xCanvasCameraView.Children.Contains((foundObjectControl as CameraIconControl).CameraViewControl))
                        {
                            this.xCanvasCameraView.Children.Remove((foundObjectControl as CameraIconControl).CameraViewControl);
                        }

                        (foundObjectControl as CameraIconControl).CameraViewControl.Release();
                    }
                    else if (foundObjectControl is BuildingControl)
                    {
                        string removedBuildingControlID = foundObjectControl.ID;
                        string removedBuildingControlLinkedBuildingLayerControlID = (foundObjectControl as BuildingControl).LinkedBuildingLayerControlID;

                        GMapMessenger.Instance.NotifyGMapBuildingControlRemoved(removedBuildingControlID, removedBuildingControlLinkedBuildingLayerControlID);
                        continue;
                    }

                    foundObjectControl.Release();
                    this.xCanvasObjects.Children.RemoveAt(i);
                }
            }

            return removedObjList;
        }

        // 현재 리스트 중 IsSelected 상태인 객체들 중 FavoritePointControl 객체만 일제히 제거한다 (연결된 파일은 NotifyGMapFavoriteRemoved를 받는 폼에서 삭제한다). [GMapObject 리스트 반환]
        public List<GMapObject> RemoveSelectedFavoritePoints()
        {
            List<GMapObject> removedObjList = new List<GMapObject>();

            // Only selected favorite points are removed; other selected controls stay in the
            // canvas.
            for (int i = this.xCanvasObjects.Children.Count - 1; i >= 0; i--)
            {
                GMapObjectControl foundObjectControl = this.xCanvasObjects.Children[i] as GMapObjectControl;

                if (foundObjectControl != null && foundObjectControl is FavoritePointControl && foundObjectControl.IsSelected)
                {
                    removedObjList.Add(foundObjectControl.GMapObject);

                    foundObjectControl.Release();
                    this.xCanvasObjects.Children.RemoveAt(i);
                }
            }

            return removedObjList;
        }

        /// <summary>
        /// Visits only the object canvas, so camera views in the view canvas are not unselected
        /// here.
        /// </summary>
        public void UnselectAllChild()
        {
            List<GMapObjectControl> listChildGMapObjectControl = this.GetAllChildGMapObjectControl();

            for (int i = 0; i < listChildGMapObjectControl.Count; i++)
            {
                listChildGMapObjectControl[i].Unselect();
            }
        }
        
        /// <summary>
        /// Returns a new list in child order, skipping children that are not map object controls;
        /// later changes to the canvas don't alter it.
        /// </summary>
        public List<GMapObjectControl> GetAllChildGMapObjectControl()
        {
            List<GMapObjectControl> listChildObject = new List<GMapObjectControl>();

            for (int i = 0; i < this.xCanvasObjects.Children.Count; i++)
            {
                if (this.xCanvasObjects.Children[i] is GMapObjectControl)
                {
                    listChildObject.Add(this.xCanvasObjects.Children[i] as GMapObjectControl);
                }
            }

            return listChildObject;
        }

        /// <summary>
        /// Camera icons are read from the object canvas; their views live in the other canvas.
        /// </summary>
        public List<CameraIconControl> GetAllCameraIconControl()
        {
            List<CameraIconControl> listCameraIconControl = new List<CameraIconControl>();

            for (int i = 0; i < this.xCanvasObjects.Children.Count; i++)
            {
                CameraIconControl cameraIconControl = this.xCanvasObjects.Children[i] as CameraIconControl;

                if (cameraIconControl != null)
                {
                    if (cameraIconControl != null)
                        listCameraIconControl.Add(cameraIconControl);
                }
            }

            return listCameraIconControl;
        }

        public List<BuildingControl> GetAllBuildingControl()
        {
            List<BuildingControl> listBuildingControl = new List<BuildingControl>();

            for (int i = 0; i < this.xCanvasObjects.Children.Count; i++)
            {
                BuildingControl buildingControl = this.xCanvasObjects.Children[i] as BuildingControl;

                if (buildingControl != null)
                    listBuildingControl.Add(buildingControl);

            }

            return listBuildingControl;
        }

        /// <summary>
        /// Lists the views currently in the view canvas, which can differ from the icons' views if
        /// one was never added or already removed.
        /// </summary>
        public List<CameraViewControl> GetAllCameraViewControl()
        {
            List<CameraViewControl> listCameraViewControl = new List<CameraViewControl>();

            for (int i = 0; i < this.xCanvasCameraView.Children.Count; i++)
            {
                CameraViewControl cameraViewControl = this.xCanvasCameraView.Children[i] as CameraViewControl;

                if (cameraViewControl != null)
                    listCameraViewControl.Add(cameraViewControl);
            }

            return listCameraViewControl;
        }

        /// <summary>
        /// Collects polygon controls from the object canvas in child order.
        /// </summary>
        public List<PolygonControl> GetAllPolygonControl()
        {
            List<PolygonControl> listPolygonControl = new List<PolygonControl>();

            for (int i = 0; i < this.xCanvasObjects.Children.Count; i++)
            {
                GMapObjectControl gmapObjectControl = this.xCanvasObjects.Children[i] as GMapObjectControl;

                if (gmapObjectControl != null && gmapObjectControl is PolygonControl)
                {
                    listPolygonControl.Add(gmapObjectControl as PolygonControl);
                }
            }

            return listPolygonControl;
        }

        #region GMapObjectControl 상속

        /// <summary>
        /// The overrides from here on, except Release and UpdateGMapObjectRect, do nothing, so a
        /// layer is never selected, moved, resized or modified as an object of its own.
        /// </summary>
        public override void AutoSelect(Rect trackerRect)
        {
            return;
        }

        public override void Select()
        {
            return;
        }

        public override void Unselect()
        {
            return;
        }

        public override void ForceMove(Point newLeftTopPoint)
        {
            return;
        }

        public override void ForceMove(Rect mouseDownRect, double gapX, double gapY)
        {
            return;
        }

        public override void ForceResize(Rect originRect, double gapX, double gapY, GMapResizeType resizeType)
        {
            return;
        }

        public override void ForceResize(Rect newRect)
        {
            return;
        }

        public override void Modify(GMapObject gmapObject)
        {
            return;
        }

        public override void Release()
        {
            // Children are released from the end of the list toward the start, with buildings
            // announced and camera views released as in RemoveObjects.
            List<GMapObjectControl> listChildGMapObjectControl = GMapLayerUtil.GetAllChildGMapObjectControl(this.xCanvasObjects);

            for (int i = listChildGMapObjectControl.Count - 1 ; i >= 0; i--)
            {
                GMapObjectControl gmapObjectControl = listChildGMapObjectControl[i];

                if (gmapObjectControl != null)
                {
                    if (gmapObjectControl is BuildingControl)
                    {
                        string removedBuildingControlID = gmapObjectControl.ID;
                        string removedBuildingControlLinkedBuildingLayerControlID = (gmapObjectControl as BuildingControl).LinkedBuildingLayerControlID;

                        gmapObjectControl.Release();
                        this.xCanvasObjects.Children.RemoveAt(i);

                        GMapMessenger.Instance.NotifyGMapBuildingControlRemoved(removedBuildingControlID, removedBuildingControlLinkedBuildingLayerControlID);
                    }
                    else
                    {
                        if (gmapObjectControl is CameraIconControl)
                        {
                            if (this.xCanvasCameraView.Children.Contains((gmapObjectControl as CameraIconControl).CameraViewControl))
                            {
                                this.xCanvasCameraView.Children.Remove((gmapObjectControl as CameraIconControl).CameraViewControl);
                            }

                            (gmapObjectControl as CameraIconControl).CameraViewControl.Release();
                        }

                        gmapObjectControl.Release();
                        this.xCanvasObjects.Children.RemoveAt(i);
                    }
                }
            }

            // Clearing both canvases afterwards drops anything still left, including children that
            // are not map object controls and views whose icon was not found.
            this.xCanvasObjects.Children.Clear();
            this.xCanvasCameraView.Children.Clear();
        }

        /// <summary>
        /// Recomputes the rectangle of every child in the object canvas, as after a change of map
        /// view.
        /// </summary>
        public override void UpdateGMapObjectRect()
        {
            List<GMapObjectControl> listChildGMapObjectControl = GMapLayerUtil.GetAllChildGMapObjectControl(this.xCanvasObjects);

            for (int i = 0; i < listChildGMapObjectControl.Count; i++)
            {
                listChildGMapObjectControl[i].UpdateGMapObjectRect();

                CameraIconControl foundCameraIconControl = listChildGMapObjectControl[i] as CameraIconControl;

                if(foundCameraIconControl != null)
                {
                    // Camera views sit in the other canvas and would not be reached by the loop,
                    // so each is updated through its icon, together with the line that connects it
                    // to the icon.
                    foundCameraIconControl.CameraViewControl.UpdateGMapObjectRect();
                    foundCameraIconControl.CameraViewControl.UpdateConnectLinePosition();
                }
            }
        }

        #endregion
    }
}
