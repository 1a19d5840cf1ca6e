/*
 * Handles mouse gestures on the map grid and manages the map objects they create, edit and link.
 * On left-button down, the current GMapMouseOperation and the Ctrl/Shift keys decide whether a
 * gesture starts. If it does, the mouse is captured and mouseDownPoint is stored; MouseMove sizes
 * the xTracker rubber band from that point, and MouseLeftButtonUp reads the band back as a Rect to
 * select objects, create a camera, or add a point to the polygon, route or distance control being
 * drawn. The other methods find object controls by ID across layers and add or modify icons,
 * polygons, favorite points, regions and routes. Each BuildingControl is paired with a
 * BuildingLayerControl whose events keep the building, its floors and their children in step, and
 * a double-click on a building fits the zoom to it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using DllGoogleMapViewerMan.Controls.LayerControls;
using DllGoogleMapViewerMan.EventArguments;
using DllGoogleMapViewerMan.Model.Layers;
using DllGoogleMapViewerMan.Model;
using DllGoogleMapViewerMan.Util;
using DllGoogleMapViewerMan.Common;

using CommonLib;
using CommonLib.Channels;
using XScreenCtrl;

namespace DllGoogleMapViewerMan.Controls
{
    /// <summary>
    /// GMapContainerControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class GMapContainerControl : UserControl
    {
        /// <summary>
        /// GGridMain에 대한 MouseLeftButtonDown 이벤트 처리
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">MouseButtonEventArgs 정보</param>
        /// <remarks></remarks>
        private void xGridMain_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DebugView.Trace(3, "[gmapTrace02] xGridMain_MouseLeftButtonDown");

            // Only SelectObject and MapPanning modes can ignore a press; every other mode always
            // goes on to start a gesture.
            if (GMapMouseOperation == GMapMouseOperation.SelectObject || GMapMouseOperation == GMapMouseOperation.MapPanning)
            {
                bool isMouseDownToObject = false;

                if (GMapMouseOperation == GMapMouseOperation.SelectObject)
                {
                    // In SelectObject mode a press selects by default. Ctrl cancels that, but
                    // Shift is checked afterwards and wins, so Ctrl+Shift still selects.
                    isMouseDownToObject = true;

                    //Ctrl Key를 누르면 객체 선택은 일어나지 않는다.
                    if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                    {
                        isMouseDownToObject = false;
                    }

                    //Shift Key를 누르면 강제 객체 선택
                    if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                    {
                        isMouseDownToObject = true;
                    }
                }
                else if (GMapMouseOperation == GMapMouseOperation.MapPanning)
                {
                    // MapPanning reverses the default: a plain press is left to the map for
                    // panning, and only Ctrl turns it into an object selection.
                    isMouseDownToObject = false;

                    //Ctrl Key를 누르면 객체 선택이 일어난다.
                    if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                    {
                        isMouseDownToObject = true;
                    }
                }

                DebugView.Trace(2, "[gmapTrace25] xGridMain.IsSelectObjectMode = {0}", isMouseDownToObject);

                // Returning here leaves isMouseDown false, so MouseMove and MouseLeftButtonUp do
                // nothing for this gesture.
                if (!isMouseDownToObject)
                {
                    return;
                }
            }

            isMouseDown = true;

            // The start point is taken relative to xGMapControl, the same reference MouseMove and
            // MouseLeftButtonUp use, so the tracker and the points added later share one
            // coordinate space.
            mouseDownPoint = e.GetPosition(this.xGMapControl);
            DebugView.Trace(1, "[gmapTrace02] MouseCapture 시작 !!");
            // Capturing on xGridMain keeps move and button-up events arriving while the pointer is
            // outside the grid, so the gesture ends in MouseLeftButtonUp, which releases the
            // capture.
            Mouse.Capture(this.xGridMain);
            DebugView.Trace(1, "[gmapTrace02] MouseCapture 성공 !!");

            // These modes only need the click location on release, so the rubber-band tracker is
            // not shown for them.
            if (GMapMouseOperation == GMapMouseOperation.AddPolygon ||
                GMapMouseOperation == GMapMouseOperation.SetRoute ||
                GMapMouseOperation == GMapMouseOperation.SetDistance ||
                GMapMouseOperation == GMapMouseOperation.AddSpot)
            {
                return;
            }

            // The tracker starts as a zero-size box at the press point, and MouseMove grows it.
            Canvas.SetLeft(xTracker, mouseDownPoint.X);
            Canvas.SetTop(xTracker, mouseDownPoint.Y);
            xTracker.Width = 0;
            xTracker.Height = 0;
            xTracker.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// GGridMain에 대한 MouseMove 이벤트 처리
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">MouseEventArgs 정보</param>
        /// <remarks></remarks>
        private void xGridMain_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves without an accepted press, such as hovering or a press passed on for panning,
            // are ignored.
            if (!isMouseDown)
            {
                return;
            }

            // In the polygon, route and distance modes points are added only on button up, so
            // dragging leaves the tracker alone. AddSpot is not in this list, so its tracker size
            // is still updated.
            if (GMapMouseOperation == GMapMouseOperation.AddPolygon)
            {
                return;
            }

            else if (GMapMouseOperation == GMapMouseOperation.SetRoute)
            {
                return;
            }

            else if (GMapMouseOperation == GMapMouseOperation.SetDistance)
            {
                return;
            }

            // The pointer is clamped to the grid's actual size so the box never extends past the
            // visible map; on an 800x600 grid, a pointer at (-20, 650) becomes (0, 600).
            Point curPoint = e.GetPosition(this.xGMapControl);

            if (curPoint.X < 0)
            {
                curPoint.X = 0;
            }

            if (curPoint.Y < 0)
            {
                curPoint.Y = 0;
            }

            if (curPoint.X > this.xGridMain.ActualWidth)
            {
                curPoint.X = this.xGridMain.ActualWidth;
            }

            if (curPoint.Y > this.xGridMain.ActualHeight)
            {
                curPoint.Y = this.xGridMain.ActualHeight;
            }

            double left;

            // On each axis the box's corner is the smaller coordinate and its size is the absolute
            // difference, so a drag in any direction gives a positive size. A press at (100, 80)
            // with the pointer at (40, 120) gives left 40, top 80, width 60, height 40.
            if (mouseDownPoint.X < curPoint.X)
            {
                left = mouseDownPoint.X;
            }
            else
            {
                left = curPoint.X;
            }

            double top;

            if (mouseDownPoint.Y < curPoint.Y)
            {
                top = mouseDownPoint.Y;
            }
            else
            {
                top = curPoint.Y;
            }

            double width = Math.Abs(curPoint.X - mouseDownPoint.X);
            double height = Math.Abs(curPoint.Y - mouseDownPoint.Y);

            Canvas.SetLeft(xTracker, left);
            Canvas.SetTop(xTracker, top);
            xTracker.Width = width;
            xTracker.Height = height;
        }

        /// <summary>
        /// Finds the route control whose ID equals strData exactly (case-sensitive) and makes it
        /// the route being edited. It is marked as modified, unlocked, put into modify state and
        /// selected alone, and the map is centred on its first point if it has one. If no ID
        /// matches, nothing changes.
        /// </summary>
        public void ModifyRoute(string strData)
        {
            for (int i = 0; i < m_lstRouteCtrl.Count; i++)
            {
                if (m_lstRouteCtrl[i].ID == strData)
                {
                    currentRouteControl = m_lstRouteCtrl[i];
                    currentRouteControl.m_bModify = true;

                    // After removal the route exists only in currentRouteControl until
                    // SetCurrentRouteToList adds it back. The loop breaks right after, so the
                    // decremented index is not used again.
                    m_lstRouteCtrl.RemoveAt(i--);
                    currentRouteControl.IsLocked = false;
                    currentRouteControl.Modify(true);
                    currentRouteControl.SelectOnlyMe();

                    if (currentRouteControl.routePointControlList.Count > 0)
                    {
                        this.MoveTo(currentRouteControl.routePointControlList[0].CenterLatLng);
                    }
                    break;
                }
            }
        }
        
        /// <summary>
        /// Moves the current route back into m_lstRouteCtrl and re-adds it as the last child of
        /// xCanvasNormalLayerControls, removing it first so it is not added twice. The route is
        /// centred on the current map position and its rectangle is recalculated.
        /// SelectRouteObjects then selects the cameras and sensors it crosses, and finally the
        /// route itself is unselected. With no current route it returns at once.
        /// </summary>
        public void SetCurrentRouteToList()
        {
            if (currentRouteControl == null)
            {
                return;
            }

            this.m_lstRouteCtrl.Add(this.currentRouteControl);

            if (this.xCanvasNormalLayerControls.Children.Contains(currentRouteControl))
            {
                this.xCanvasNormalLayerControls.Children.Remove(currentRouteControl);
            }

            // currentRouteControl is cleared before the remaining steps, so they reach the route
            // only through the last list entry.
            this.currentRouteControl = null;

            this.m_lstRouteCtrl[this.m_lstRouteCtrl.Count - 1].CenterLatLng = this.xGMapControl.Position;

            this.xCanvasNormalLayerControls.Children.Add(this.m_lstRouteCtrl[this.m_lstRouteCtrl.Count - 1]);

            this.m_lstRouteCtrl[this.m_lstRouteCtrl.Count - 1].UpdateGMapObjectRect();
            this.SelectRouteObjects(this.m_lstRouteCtrl[this.m_lstRouteCtrl.Count - 1]);
            this.m_lstRouteCtrl[this.m_lstRouteCtrl.Count - 1].Unselect();
        }

        /// <summary>
        /// Route XML 처리
        /// </summary>
        /// <param name="strData"></param>
        /// <remarks></remarks>
        public void SetRoute(string strData)
        {
            // Parsing is left to GMapFavoriteRoute; this method stores nothing from the result.
            GMapFavoriteRoute.ParseXml(strData);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            
        }
         

        /// <summary>
        /// GGridMain에 대한 MouseLeftButtonUp 이벤트 처리
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">MouseButtonEventArgs 정보</param>
        /// <remarks></remarks>
        private void xGridMain_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DebugView.Trace(3, "[gmapTrace02] xGridMain_MouseLeftButtonUp");

            // A release with no accepted press, for example after MapPanning passed the press to
            // the map, does nothing.
            if (!isMouseDown)
            {
                return;
            }

            isMouseDown = false;
            // The press state is reset before any branch runs, so an early return in any branch
            // below still ends the gesture.
            mouseDownPoint = new Point(0.0d, 0.0d);

            Rect rect = new Rect();

            // The rectangle is read back from the tracker as MouseMove left it, in xGMapControl
            // coordinates. If the pointer never moved, it has zero size at the press point.
            rect.X = Canvas.GetLeft(xTracker);
            rect.Y = Canvas.GetTop(xTracker);
            rect.Width = xTracker.Width;
            rect.Height = xTracker.Height;

            // Capture is released before branching so that the early returns below cannot leave
            // the mouse captured.
            Mouse.Capture(null);

            // In SelectObject mode, Shift sends the rectangle to ForceSelectObject instead of
            // SelectObject. ModifyObject and MapPanning always use SelectObject.
            if (GMapMouseOperation == GMapMouseOperation.SelectObject)
            {
                if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                {
                    ForceSelectObject(rect);
                }
                else
                {
                    SelectObject(rect);
                }
            }
            else if (GMapMouseOperation == GMapMouseOperation.ModifyObject)
            {
                SelectObject(rect);
            }
            else if (GMapMouseOperation == GMapMouseOperation.MapPanning)
            {
                SelectObject(rect);
            }
            else if (GMapMouseOperation == GMapMouseOperation.AddCamera)
            {
                // A drag no larger than objectCreateMinPixel in both width and height counts as a
                // click and creates nothing; exceeding the limit on either axis is enough to
                // create.
                if (rect.Width <= objectCreateMinPixel && rect.Height <= objectCreateMinPixel)
                {
                    CollapseTracker();
                    return;
                }

                // The new camera gets a fresh GUID as its ID and is placed in the dragged
                // rectangle through AddGMapObject.
                Guid guid = Guid.NewGuid();
                GMapCamera gmapCamera = new GMapCamera(guid.ToString(), "TempCameraIcon", "000.000.000.000", 0, string.Empty, CHANNEL_SUB_TYPE.SVC_VIDEO, false, 0, 0, 0, true, false, true, true, 
                                                        36, 36,
                                                        150, -150,
                                                        20, 30,
                                                        36, 36);
                
                this.AddGMapObject(gmapCamera, rect, GMapObjectType.Camera);
            }
            else if (GMapMouseOperation == GMapMouseOperation.AddMovie)
            {
                // For AddMovie only the small-drag check runs; a larger drag just reaches the
                // tracker collapse below.
                if (rect.Width <= objectCreateMinPixel && rect.Height <= objectCreateMinPixel)
                {
                    CollapseTracker();
                    return;
                }
            }
            else if (GMapMouseOperation == GMapMouseOperation.AddPolygon)
            {
                // Each release in the point-placing modes adds one vertex at the release position
                // to the control being drawn. With no current control, the click is ignored.
                if (currentPolygonControl != null)
                {
                    Point point = e.GetPosition(this.xGMapControl);
                    currentPolygonControl.AddPoint(point);
                }
            }
            else if (GMapMouseOperation == GMapMouseOperation.SetRoute)
            {
                if (currentRouteControl != null)
                {
                    Point point = e.GetPosition(this.xGMapControl);
                    currentRouteControl.AddPoint(point);
                    // After each new route point, the cameras and sensors the route now crosses
                    // are selected again.
                    this.SelectRouteObjects(currentRouteControl);
                }
            }
            else if (GMapMouseOperation == GMapMouseOperation.SetDistance)
            {
                if (currentDistanceControl != null)
                {
                    Point point = e.GetPosition(this.xGMapControl);
                    currentDistanceControl.AddPoint(point);
                }
            }
            else if (GMapMouseOperation == GMapMouseOperation.AddSpot)
            {
                // The spot becomes a favorite point with a new GUID at the latitude/longitude
                // under the release point. It is handed to GMapMessenger rather than added as a
                // control here, and the method returns before CollapseTracker, since this mode's
                // press never showed the tracker.
                string strfavoriteID = System.Guid.NewGuid().ToString();
                Point spotPoint = e.GetPosition(this.xGMapControl);
                PointLatLng latlng = this.FromLocalToLatLng(spotPoint);
                GMapFavoritePoint point = new GMapFavoritePoint(strfavoriteID, "", new PointLatLng(latlng.Lat, latlng.Lng), "", 12, "#FF000000", true);

                GMapMessenger.Instance.NotifyGMapAddFavoriteCompleted(point, true);
                return;
            }

            // Every branch that falls through to here hides and resets the tracker so it does not
            // stay on screen after the gesture.
            this.CollapseTracker();
        }

        /// <summary>
        /// Tracker Collapse 처리
        /// </summary>
        /// <remarks></remarks>
        private void CollapseTracker()
        {
            // Position and size are reset along with the visibility, which leaves the tracker at
            // the origin with zero size until the next press sets it up again.
            Canvas.SetLeft(xTracker, 0);
            Canvas.SetTop(xTracker, 0);
            xTracker.Width = 0;
            xTracker.Height = 0;
            xTracker.Visibility = System.Windows.Visibility.Collapsed;
        }

        #region " 1. GMapObjectControl Access 처리 "
        /// <summary>
        /// GMapObjectControl 목록 만들기
        /// </summary>
        /// <returns></returns>
        private List<GMapObjectControl> GetAllAvailableGMapObjectList()
        {
            // Builds a new list on each call: all normal-layer controls, followed by the children
            // of the current floor layer if one is set. Other floors' controls are not included,
            // so lookups and route selection see only the open floor.
            List<GMapObjectControl> lstReturn = new List<GMapObjectControl>();

            lstReturn.AddRange(NormalLayerGMapObjectControlList);
            
            if (currentFloorLayerControl != null)
            {
                lstReturn.AddRange(currentFloorLayerControl.GetAllChildGMapObjectControl());
            }
            
            return lstReturn;
        }

        /// <summary>
        /// Route Control에 포함된 Object 선택
        /// </summary>
        /// <param name="routeCtrl">Route Control</param>
        /// <remarks></remarks>
        private void SelectRouteObjects(RouteControl routeCtrl)
        {
            // Selection is rebuilt from scratch. Everything is unselected first, then each camera
            // or sensor control whose rectangle the route intersects is selected; other control
            // types and null entries are skipped.
            this.UnselectAll();

            List<GMapObjectControl> lstCameraControl = GetAllAvailableGMapObjectList();
            
            for (int i = 0; i < lstCameraControl.Count; i++)
            {
                GMapObjectControl currCtrl = lstCameraControl[i];

                if (currCtrl == null)
                {
                    continue;
                }

                if (currCtrl is CameraIconControl)
                {
                    CameraIconControl camCtrl = currCtrl as CameraIconControl;
                    if (routeCtrl.Intersect(camCtrl.GetRect()))
                    {
                        camCtrl.Select();
                    }
                    continue;
                }
                
                if (currCtrl is SensorControl)
                {
                    SensorControl sensorCtrl = currCtrl as SensorControl;
                    if (routeCtrl.Intersect(sensorCtrl.GetRect()))
                    {
                        sensorCtrl.Select();
                    }
                    continue;
                }

            }
        }
            
        /// <summary>
        /// GMapObject 수정 처리
        /// </summary>
        /// <param name="gmapUIObject"></param>
        /// <remarks></remarks>
        public void ModifyObjectRect(GMapUIObject gmapUIObject)
        {
            // If no control is found for the ID, nothing changes.
            GMapObjectControl control = this.FindGMapObjectControl(gmapUIObject.ID);

            if (control == null)
            {
                return;
            }

            control.Modify(gmapUIObject);
        }

        /// <summary>
        /// 전체 Available 레이어에서 GMapObjectControl 찾기
        /// </summary>
        /// <param name="id">찾고자하는 ID</param>
        /// <returns>GMapObjectControl 객체</returns>
        /// <remarks></remarks>
        public GMapObjectControl GetGMapObjectControlFromAvailableLayers(string id)
        {
            // IDs are compared without regard to case by upper-casing both sides. A null, empty or
            // whitespace-only ID returns null without searching. The first match wins, checking
            // normal-layer controls before current-floor controls.
            if (string.IsNullOrWhiteSpace(id))
            {
                return null;
            }

            List<GMapObjectControl> lstGMapObjectControl = GetAllAvailableGMapObjectList();

            for (int i = 0; i < lstGMapObjectControl.Count; i++)
            {
                GMapObjectControl control = lstGMapObjectControl[i];

                if (control != null)
                {
                    if (control.ID.ToUpper() == id.ToUpper())
                    {
                        return control;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 일반 Group Layer에서 GMapObjectControl 찾기
        /// </summary>
        /// <param name="id">찾고자 하는 ID</param>
        /// <returns>GMapObjectControl 객체</returns>
        /// <remarks></remarks>
        public GMapObjectControl GetGMapObjectControlFromNormalLayers(string id)
        {
            if (string.IsNullOrWhiteSpace(id))
            {
                return null;
            }

            // Same case-insensitive search as above, but only over the normal-layer controls, so
            // objects on floors are never found here.
            List<GMapObjectControl> lstGMapObjectControl = NormalLayerGMapObjectControlList;

            for (int i = 0; i < lstGMapObjectControl.Count; i++)
            {
                GMapObjectControl control = lstGMapObjectControl[i];

                if (control != null)
                {
                    if (control.ID.ToUpper() == id.ToUpper())
                    {
                        return control;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 전체 Layer에서 GMapObjectControl 찾기
        /// </summary>
        /// <param name="id">찾고자 하는 ID</param>
        /// <returns>GMapObjectControl 객체</returns>
        /// <remarks></remarks>
        private GMapObjectControl GetGMapObjectControlFromTotalLayers(string id)
        {
            if (string.IsNullOrWhiteSpace(id))
            {
                return null;
            }

            // TotalGMapObjectControlList is searched first, then the FavoritePointControl children
            // of xCanvasNormalLayerControls, so a favorite point on the normal canvas is also
            // found by ID.
            List<GMapObjectControl> lstGMapObjectControl = TotalGMapObjectControlList;

            for (int i = 0; i < lstGMapObjectControl.Count; i++)
            {
                GMapObjectControl control = lstGMapObjectControl[i];

                if (control != null)
                {
                    if (control.ID.ToUpper() == id.ToUpper())
                    {
                        return control;
                    }
                }

            }

            for (int i = 0; i < xCanvasNormalLayerControls.Children.Count; i++)
            {
                FavoritePointControl control = xCanvasNormalLayerControls.Children[i] as FavoritePointControl;

                if (control != null)
                {
                    if (control.ID.ToUpper() == id.ToUpper())
                    {
                        return control;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 현재 노말 레이어 정보
        /// </summary>
        /// <returns></returns>
        private GMapNormalLayer GetParentNormalLayer()
        {
            // Returns null when no normal layer is current or its model is not a GMapNormalLayer;
            // the latitude/longitude overload of AddIcon then adds nothing.
            if (this.currentNormalLayerControl == null)
            {
                return null;
            }

            return this.currentNormalLayerControl.GMapObject as GMapNormalLayer;
        }
        #endregion

        #region " 2. CCTV 관리자 "

        #region " 2.1 Icon 처리 "
        /// <summary>
        /// Icon 추가 처리
        /// </summary>
        /// <param name="gmapIcon"></param>
        /// <remarks></remarks>
        public void AddIcon(GMapIcon gmapIcon)
        {
            // The icon image must exist under GMapConstSet.GMapImagePath; otherwise a localized
            // not-found message is shown and nothing is added. This overload places the icon by
            // its pixel rectangle.
            string FileWithPath = GMapConstSet.GMapImagePath + gmapIcon.FileNameExtOnly;
            if (!File.Exists(FileWithPath))
            {
                MessageBox.Show(CommonLanguage.GetText("IDS_CMS_FILE_NOT_FOUND"));
                return;
            }

            this.AddGMapObject(gmapIcon, new Rect(gmapIcon.ObjectX, gmapIcon.ObjectY, gmapIcon.ObjectWidth, gmapIcon.ObjectHeight), GMapObjectType.Icon);
        }

        /// <summary>
        /// This overload places the icon by latitude/longitude. It also needs a current normal
        /// layer, whose ID becomes the icon's ParentID before the icon is added.
        /// </summary>
        public void AddIcon(GMapIcon gmapIcon, PointLatLng centerLatLng, PointLatLng boundLatLng)
        {
            string FileWithPath = GMapConstSet.GMapImagePath + gmapIcon.FileNameExtOnly;
            if (!File.Exists(FileWithPath))
            {
                MessageBox.Show(CommonLanguage.GetText("IDS_CMS_FILE_NOT_FOUND"));
                return;
            }

            GMapNormalLayer resultCtrl = GetParentNormalLayer();

            if (resultCtrl == null)
            {
                return;
            }

            gmapIcon.ParentID = resultCtrl.ID;

            this.AddGMapObject(gmapIcon, centerLatLng, boundLatLng, GMapObjectType.Icon, true);
        }

        /// <summary>
        /// Icon 수정 처리
        /// </summary>
        /// <param name="gmapIcon"></param>
        /// <remarks></remarks>
        public void ModifyIcon(GMapIcon gmapIcon)
        {
            // The control is looked up before the image check, so an unknown ID returns without a
            // message. After the change, the rectangle is recalculated and the modification is
            // broadcast through GMapMessenger.
            IconControl iconControl = this.FindGMapObjectControl(gmapIcon.ID) as IconControl;

            if (iconControl == null)
            {
                return;
            }

            string FileWithPath = GMapConstSet.GMapImagePath + gmapIcon.FileNameExtOnly;
            if (!File.Exists(FileWithPath))
            {
                MessageBox.Show(CommonLanguage.GetText("IDS_CMS_FILE_NOT_FOUND"));
                return;
            }
            iconControl.Modify(gmapIcon);
            iconControl.UpdateGMapObjectRect();

            GMapMessenger.Instance.NotifyGMapObjectModified(iconControl.GMapObject);
        }
        #endregion

        #region " 2.2 Polygon 처리"
        /// <summary>
        /// Polygon 생성 완료 처리
        /// </summary>
        /// <param name="gmapPolygon"></param>
        /// <remarks></remarks>
        public void LoadPolygonFinished(GMapPolygon gmapPolygon)
        {
            // The polygon is stored in m_lstPolygonControl, unselected and marked saved only when
            // its ID matches the polygon being drawn. currentPolygonControl is cleared in either
            // case, which ends drawing for it.
            if (currentPolygonControl.ID == gmapPolygon.ID)
            {
                this.m_lstPolygonControl.Add(currentPolygonControl);
                m_lstPolygonControl[m_lstPolygonControl.Count - 1].Unselect();
                currentPolygonControl.m_bSaved = true;
            }

            this.currentPolygonControl = null;
        }

        /// <summary>
        /// Polygon 추가
        /// </summary>
        /// <param name="gmapPolygon"></param>
        /// <remarks></remarks>
        public void AddPolygon(GMapPolygon gmapPolygon)
        {
            // Creates the polygon control at the current map centre and makes it the current
            // polygon. In AddPolygon mode, MouseLeftButtonUp then adds a point to it on each
            // click.
            if (!this.IsEnableCreateGMapObjectControl(gmapPolygon))
            {
                return;
            }

            this.SelectObject(Rect.Empty);

            GMapObjectControl control = this.GMapFactory.CreateGMapObject(gmapPolygon, xGMapControl.Position, xGMapControl.Position, GMapObjectType.Polygon, false);

            if (control == null)
            {
                return;
            }

            this.GMapObjectControlCreated(control);

            PolygonControl polygonControl = control as PolygonControl;

            if (polygonControl != null)
            {
                currentPolygonControl = polygonControl;
            }

            currentPolygonControl.CenterLatLng = xGMapControl.Position;
        }
        #endregion
        /// <summary>
        /// Point Control 수정 처리
        /// </summary>
        /// <param name="strID">수정하고자 하는 ID</param>
        /// <remarks></remarks>
        public void ModifyPoint(string strID)
        {
            // The matched index is kept in m_nModifiedPointIndex so that a later LockPoint knows
            // which favorite point to lock; -1 means no point is being modified. ID matching is
            // exact and case-sensitive.
            m_nModifiedPointIndex = -1;

            for (int i = 0; i < this.m_lstFavoritePoint.Count; i++)
            {
                if (m_lstFavoritePoint[i].ID == strID)
                {
                    m_nModifiedPointIndex = i;
                    break;
                }
            }

            if (m_nModifiedPointIndex == -1)
            {
                return;
            }

            m_lstFavoritePoint[m_nModifiedPointIndex].IsLocked = false;
        }

        /// <summary>
        /// Point Control 잠금 처리
        /// </summary>
        /// <param name="bLock"></param>
        /// <remarks></remarks>
        public void LockPoint(bool bLock)
        {
            // Does nothing unless ModifyPoint found a point. Unlocking keeps the index so the
            // point can be locked later, and locking ends the modification by resetting the index
            // to -1.
            if (m_nModifiedPointIndex == -1)
            {
                return;
            }

            m_lstFavoritePoint[m_nModifiedPointIndex].IsLocked = bLock;

            if (bLock) //잠금 처리면, Index 초기화
            {
                m_nModifiedPointIndex = -1;
            }
        }

        /// <summary>
        /// Region Control 수정 처리
        /// </summary>
        /// <param name="strID">수정하고자 하는 ID</param>
        /// <remarks></remarks>
        public void ModifyRegion(string strID)
        {
            // Works like ModifyPoint but for regions. It also clears the favorite selection and
            // selects only the found region before unlocking it.
            m_nModifiedRegionIndex = -1;

            for (int i = 0; i < this.m_lstCurrentRegion.Count; i++)
            {
                if (m_lstCurrentRegion[i].ID == strID)
                {
                    m_nModifiedRegionIndex = i;
                    break;
                }
            }

            if (m_nModifiedRegionIndex == -1)
            {
                return;
            }

            this.UnselectFavorite();
            this.m_lstCurrentRegion[m_nModifiedRegionIndex].SelectOnlyMe();
            m_lstCurrentRegion[m_nModifiedRegionIndex].IsLocked = false;
        }

        /// <summary>
        /// Region Contorl 잠금 처리
        /// </summary>
        /// <param name="bLock"></param>
        /// <remarks></remarks>
        public void LockRegion(bool bLock)
        {
            // Pairs with ModifyRegion just as LockPoint pairs with ModifyPoint: a call without a
            // prior successful ModifyRegion is ignored, and locking resets the index.
            if (m_nModifiedRegionIndex == -1)
            {
                return;
            }

            m_lstCurrentRegion[m_nModifiedRegionIndex].IsLocked = bLock;

            if (bLock) //잠금 처리면, Index 초기화
            {
                m_nModifiedRegionIndex = -1;
            }
        }

        /// <summary>
        /// Polygon 수정 처리
        /// </summary>
        /// <param name="gmapPolygon"></param>
        /// <remarks></remarks>
        public void ModifyPolygon(GMapPolygon gmapPolygon)
        {
            // Only the name, line colour and line thickness are taken from the model, with the
            // colour string converted by GMapColorUtil. The change is then broadcast through
            // GMapMessenger.
            PolygonControl polygonControl = this.FindGMapObjectControl(gmapPolygon.ID) as PolygonControl;

            if (polygonControl == null)
            {
                return;
            }

            polygonControl.NameExt = gmapPolygon.Name;
            polygonControl.SetPolygonProperties(GMapColorUtil.ConvertFromString(gmapPolygon.LineColor), gmapPolygon.LineThicknessMiter);

            GMapMessenger.Instance.NotifyGMapObjectModified(polygonControl.GMapObject);
        }

        /// <summary>
        /// Building Layer 추가 처리
        /// </summary>
        /// <param name="gmapBuilding"></param>
        /// <remarks></remarks>
        public void AddBuilding(GMapBuilding gmapBuilding)
        {
            // The building is placed at the map centre, converted to local pixels, with the
            // default building size. When the created control is a BuildingControl, the other
            // overload sets up its paired building layer.
            Point point = xGMapControl.FromLatLngToLocal(xGMapControl.Position);

            GMapObjectControl control = this.AddGMapObject(gmapBuilding, point, new Size(GMapConstSet.BuildingControlDefaultWidth,
                                                                                            GMapConstSet.BuildingControlDefaultHeight), GMapObjectType.Building);

            if (control is BuildingControl)
            {
                BuildingControl buildingControl = control as BuildingControl;
                this.AddBuilding(buildingControl);
            }
        }

        /// <summary>
        /// Building Layer 추가 처리
        /// </summary>
        /// <param name="buildingControl"></param>
        /// <param name="isCreateDefaultFloorLayer"></param>
        /// <remarks></remarks>
        public void AddBuilding(BuildingControl buildingControl, bool isCreateDefaultFloorLayer = false)
        {
            // Links a building control to a new BuildingLayerControl. The handlers are attached
            // first, so they stay attached even if the method returns because the model is not a
            // GMapBuilding. The layer reuses the building's stored layer ID or gets a new GUID,
            // copies the building's position, bounds and text settings, and is added to
            // xCanvasBuildingLayerControls. The layer and each of its floors are announced through
            // GMapMessenger.
            buildingControl.eBuildingControlDoubleClicked += new EventHandler<MouseButtonEventArgs>(buildingControl_eBuildingControlDoubleClicked);
            buildingControl.eBuildingControlStatusChanged += new EventHandler<EventArgs>(buildingControl_eBuildingControlStatusChanged);

            string strBuildingLayerControlID = buildingControl.LinkedBuildingLayerControlID;

            if (string.IsNullOrWhiteSpace(strBuildingLayerControlID))
            {
                strBuildingLayerControlID = Guid.NewGuid().ToString();
            }

            GMapBuilding gmapBuilding = buildingControl.GMapObject as GMapBuilding;

            if (gmapBuilding == null)
            {
                return;
            }

            // The layer's parent ID comes from the current normal layer, so
            // CurrentNormalLayerControl must be set before this call.
            GMapBuildingLayer gmapBuildingLayer = new GMapBuildingLayer(strBuildingLayerControlID, buildingControl.Text, buildingControl.ID, buildingControl.Description, gmapBuilding.RotateAngle, GMapObjectType.BuildingLayer, 20, 30, 36, 36, this.CurrentNormalLayerControl.ID, true);
            
            BuildingLayerControl buildingLayerControl = new BuildingLayerControl(this.xGMapControl, gmapBuildingLayer, buildingControl.CenterLatLng, buildingControl.BoundLatLng, buildingControl.Description, isCreateDefaultFloorLayer);

            buildingLayerControl.CenterLatLng = buildingControl.CenterLatLng;
            buildingLayerControl.BoundLatLng = buildingControl.BoundLatLng;
            buildingLayerControl.IsVisibleText = buildingControl.IsVisibleText;
            buildingLayerControl.TextSize = buildingControl.TextSize;
            buildingLayerControl.TextAlign = buildingControl.TextAlign;
            buildingLayerControl.TextColor = buildingControl.TextColor;
            buildingLayerControl.UpdateGMapObjectRect();

            xCanvasBuildingLayerControls.Children.Add(buildingLayerControl);

            // Storing the layer's ID on the building lets the status-change and double-click
            // handlers find this layer again; m_buildinglayerCtrl below also keeps a direct
            // reference.
            buildingControl.LinkedBuildingLayerControlID = buildingLayerControl.ID;

            buildingLayerControl.eBuildingLayerControlStatusChanged += new EventHandler<GMapBuildingLayerControlStatusChangeEventArgs>(buildingLayerControl_eBuildingLayerControlStatusChanged);
            GMapMessenger.Instance.NotifyGMapBuildingLayerAdded(gmapBuildingLayer);

            List<FloorLayerControl> lstFloorLayerControl = buildingLayerControl.GetFloorControlList();
            for (int i = 0; i < lstFloorLayerControl.Count; i++)
            {
                GMapFloorLayer gmapFloorLayer = lstFloorLayerControl[i].GMapObject as GMapFloorLayer;
                GMapMessenger.Instance.NotifyGMapFloorLayerAdded(gmapFloorLayer);
            }

            buildingControl.m_buildinglayerCtrl = buildingLayerControl;
        }

        /// <summary>
        /// Building Layer Control의 상태 변경 시 처리
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">GMapBuildingLayerControlStatusChangeEventArgs 정보</param>
        /// <remarks></remarks>
        private void buildingLayerControl_eBuildingLayerControlStatusChanged(object sender, GMapBuildingLayerControlStatusChangeEventArgs e)
        {
            // When a building layer moves or rotates, the linked BuildingControl among the
            // normal-layer controls, matched by ID regardless of case, receives the layer's new
            // angle and centre.
            if (!(sender is BuildingLayerControl))
            {
                return;
            }

            BuildingLayerControl buildingLayerControl = sender as BuildingLayerControl;

            if (buildingLayerControl != null)
            {
                if (!string.IsNullOrWhiteSpace(buildingLayerControl.LinkedBuildingControlID))
                {
                    List<GMapObjectControl> lstGMapObject = NormalLayerGMapObjectControlList;

                    for (int i = 0; i < lstGMapObject.Count; i++)
                    {
                        if (lstGMapObject[i] is BuildingControl)
                        {
                            BuildingControl buildingControl = lstGMapObject[i] as BuildingControl;

                            if (buildingControl != null && buildingControl.ID.ToUpper() == buildingLayerControl.LinkedBuildingControlID.ToUpper())
                            {
                                buildingControl.BuildingLayerControlStatusChanged(buildingLayerControl.RotateAngle, buildingLayerControl.CenterLatLng);
                            }
                        }
                    }
                }
            }
            

            // For any change other than rotation, each floor is moved to the layer's new rectangle
            // and its child objects are updated against the layer. A floor is unlocked only for
            // ForceMove and then gets its old lock state back, so locked floors still follow their
            // building.
            if (e.m_nType != GMapBuildingLayerControlStatusChangeEventArgs.STATUS_CHANGE_TYPE.ROTATE)
            {
                Rect rect = buildingLayerControl.GetRect();

                List<FloorLayerControl> lstFloorLayerControl = buildingLayerControl.GetFloorControlList();

                for (int i = 0; i < lstFloorLayerControl.Count; i++)
                {
                    bool isLocked = lstFloorLayerControl[i].IsLocked;

                    lstFloorLayerControl[i].IsLocked = false;
                    lstFloorLayerControl[i].ForceMove(buildingLayerControl.GetRect());
                    lstFloorLayerControl[i].UpdateGMapObjectRect();

                    List<GMapObjectControl> lstControl = lstFloorLayerControl[i].GetAllChildGMapObjectControl();

                    for (int j = 0; j < lstControl.Count; j++)
                    {
                        lstControl[j].UpdateIntenalBuildingObject(buildingLayerControl);
                    }
                    lstFloorLayerControl[i].IsLocked = isLocked;
                }
            }
        }

        /// <summary>
        /// BuildingControl의 상태 변경 시 처리
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs 정보</param>
        /// <remarks></remarks>
        private void buildingControl_eBuildingControlStatusChanged(object sender, EventArgs e)
        {
            // This is the reverse direction of the layer handler. When a building control changes,
            // its linked layer, matched by ID regardless of case, moves to the building's centre
            // and every child object on every floor is updated against that layer.
            if (!(sender is BuildingControl))
            {
                return;
            }
            
            BuildingControl buildingControl = sender as BuildingControl;

            if (!string.IsNullOrWhiteSpace(buildingControl.LinkedBuildingLayerControlID))
            {
                List<BuildingLayerControl> lstBuildingLayerControl = BuildingLayerControlList;

                for (int i = 0; i < lstBuildingLayerControl.Count; i++)
                {
                    if (lstBuildingLayerControl[i].ID.ToUpper() == buildingControl.LinkedBuildingLayerControlID.ToUpper())
                    {
                        lstBuildingLayerControl[i].Move(buildingControl.CenterLatLng);

                        List<FloorLayerControl> lstFloorLayerControl = lstBuildingLayerControl[i].GetFloorControlList();

                        for (int k = 0; k < lstFloorLayerControl.Count; k++)
                        {
                            List<GMapObjectControl> lstFloorChildControl = lstFloorLayerControl[k].GetAllChildGMapObjectControl();

                            for (int j = 0; j < lstFloorChildControl.Count; j++)
                            {
                                lstFloorChildControl[j].UpdateIntenalBuildingObject(lstBuildingLayerControl[i]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// BuildingControl을 더블클릭 시 처리
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">MouseButtonEventArgs 정보</param>
        /// <remarks></remarks>
        private void buildingControl_eBuildingControlDoubleClicked(object sender, MouseButtonEventArgs e)
        {
            // Double-clicking a building opens its linked layer for editing. On success the layer
            // is moved to the building's centre and the building is hidden. The zoom is then
            // fitted so the layer fits the map canvas, the zoom is recorded in GMapMessenger, the
            // map is centred on the building and the visible floor is announced.
            if (!(sender is BuildingControl))
            {
                return;
            }
            
            BuildingControl buildingControl = sender as BuildingControl;

            if (!string.IsNullOrWhiteSpace(buildingControl.LinkedBuildingLayerControlID))
            {
                bool _bSuccess = ChangeBuildingLayerEditMode(buildingControl.LinkedBuildingLayerControlID, string.Empty);

                if (_bSuccess && (currentBuildingLayerControl != null))
                {
                    currentBuildingLayerControl.Move(buildingControl.CenterLatLng);                    
                    buildingControl.Hide();
                }

                // In the configuration manager, the layer is put back into its ready state and no
                // floor stays current after opening.
                if (GMapConstSet.GMapApplicationType == GMapApplicationType.ConfigurationManager)
                {
                    if (currentBuildingLayerControl != null)
                    {
                        currentBuildingLayerControl.GoReadyStatus();
                    }

                    this.currentFloorLayerControl = null;
                    this.currentFloorLayerID = string.Empty;
                }

                //Building에 어울리게 Zoom 조정
                bool bFitZoom = false;

                if (GMapConstSet.GMapApplicationType == GMapApplicationType.ConfigurationManager)
                {
                    bFitZoom = true;
                }
                else
                {
                    bFitZoom = true;
                }

                if (bFitZoom)
                {
                    // Without a current building layer the method returns before the zoom is
                    // touched.
                    if (currentBuildingLayerControl == null)
                    {
                        return;
                    }

                    currentBuildingLayerControl.UpdateGMapObjectRect();

                    Rect localRect = currentBuildingLayerControl.GetLocalRect();

                    int nOrginZoomLevel = xGMapControl.Zoom;

                    // Fitting compares the layer's bounding rectangle with the map canvas size,
                    // treating each zoom level as doubling or halving the rectangle's width and
                    // height.
                    Rect parentRect = new Rect(0, 0, this.xCanvasMap.ActualWidth, this.xCanvasMap.ActualHeight);

                    double dScaleFactor = 1;

                    int nStep = 0;
                    Rect childRect = currentBuildingLayerControl.GetBoundRect(localRect);

                    // If the layer already fits, the rectangle is doubled until it no longer fits,
                    // and the zoom rises by one less than the number of doublings. For example, if
                    // 1x and 2x fit but 4x does not, nStep reaches 2, drops to 1, and the zoom
                    // rises by one. If DefaultMaxZoom is reached first, the zoom is unchanged.
                    if (CheckIncludeRect(parentRect, childRect))
                    {
                        bool bSetZoomLevel = false;

                        do
                        {
                            nStep++;
                            dScaleFactor = dScaleFactor * 2;

                            childRect = currentBuildingLayerControl.GetBoundRect(new Rect(0, 0, localRect.Width * dScaleFactor, localRect.Height * dScaleFactor));

                            if (!CheckIncludeRect(parentRect, childRect))
                            {
                                bSetZoomLevel = true;
                                nStep = nStep - 1;
                                break;
                            }
                        }
                        while (nOrginZoomLevel + nStep <= GMapConstSet.DefaultMaxZoom);

                        if (bSetZoomLevel)
                        {
                            xGMapControl.Zoom = nOrginZoomLevel + nStep;
                        }
                    }
                    else
                    {
                        // If the layer does not fit, the rectangle is halved until it fits, and
                        // the zoom drops by the number of halvings. For example, a layer three
                        // times the canvas size fits after two halvings (0.75x), so the zoom drops
                        // by two. If DefaultMinZoom is passed first, the zoom stays as it was.
                        bool bSetZoomLevel = false;

                        do
                        {
                            nStep++;
                            dScaleFactor = dScaleFactor / 2;

                            childRect = currentBuildingLayerControl.GetBoundRect(new Rect(0, 0, localRect.Width * dScaleFactor, localRect.Height * dScaleFactor));

                            if (CheckIncludeRect(parentRect, childRect))
                            {
                                bSetZoomLevel = true;
                                break;
                            }
                        }
                        while (nOrginZoomLevel - nStep >= GMapConstSet.DefaultMinZoom);

                        if (bSetZoomLevel)
                        {
                            xGMapControl.Zoom = nOrginZoomLevel - nStep;
                        }
                    }

                    //Building 선택시 Default Zoom Level 저장
                    GMapMessenger.m_nCurrentBuildingZoomLevel = xGMapControl.Zoom;

                    // The map is centred on the building only after the zoom has been set.
                    xGMapControl.Position = buildingControl.CenterLatLng;

                    // Any exception while reading or announcing the visible floor is caught and
                    // ignored, so the double-click handling still finishes.
                    try
                    {
                        FloorLayerControl floorLayerCtrl = currentBuildingLayerControl.GetCurrentVisibleFloor();
                        if (floorLayerCtrl != null)
                        {
                            GMapMessenger.Instance.NotifyGMapFloorLayerChanged(floorLayerCtrl.ID);
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }
        #region Util
        /// <summary>
        /// 종속 여부 확인
        /// </summary>
        /// <param name="parentRect"></param>
        /// <param name="objectRect"></param>
        /// <returns>해당 여부</returns>
        /// <remarks></remarks>
        private bool CheckIncludeRect(Rect parentRect, Rect objectRect)
        {
            // Only width and height are compared, not position, so a rectangle counts as included
            // whenever it is no larger than the parent on both axes; equal sizes also count.
            if (objectRect.Width <= parentRect.Width && objectRect.Height <= parentRect.Height)
            {
                return true;
            }

            return false;
        }
        #endregion
        #endregion
    }
}
