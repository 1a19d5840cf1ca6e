/*
 * Saves edited favorites (points, regions, routes) as one XML file per favorite name, clears and
 * reloads route, region and distance overlays on the map canvases, and applies, shows or hides
 * favorites described by XML strings. It also routes device events, blink requests and screen
 * responses to the matching camera views and map icons. The methods share the favorite-point,
 * region and route control lists and the current route, region and distance controls. Public entry
 * points that may be called from another thread post their work to the UI Dispatcher before they
 * touch any control. The save methods write the file first, then reset the control's edit flags,
 * then report the result through GMapMessenger.
 */
#region GMapContainerControl의 using문

using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.IO.Ports;
using System.Xml;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Xml.Linq;
using System.Windows.Forms.Integration;
using System.Windows.Interactivity;


using DllGoogleMapViewerMan.Controls.LayerControls;
using DllGoogleMapViewerMan.Model;
using DllGoogleMapViewerMan.View;
using DllGoogleMapViewerMan.Common;
using CommonCustomControlLib;
using CommonLib.Control;
using XmlLib;
using CommonLib;
using CommonLib.Channels;

#endregion //GMapContainerControl의 using문

namespace DllGoogleMapViewerMan.Controls
{
    /// <summary>
    /// GMapContainerControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class GMapContainerControl : UserControl
    {
        #region GMapContainerControl의 멤버 메서드 정의

        #region 즐겨찾기 저장

        /// <summary>
        /// 즐겨찾기 이름의 파일 이름으로 쓸 수 없는 문자를 ♣로 변경한다.
        /// </summary>
        public static string GetFavoriteFileName(string strName)
        {
            // These nine characters only decide whether to sanitize. The replacement loop then
            // uses the platform's full invalid-file-name set, so a name with none of the nine but
            // with another invalid character, such as a control character, is returned unchanged.
            // Example: "A/B:C" becomes "A♣B♣C". A null name throws at IndexOfAny.
            char[] invalidCharacterMap = { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };
            if (strName.IndexOfAny(invalidCharacterMap) != -1)
            {
                foreach (char invalidChar in System.IO.Path.GetInvalidFileNameChars())
                {
                    strName = strName.Replace(invalidChar, '♣');
                }
            }
            return strName;
        }

        /// <summary>
        /// 현재 수정되어진 점 즐겨찾기를 저장한다.
        /// </summary>
        public void SaveModifiedPoint()
        {
            // -1 means no favorite point is being edited. Otherwise the value indexes
            // m_lstFavoritePoint.
            if (m_nModifiedPointIndex == -1)
                return;

            // The as-cast yields null when the control's object is not a favorite point, and then
            // nothing is saved and no notification is sent.
            GMapFavoritePoint point = m_lstFavoritePoint[m_nModifiedPointIndex].GMapObject as GMapFavoritePoint;
            if (point == null)
                return;

            //저장할 xml Root문서를 얻는다. 
            string strPointName = point.Name;
            // The path is the point folder, the sanitized name and ".xml", so two points whose
            // names sanitize to the same string map to the same file.
            string strPath = GMapConstSet.GMapFavoritePointPath + GetFavoriteFileName(strPointName) + ".xml";
            XmlDocument xmlDoc = point.MakeXml();

            // File.Delete does not throw when the file is absent, so the first save of a name also
            // works. The old content is removed before the regenerated document is written.
            System.IO.File.Delete(strPath);
            xmlDoc.Save(strPath);

            // After the file is written, the edit flag is cleared and the control is locked again,
            // and then success is reported to listeners.
            this.m_lstFavoritePoint[m_nModifiedPointIndex].m_bModifiedPoint = false;
            this.m_lstFavoritePoint[m_nModifiedPointIndex].IsLocked = true;
            GMapMessenger.Instance.NotifyGMapModifyFavoriteCompleted(point, true);
        }

        #endregion

        #region 관련구역 저장

        /// <summary>
        /// 현재 수정되어진 관련구역을 저장한다.
        /// </summary>
        public void SaveModifiedArea()
        {
            // -1 means no region is being edited. Unlike the point save, this index refers to
            // m_lstCurrentRegion.
            if (m_nModifiedRegionIndex == -1)
                return;

            GMapFavoriteRegion favoriteRgn = this.m_lstCurrentRegion[m_nModifiedRegionIndex].GMapObject as GMapFavoriteRegion;
            if (favoriteRgn == null)
                return;

            string strName = favoriteRgn.Name;
            // The same naming rule as points applies, but files go to the region folder, so a
            // region and a point may share a name without clashing.
            string strPath = GMapConstSet.GMapFavoriteRegionPath + GetFavoriteFileName(strName) + ".xml";
            XmlDocument xmlDoc = favoriteRgn.MakeXml();

            System.IO.File.Delete(strPath);
            xmlDoc.Save(strPath);

            this.m_lstCurrentRegion[m_nModifiedRegionIndex].m_bIsModified = false;
            this.m_lstCurrentRegion[m_nModifiedRegionIndex].IsLocked = true;
            // Every favorite control is deselected before completion is reported, so listeners see
            // no selected favorite.
            this.UnselectFavorite();
            GMapMessenger.Instance.NotifyGMapModifyFavoriteCompleted(favoriteRgn, true);
        }


        #endregion

        #region 경로 제작 데이터 저장 관련

        /// <summary>
        /// 경로를 수정 저장한다.
        /// </summary>
        public void SaveModifiedRoute()
        {
            // Only the route currently being drawn or edited can be saved this way. With no route
            // control, the method returns silently.
            if (this.currentRouteControl == null)
                return;

            GMapFavoriteRoute favRoute = this.currentRouteControl.GMapObject as GMapFavoriteRoute;
            if (favRoute == null)
                return;

            // The stored point list is rebuilt from the route-point controls in their current
            // order, so moved or removed points are captured. Clearing first keeps the new points
            // from being appended to the old ones.
            favRoute.PointLatLngList.Clear();
            for (int nIndex = 0; nIndex < this.currentRouteControl.routePointControlList.Count; nIndex++)
            {
                favRoute.PointLatLngList.Add(currentRouteControl.routePointControlList[nIndex].CenterLatLng);
            }

            GMapFavoriteRoute modifiedFavoriteRoute = null;
            // A fresh route object with the same ID and name but the rebuilt points is serialized,
            // which is why the saved file reflects the edited geometry.
            modifiedFavoriteRoute = new GMapFavoriteRoute(favRoute.ID, favRoute.Name, favRoute.LineColor, favRoute.LineThicknessMiter, favRoute.PointLatLngList, favRoute.LineOpacity, null);
            string strPath = GMapConstSet.GMapFavoriteRoutePath + GetFavoriteFileName(favRoute.Name) + ".xml";
            XmlDocument xmlDoc = modifiedFavoriteRoute.MakeXml();

            System.IO.File.Delete(strPath);
            xmlDoc.Save(strPath);
            // Both modify flags are reset, so a later SaveRoute call goes through the naming
            // dialog instead of overwriting.
            this.currentRouteControl.m_bModify = false;
            this.currentRouteControl.m_bModifyChanged = false;

            this.UnselectFavorite();
            GMapMessenger.Instance.NotifyGMapModifyFavoriteCompleted(modifiedFavoriteRoute, true);
        }

        /// <summary>
        /// 현재 경로의 아이디와 일치하는 경로 데이터의 이름을 변경한다.
        /// </summary>
        /// <param name="strID">경로 아이디</param>
        /// <param name="strName">변경될 이름</param>
        public void ModifyRouteName(string strID, string strName)
        {
            // Linear search by exact, case-sensitive ID, while most other lookups here compare
            // upper-cased IDs. Only the first match is renamed, and nothing happens when no route
            // matches.
            for (int nIndex = 0; nIndex < this.m_lstRouteCtrl.Count; nIndex++)
            {
                if (m_lstRouteCtrl[nIndex].ID == strID)
                {
                    m_lstRouteCtrl[nIndex].NameExt = strName;
                    break;
                }
            }
        }

        /// <summary>
        /// 경로를 대화상자로 물어보고 저장한다.
        /// </summary>
        public void SaveRoute()
        {
            // With no route on the map, the user sees a message and nothing is saved or reported.
            if (this.currentRouteControl == null)
            {
                MessageBox.Show(CommonLanguage.GetText("IDS_CMS_NO_ROUTE_IN_MAP"));
                return;
            }

            // A route already being modified is overwritten under its existing name without
            // asking.
            if (this.currentRouteControl.m_bModify)
            {
                SaveModifiedRoute();
                return;
            }

            NameView nameView = new NameView();

            nameView.SetTitle(CommonLanguage.GetText("IDS_CMS_ADD_ROUTE"));

            // ShowDialog returns a nullable bool, and only an explicit true continues. Cancelling
            // or closing the dialog saves nothing and sends no notification.
            if (nameView.ShowDialog() == true)
            {
                GMapFavoriteRoute favRoute = this.currentRouteControl.GMapObject as GMapFavoriteRoute;
                // The route shown on the map takes the typed name here. Below, that name is
                // replaced with its sanitized form.
                favRoute.Name = nameView.TextName;

                GMapFavoriteRoute saveRoute = null;
                // Each save gets a new GUID as its ID, so saving the same drawn route twice under
                // different names produces two favorites with distinct IDs.
                saveRoute = new GMapFavoriteRoute(Guid.NewGuid().ToString(), nameView.TextName, favRoute.LineColor, favRoute.LineThicknessMiter, favRoute.PointLatLngList, favRoute.LineOpacity, null);
                saveRoute.Name = nameView.TextName;

                XmlDocument xmlDoc = saveRoute.MakeXml();
                // When serialization yields nothing, failure is reported and no file is written.
                if (xmlDoc == null)
                {
                    GMapMessenger.Instance.NotifyGMapAddFavoriteCompleted(saveRoute, false);
                    return;
                }

                // Only the map object receives the sanitized name. saveRoute keeps the raw typed
                // text. Example: typing "a/b" writes "a♣b.xml", saveRoute.Name stays "a/b", and
                // the on-map route is named "a♣b".
                favRoute.Name = GetFavoriteFileName(favRoute.Name);

                string strPath = GMapConstSet.GMapFavoriteRoutePath + favRoute.Name + ".xml";
                // An existing file with the same name is never overwritten by a new save. The user
                // is told, and no completion notification is sent.
                if (System.IO.File.Exists(strPath))
                {
                    System.Windows.MessageBox.Show(CommonLanguage.GetText("IDS_CMS_EXIST_SAME_NAME"));
                    return;
                }
                xmlDoc.Save(strPath);
                // The route control is marked as saved before listeners hear of the new favorite.
                this.currentRouteControl.m_bSaved = true;
                GMapMessenger.Instance.NotifyGMapAddFavoriteCompleted(saveRoute, true);
            }
        }
        #endregion 경로 제작 데이터 저장 관련

        #region 구역 관련

        /// <summary>
        /// 현재 선택되어 있는 모든 구역을 제거한다.
        /// </summary>
        public void ClearRegion()
        {
            // Each region control is taken off the special canvas if it is there, and is released
            // whether or not it was on the canvas.
            for (int nIndex = 0; nIndex < m_lstCurrentRegion.Count; nIndex++)
            {
                if (this.xCanvasSpecial.Children.Contains(m_lstCurrentRegion[nIndex]))
                {
                    this.xCanvasSpecial.Children.Remove(m_lstCurrentRegion[nIndex]);
                }
                m_lstCurrentRegion[nIndex].Release();
            }
            // The list is cleared only after the loop, because the loop indexes it forward.
            m_lstCurrentRegion.Clear();

            // The single current region is only taken off the canvas here. Its reference is left
            // as it is.
            if (m_CurrentRegion != null)
            {
                if (this.xCanvasSpecial.Children.Contains(m_CurrentRegion))
                    this.xCanvasSpecial.Children.Remove(m_CurrentRegion);
            }
        }

        #region 경로 제작 데이터 제거 관련
        /// <summary>
        /// 경로 제작 데이터 및 선택된 경로를 모두 지운다.
        /// </summary>
        public void ClearRoute()
        {
            // The route being drawn is removed, released and dropped first, and then every loaded
            // route follows.
            if (currentRouteControl != null)
            {
                if (this.xCanvasNormalLayerControls.Children.Contains(currentRouteControl))
                {
                    this.xCanvasNormalLayerControls.Children.Remove(currentRouteControl);
                }
                currentRouteControl.Release();
                currentRouteControl = null;
            }


            // Every loaded route control is taken off the normal-layer canvas if present and
            // released, and then the list is emptied.
            for (int nIndex = 0; nIndex < this.m_lstRouteCtrl.Count; nIndex++)
            {
                if (this.xCanvasNormalLayerControls.Children.Contains(m_lstRouteCtrl[nIndex]))
                {
                    this.xCanvasNormalLayerControls.Children.Remove(m_lstRouteCtrl[nIndex]);
                }
                m_lstRouteCtrl[nIndex].Release();
            }
                
            m_lstRouteCtrl.Clear();

            // Route drawing ends, so the mouse goes back to the selection mode that was saved
            // before drawing started.
            this.GMapMouseOperation = lastGMapMouseSelectionMode;
        }

        /// <summary>
        /// xml 데이터에 해당하는 경로 제작데이터를 지운다.
        /// </summary>
        /// <param name="xmlData"></param>
        public void ClearRoute(string xmlData)
        {
            // Unparsable XML leaves every route untouched.
            GMapFavoriteRoute favRoute = GMapFavoriteRoute.ParseXml(xmlData);
            if (favRoute == null)
                return;

            // IDs are compared upper-cased, so a GUID written in any case matches. The route being
            // drawn takes priority over loaded routes with the same ID.
            if (currentRouteControl != null && currentRouteControl.ID.ToUpper() == favRoute.ID.ToUpper())
            {
                if (currentRouteControl != null)
                {
                    if (this.xCanvasNormalLayerControls.Children.Contains(currentRouteControl))
                    {
                        this.xCanvasNormalLayerControls.Children.Remove(currentRouteControl);
                    }
                    currentRouteControl.Release();
                    currentRouteControl = null;
                }
            }
            else
            {
                for (int nIndex = 0; nIndex < this.m_lstRouteCtrl.Count; nIndex++)
                {
                    // A loaded route is removed only when it is also on the canvas. The loop stops
                    // at the first match, so the index shift caused by RemoveAt never skips an
                    // element.
                    if (favRoute.ID.ToUpper() == this.m_lstRouteCtrl[nIndex].ID.ToUpper() &&
                        this.xCanvasNormalLayerControls.Children.Contains(m_lstRouteCtrl[nIndex]))
                    {
                        this.xCanvasNormalLayerControls.Children.Remove(m_lstRouteCtrl[nIndex]);
                        this.m_lstRouteCtrl.RemoveAt(nIndex);
                        break;
                    }
                }
            }
        }
        #endregion 경로 제작 데이터 제거 관련

        #region 거리 제작 데이터 제거 관련

        /// <summary>
        /// 거리 제작 데이터 및 선택된 거리를 모두 지운다.
        /// </summary>
        public void ClearDistance()
        {
            // The distance-measuring overlay is removed from the canvas, released and dropped, and
            // then the mouse mode is restored as in ClearRoute.
            if (currentDistanceControl != null)
            {
                if (this.xCanvasNormalLayerControls.Children.Contains(currentDistanceControl))
                {
                    this.xCanvasNormalLayerControls.Children.Remove(currentDistanceControl);
                }
                currentDistanceControl.Release();
                currentDistanceControl = null;
            }

            this.GMapMouseOperation = lastGMapMouseSelectionMode;
        }
        #endregion 거리 제작 데이터 제거 관련

        /// <summary>
        /// 실행전 선택한 관련구역을 제거한다.
        /// </summary>
        public void ClearRegion(string xmlData)
        {
            // An empty string means "clear the current region only". It is removed from the canvas
            // and released, but its reference is kept.
            if (xmlData == "")
            {
                if (m_CurrentRegion != null)
                {
                    if (this.xCanvasSpecial.Children.Contains(m_CurrentRegion))
                        this.xCanvasSpecial.Children.Remove(m_CurrentRegion);
                    m_CurrentRegion.Release();
                }
                return;
            }

            GMapFavoriteRegion favRgn = GMapFavoriteRegion.ParseXml(xmlData);
            if (favRgn == null)
                return;

            // The first region whose ID matches, ignoring case, is removed from the canvas,
            // released and dropped from the list. Breaking right after RemoveAt keeps the indexing
            // valid.
            for (int nIndex = 0; nIndex < m_lstCurrentRegion.Count; nIndex++)
            {
                if (m_lstCurrentRegion[nIndex].ID.ToUpper() == favRgn.ID.ToUpper())
                {
                    this.xCanvasSpecial.Children.Remove(m_lstCurrentRegion[nIndex]);
                    m_lstCurrentRegion[nIndex].Release();
                    m_lstCurrentRegion.RemoveAt(nIndex);
                    break;
                }
            }
        }

        /// <summary>
        /// 경로에서 선택된 점들을 제거한다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xMenuItemRemoveSelectedRoutePoints_Click(object sender, RoutedEventArgs e)
        {
            if (currentRouteControl == null)
                return;

            // The route control decides which of its points are selected and removes them.
            this.currentRouteControl.RemoveSelectedPoints();
        }

        #endregion

        #region 즐겨찾기 목록 관련

        /// <summary>
        /// 즐겨찾기를 선택한 경우 현재 레이어에 포함된 경우나 에니메이션 적용
        /// </summary>
        /// <param name="xmlData"></param>
        public void ApplyFavorite(string xmlData)
        {
            // The favorite type is read from the XML first, and each branch then parses the XML
            // into its own type.
            GMapFavorite.GMapFavoriteType gmatFavType = GMapFavorite.GetFavoriteType(xmlData);
            if (gmatFavType == GMapFavorite.GMapFavoriteType.Point)
            {
                GMapFavoritePoint favPoint = GMapFavoritePoint.ParseXml(xmlData);
                // The point is searched for across all layers. If it is missing, its lat/lng is
                // converted to a local control coordinate, the point is added there, and the
                // search is repeated, so the marker exists before selection.
                GMapObjectControl tmp = this.GetGMapObjectControlFromTotalLayers(favPoint.ID);
                if (tmp == null)
                {
                    Point tmpCenter = this.xGMapControl.FromLatLngToLocal(favPoint.PointLatLng);
                    this.AddFavoritePoint(favPoint, new Point(tmpCenter.X, tmpCenter.Y));
                    tmp = this.GetGMapObjectControlFromTotalLayers(favPoint.ID);
                }
                // The map is centred on the point, every favorite is deselected, and then only
                // this marker is selected.
                this.MoveTo(favPoint.PointLatLng);
                this.UnselectFavorite();
                if (tmp != null)
                    tmp.SelectOnlyMe();
            }
            else if (gmatFavType == GMapFavorite.GMapFavoriteType.Objects)
            {
                this.SelectObject(Rect.Empty);
                GMapFavoriteObjects favObjects = GMapFavoriteObjects.ParseXml(xmlData);

                // The stored objects' IDs are collected in saved order and selected together.
                List<String> idList = new List<string>();
                for (int nIndex = 0; nIndex < favObjects.GMapObjectList.Count; nIndex++)
                {
                    idList.Add(favObjects.GMapObjectList[nIndex].ID);
                }
                this.SelectObject(idList);

                // The map centres on the first ID's control, searched only in the available
                // layers. If that control is not found, the view stays where it is.
                if (idList.Count > 0)
                {
                    GMapObjectControl gmoc = this.GetGMapObjectControlFromAvailableLayers(idList[0]);
                    if (gmoc != null)
                        this.MoveTo(gmoc.CenterLatLng);
                }
            }
            else if (gmatFavType == GMapFavorite.GMapFavoriteType.Route)
            {
                this.SelectObject(Rect.Empty);

                GMapFavoriteRoute gmfr = GMapFavoriteRoute.ParseXml(xmlData);
                // A copy with the same ID, name, style and points is built, with null as the last
                // constructor argument, and this copy is placed on the map.
                GMapFavoriteRoute gmfrToAdd = new GMapFavoriteRoute(gmfr.ID, gmfr.Name, gmfr.LineColor, gmfr.LineThicknessMiter, gmfr.PointLatLngList, gmfr.LineOpacity, null);

                SetRoute(gmfrToAdd);

                // Only when SetRoute returns true does the new current route move to its first
                // point and select the objects along it.
                if (SetRoute(gmfrToAdd))
                {
                    currentRouteControl.MoveFirstPoint();
                    this.SelectRouteObjects(currentRouteControl);
                }
            }
            else if (gmatFavType == GMapFavorite.GMapFavoriteType.Region)
            {
                this.SelectObject(Rect.Empty);

                // Only regions already in RegionControlList are used. When no ID matches, ignoring
                // case, the method returns without creating one, unlike LoadRegion.
                GMapFavoriteRegion gmrg = GMapFavoriteRegion.ParseXml(xmlData);
                RegionControl rc = null;
                List<RegionControl> lstRegionControl = this.RegionControlList;
                for (int nIndex = 0; nIndex < lstRegionControl.Count; nIndex++)
                {
                    if (lstRegionControl[nIndex].ID.ToUpper() == gmrg.ID.ToUpper())
                    {
                        rc = lstRegionControl[nIndex];
                        break;
                    }
                }

                if (rc == null)
                {
                    return;
                }

                // The map moves to the region's first point, and then the region becomes the only
                // selected favorite.
                rc.MoveFirstPoint();
                this.UnselectFavorite();
                rc.SelectOnlyMe();
            }
        }

        /// <summary>
        /// 현재 선택된 객체의 상태를 해제한다.
        /// </summary>
        private void UnselectFavorite()
        {
            // All region, route and favorite-point controls in the three lists are deselected.
            // Other map objects are not touched.
            for (int nIndex = 0; nIndex < m_lstCurrentRegion.Count; nIndex++)
                m_lstCurrentRegion[nIndex].Unselect();

            for (int nIndex = 0; nIndex < m_lstRouteCtrl.Count; nIndex++)
                m_lstRouteCtrl[nIndex].Unselect();

            for (int nIndex = 0; nIndex < m_lstFavoritePoint.Count; nIndex++)
                m_lstFavoritePoint[nIndex].Unselect();
        }

        /// <summary>
        /// 즐겨찾기를 선택해서 지도 상에 불러오는 기능
        /// </summary>
        /// <param name="xmlData"></param>
        public void LoadRegion(string xmlData)
        {
            GMapFavorite.GMapFavoriteType gmatFavType = GMapFavorite.GetFavoriteType(xmlData);

            // XML that does not describe a region is ignored.
            if (gmatFavType != GMapFavorite.GMapFavoriteType.Region)
                return;
            
            this.SelectObject(Rect.Empty);
            GMapFavoriteRegion favRgn = GMapFavoriteRegion.ParseXml(xmlData);
            RegionControl rc = null;
            List<RegionControl> lstRegionControl = this.RegionControlList;
            for (int nIndex = 0; nIndex < lstRegionControl.Count; nIndex++)
            {
                if (lstRegionControl[nIndex].ID.ToUpper() == favRgn.ID.ToUpper())
                {
                    rc = lstRegionControl[nIndex];
                    break;
                }
            }

            // A region not yet on the map is created from the parsed data. If creation fails,
            // nothing is added.
            if (rc == null)
            {
                rc = this.CreateRegion(favRgn);
                if (rc == null)
                    return;
            }

            // The region is loaded locked and unselected. The cameras and sensors inside it are
            // selected instead, and it is marked as already saved before it joins the
            // current-region list.
            rc.IsLocked = true;
            rc.Unselect();
            this.SelectFavoriteRegionObjects(rc);
            rc.m_bIsSaved = true;

            m_lstCurrentRegion.Add(rc);
        }

        /// <summary>
        /// 즐겨찾기에 등록된 객체를 화면에 출력한다.
        /// </summary>
        /// <param name="xmlData"></param>
        public void ShowFavorite(string xmlData)
        {
            // Shows a favorite on the map and, for a point that is not on the map yet, creates it
            // first.
            ChangeFavoriteVisible(xmlData, true);
        }

        /// <summary>
        /// 즐겨찾기에 등록된 객체를 화면에 출력하지 않는다.
        /// </summary>
        /// <param name="xmlData"></param>
        public void HideFavorite(string xmlData)
        {
            // Hides a favorite. A favorite point that is not on the map yet is still created first
            // and then hidden.
            ChangeFavoriteVisible(xmlData, false);
        }

        /// <summary>
        /// 현재 레이어에 추가되어 있는 점즐겨찾겨찾기 객체,관심삭녁의 위치,
        /// 경로,관할구역 들의 가시성을 조정한다.
        /// </summary>
        /// <param name="xmlData"></param>
        /// <param name="isVisible"></param>
        private void ChangeFavoriteVisible(string xmlData, bool isVisible)
        {
            // Point favorites are created on demand, so even a hide request adds the marker before
            // hiding it.
            GMapFavorite.GMapFavoriteType gmatFavType = GMapFavorite.GetFavoriteType(xmlData);
            if (gmatFavType == GMapFavorite.GMapFavoriteType.Point)
            {
                GMapFavoritePoint gmft = GMapFavoritePoint.ParseXml(xmlData);
                GMapObjectControl tmp = this.GetGMapObjectControlFromTotalLayers(gmft.ID);
                if (tmp == null)
                {
                    Point tmpCenter = this.xGMapControl.FromLatLngToLocal(gmft.PointLatLng);
                    this.AddFavoritePoint(gmft, new Point(tmpCenter.X, tmpCenter.Y));
                }

                GMapObjectControl gmoc = this.GetGMapObjectControlFromTotalLayers(gmft.ID);
                if (gmoc == null)
                    return;

                if (isVisible)
                    gmoc.Show();
                else
                    gmoc.Hide();
            }
            else if (gmatFavType == GMapFavorite.GMapFavoriteType.Objects)
            {
                // Favorites that are sets of objects have no visibility of their own and are
                // ignored.
                return;
            }
            else if (gmatFavType == GMapFavorite.GMapFavoriteType.Route)
            {
                this.SelectObject(Rect.Empty);
                GMapFavoriteRoute gmfr = GMapFavoriteRoute.ParseXml(xmlData);
                // Only routes already in m_lstRouteCtrl are affected, matched by exact,
                // case-sensitive ID. No route is created here.
                for (int nIndex = 0; nIndex < m_lstRouteCtrl.Count; nIndex++)
                {
                    if (m_lstRouteCtrl[nIndex].ID == gmfr.ID)
                    {
                        if (isVisible)
                            m_lstRouteCtrl[nIndex].Show();
                        else
                            m_lstRouteCtrl[nIndex].Hide();
                        break;
                    }
                }
            }
            else if (gmatFavType == GMapFavorite.GMapFavoriteType.Region)
            {
                this.SelectObject(Rect.Empty);
                GMapFavoriteRegion gmrg = GMapFavoriteRegion.ParseXml(xmlData);
                RegionControl rc = null;
                List<RegionControl> lstRegionControl = this.RegionControlList;
                for (int nIndex = 0; nIndex < lstRegionControl.Count; nIndex++)
                {
                    if (lstRegionControl[nIndex].ID.ToUpper() == gmrg.ID.ToUpper())
                    {
                        rc = lstRegionControl[nIndex];
                        break;
                    }
                }

                // A region that is not on the map yet is created from the XML before it is shown
                // or hidden.
                if (rc == null)
                {
                    rc = this.CreateRegion(gmrg);
                }

                if (isVisible)
                    rc.Show();
                else
                    rc.Hide();
            }
        }

        /// <summary>
        /// 관할구역 컨트롤 내부에 존재하는 모든 카메라 객체를 선택하도록 처리한다.
        /// </summary>
        /// <param name="regionControl"></param>
        private void SelectFavoriteRegionObjects(RegionControl regionControl)
        {
            // With a null region, nothing is deselected or selected.
            if (regionControl == null)
                return;

            // Everything is deselected first, so the final selection is exactly the objects inside
            // the region.
            this.UnselectAll();
            List<GMapObjectControl> allAvailableGMapObjectList = this.GetAllAvailableGMapObjectList();

            for (int nIndex = 0; nIndex < allAvailableGMapObjectList.Count; nIndex++)
            {
                GMapObjectControl gmoc = allAvailableGMapObjectList[nIndex];

                if (gmoc == null)
                    continue;

                // Only cameras and sensors are tested, by whether their centre lat/lng lies in the
                // region. Other object types stay unselected.
                if (gmoc is CameraIconControl)
                {
                    CameraIconControl cam = gmoc as CameraIconControl;
                    bool isIntersect = regionControl.Intersect(cam.CenterLatLng);
                    if (isIntersect)
                        cam.Select();
                }
                else if (gmoc is SensorControl)
                {
                    SensorControl sc = gmoc as SensorControl;
                    bool isSensor = regionControl.Intersect(sc.CenterLatLng);
                    if (isSensor)
                        sc.Select();
                }
            }
        }
        #endregion

        #region 카메라 뷰 제어

        /// <summary>
        /// 보이기 메뉴 클릭시 처리
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xMenuItemShowCamera_Click(object sender, RoutedEventArgs e)
        {
            ShowSelectedCamerasToWall();
        }

        /// <summary>
        /// 현재 선택된 카메라들을 화면에 표시
        /// </summary>
        private void ShowSelectedCamerasToWall()
        {
            // Selected objects of type Camera or Sensor are forwarded together. An empty list is
            // still sent when neither type is selected.
            List<GMapObject> selectedCameras = new List<GMapObject>();
            List<GMapObject> selectedObjects = this.GetSelectedGMapObjectList();
            for (int nIndex = 0; nIndex < selectedObjects.Count; nIndex++)
            {
                if (selectedObjects[nIndex].ObjectType == GMapObjectType.Camera || selectedObjects[nIndex].ObjectType == GMapObjectType.Sensor)
                {
                    selectedCameras.Add(selectedObjects[nIndex]);
                }
            }
            GMapMessenger.Instance.CommandGMapShowCamera(selectedCameras);
        }

        #endregion

        #region GMapContainerControl의 이벤트 처리기 정의

        #region 인터페이스
        public void OnEvent(CommonLib.EventObj EvtObj)
        {
            // CheckAccess is false when the caller is not on the UI thread. BeginInvoke then
            // queues the work, so OnEvent returns before the event is handled.
            if (this.Dispatcher.CheckAccess() == false)
            {
                // BeginInvoke, run in the other thread
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // control call
                    InternalOnEvent(EvtObj);
                }));
                return;
            }

            InternalOnEvent(EvtObj);
        }

        /// <summary>
        /// Same thread handling as the overload above, but the event is delivered to the views
        /// registered under the given view UID instead of the event's own UID.
        /// </summary>
        public void OnEvent(CommonLib.EventObj EvtObj, Guid uidCameraView)
        {
            if (this.Dispatcher.CheckAccess() == false)
            {
                // BeginInvoke, run in the other thread
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // control call
                    InternalOnEvent(EvtObj, uidCameraView);
                }));
                return;
            }

            InternalOnEvent(EvtObj, uidCameraView);
        }


        private void InternalOnEvent(CommonLib.EventObj EvtObj)
        {
            // A server disconnect or reboot is broadcast to every visible camera view. All other
            // events go only to the views matching the event's UUID.
            if (EvtObj.m_nCommand == EVENT_TYPE.OTHER_ETC)
            {
                if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.OTHER_ETC_DISCONNECTED_TO_SERVER || 
                    EvtObj.m_nSubCommand == SUB_EVENT_TYPE.OTHER_REBOOT)
                {
                    List<CameraViewControl> list = this.GetGMapCameraViewControlList();

                    for (int i = 0; i < list.Count; ++i)
                    {
                        if (list[i].Visibility == Visibility.Visible)
                        {
                            list[i].OnEvent(EvtObj);
                        }
                    }

                    return;
                }
            }


            List<CameraViewControl> gmapCameraViewCtrlList = this.GetGMapCameraViewControlByUID(EvtObj.m_Uuid);
            for (int i = 0; i < gmapCameraViewCtrlList.Count; ++i)
            {
                gmapCameraViewCtrlList[i].OnEvent(EvtObj);
            }
        }
        /// <summary>
        /// Routing uses the supplied view UID. The event's own UUID is ignored.
        /// </summary>
        private void InternalOnEvent(CommonLib.EventObj EvtObj, Guid uidCameraView)
        {
            List<CameraViewControl> gmapCameraViewCtrlList = this.GetGMapCameraViewControlByUID(uidCameraView);
            for (int i = 0; i < gmapCameraViewCtrlList.Count; ++i)
            {
                gmapCameraViewCtrlList[i].OnEvent(EvtObj);
            }
        }
        #endregion

        #region 인터페이스 : 장비의 Event 등록, 해당 Event 발생시 버튼 깜박 (Fixed)

        /// <summary>
        /// Makes the icons of the device named by the event blink. A call from another thread is
        /// queued to the UI thread, so the method returns before the blinking starts.
        /// </summary>
        public void RegisterEvent(CommonLib.EventObj EvtObj)
        {
            if (this.Dispatcher.CheckAccess() == false)
            {
                // BeginInvoke, run in the other thread
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // control call
                    RegisterEvent_Internal(EvtObj);
                }));
                return;
            }

            RegisterEvent_Internal(EvtObj);
        }

        public void RegisterEvent(CommonLib.EventObj EvtObj, Guid uidCameraView)
        {
            if (this.Dispatcher.CheckAccess() == false)
            {
                // BeginInvoke, run in the other thread
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // control call
                    RegisterEvent_Internal(EvtObj, uidCameraView);
                }));
                return;
            }

            RegisterEvent_Internal(EvtObj, uidCameraView);
        }


        private void RegisterEvent_Internal(CommonLib.EventObj evtObj)
        {
            // The event's device UUID is compared, ignoring case, with the IDs of map object
            // controls.
            string strRegisteredEventDeviceUID = evtObj.m_Uuid.ToString();

            if (string.IsNullOrWhiteSpace(strRegisteredEventDeviceUID) == true)
            {
                return;
            }

            List<GMapObjectControl> list = this.TotalGMapObjectControlList;

            for (int i = 0; i < list.Count; i++)
            {
                // Every control with a matching ID blinks, not only the first. The first data item
                // is cast directly to Log.
                if (list[i].ID.ToUpper().Equals(strRegisteredEventDeviceUID.ToUpper()))
                {
                    list[i].BlinkIcon((Log)evtObj.m_lstData[0]);
                }
            }

            // Building floors are searched next. On each floor, the first matching child blinks
            // along with its floor button and the building control it is linked to, and then the
            // search moves on to the next floor.
            List<BuildingLayerControl> listBuildingLayerControl = this.BuildingLayerControlList;
         
            for (int i = 0; i < listBuildingLayerControl.Count; ++i)
            {
                BuildingLayerControl buildingLayerCtrl = listBuildingLayerControl[i];

                List<FloorLayerControl> listFloorLayerCtrl = buildingLayerCtrl.GetFloorControlList();
                for (int j = 0; j < listFloorLayerCtrl.Count; ++j)
                {
                    FloorLayerControl floorLayerCtrl = listFloorLayerCtrl[j];

                    List<GMapObjectControl> listChildGMapObjectCtrl = floorLayerCtrl.GetAllChildGMapObjectControl();
                    for (int k = 0; k < listChildGMapObjectCtrl.Count; ++k)
                    {
                        if (!listChildGMapObjectCtrl[k].ID.ToUpper().Equals(strRegisteredEventDeviceUID.ToUpper()))
                            continue;

                        listChildGMapObjectCtrl[k].BlinkIcon((Log)evtObj.m_lstData[0]);

                        // blink floor button
                        this.xGMapFloorListControl.BlinkFloor(floorLayerCtrl.ID);

                        // blink building control
                        this.BlinkBuildingControl(buildingLayerCtrl.LinkedBuildingControlID);

                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Same blinking as the overload above, but keyed by the given camera view UID, and the Log
        /// may also come from an EventActionInfo's meta-info.
        /// </summary>
        private void RegisterEvent_Internal(CommonLib.EventObj evtObj, Guid uidCameraView)
        {
            string strRegisteredEventCameraViewUID = uidCameraView.ToString();

            if (string.IsNullOrWhiteSpace(strRegisteredEventCameraViewUID) == true)
            {
                return;
            }

            Log log = null;

            // GetType is compared for an exact type, so a subclass of Log or of EventActionInfo
            // matches neither branch.
            if (evtObj.m_lstData[0].GetType() == typeof(Log))
            {
                log = evtObj.m_lstData[0] as Log;
                if (log == null)
                {
                    return;
                }
            }
            else if (evtObj.m_lstData[0].GetType() == typeof(CommonLib.Channels.EventActionInfo))
            {
                EventActionInfo meta_log = evtObj.m_lstData[0] as EventActionInfo;
                if (meta_log == null)
                {
                    return;
                }

                log = meta_log.m_MetaInfo.m_Log;
                if (log == null)
                {
                    return;
                }
            }

            // Every control in all layers whose ID matches the view UID, ignoring case, blinks
            // with the extracted log.
            List<GMapObjectControl> allGMapObjectCtrlList = this.TotalGMapObjectControlList;

            for (int i = 0; i < allGMapObjectCtrlList.Count; i++)
            {
                if (allGMapObjectCtrlList[i].ID.ToUpper().Equals(strRegisteredEventCameraViewUID.ToUpper()))
                {
                    allGMapObjectCtrlList[i].BlinkIcon(log);
                }
            }

            List<BuildingLayerControl> listBuildingLayerControl = this.BuildingLayerControlList;

            for (int i = 0; i < listBuildingLayerControl.Count; ++i)
            {
                BuildingLayerControl buildingLayerCtrl = listBuildingLayerControl[i];

                List<FloorLayerControl> listFloorLayerCtrl = buildingLayerCtrl.GetFloorControlList();
                for (int j = 0; j < listFloorLayerCtrl.Count; ++j)
                {
                    FloorLayerControl floorLayerCtrl = listFloorLayerCtrl[j];

                    List<GMapObjectControl> listChildGMapObjectCtrl = floorLayerCtrl.GetAllChildGMapObjectControl();
                    for (int k = 0; k < listChildGMapObjectCtrl.Count; ++k)
                    {
                        if (!listChildGMapObjectCtrl[k].ID.ToUpper().Equals(strRegisteredEventCameraViewUID.ToUpper()))
                            continue;

                        listChildGMapObjectCtrl[k].BlinkIcon(log);

                        // blink floor button
                        this.xGMapFloorListControl.BlinkFloor(floorLayerCtrl.ID);

                        // blink building control
                        this.BlinkBuildingControl(buildingLayerCtrl.LinkedBuildingControlID);

                        break;
                    }
                }
            }
        }
        #endregion

        #region 레이어 판별 후, Event 발생시 버튼 깜박


        /// <summary>
        /// Every BuildingControl among the normal-layer controls whose ID matches, ignoring case,
        /// starts blinking. Non-building controls with the same ID are skipped.
        /// </summary>
        private void BlinkBuildingControl(string buildingControlID)
        {
            List<GMapObjectControl> list = this.NormalLayerGMapObjectControlList;

            for (int i = 0; i < list.Count; ++i)
            {
                if (list[i].ID.ToUpper().Equals(buildingControlID.ToUpper()) == false)
                    continue;

                if (list[i] is BuildingControl == true)
                {
                    BuildingControl bc = list[i] as BuildingControl;
                    if (bc != null)
                    {
                        bc.StartBlink();
                    }
                }
            }
        }
        /// <summary>
        /// The mirror of BlinkBuildingControl: it stops the blinking of matching building controls.
        /// </summary>
        private void StopBlinkBuildingControl(string buildingControlID)
        {
            List<GMapObjectControl> list = this.NormalLayerGMapObjectControlList;

            for (int i = 0; i < list.Count; ++i)
            {
                if (list[i].ID.ToUpper().Equals(buildingControlID.ToUpper()) == false)
                    continue;

                if (list[i] is BuildingControl == true)
                {
                    BuildingControl bc = list[i] as BuildingControl;
                    if (bc != null)
                    {
                        bc.StopBlink();
                    }
                }
            }
        }

        /// <summary>
        /// Only the floor buttons blink here. For each floor that holds the device, the search
        /// stops at the first match, and no icon or building blinks.
        /// </summary>
        private void BlinkFloorLayer(string deviceUID)
        {
            List<BuildingLayerControl> listBuildingLayerControl = this.BuildingLayerControlList;

            for (int i = 0; i < listBuildingLayerControl.Count; ++i)
            {
                BuildingLayerControl buildingLayerCtrl = listBuildingLayerControl[i];

                List<FloorLayerControl> listFloorLayerCtrl = buildingLayerCtrl.GetFloorControlList();
                for (int j = 0; j < listFloorLayerCtrl.Count; ++j)
                {
                    FloorLayerControl floorLayerCtrl = listFloorLayerCtrl[j];

                    List<GMapObjectControl> listChildGMapObjectCtrl = floorLayerCtrl.GetAllChildGMapObjectControl();
                    for (int k = 0; k < listChildGMapObjectCtrl.Count; ++k)
                    {
                        if (!listChildGMapObjectCtrl[k].ID.ToUpper().Equals(deviceUID.ToUpper()))
                            continue;

                        // blink floor button
                        this.xGMapFloorListControl.BlinkFloor(floorLayerCtrl.ID);

                        break;
                    }
                }
            }
        }
        #endregion

        #region 인터페이스 : Etc.

        /// <summary>
        /// Stops all blinking. A call from another thread is queued to the UI thread, so it returns
        /// before the blinking stops.
        /// </summary>
        public void UnregisterAllEvents()
        {
            if (this.Dispatcher.CheckAccess() == false)
            {
                // BeginInvoke, run in the other thread
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // control call
                    UnregisterAllEvents_Internal();
                }));
                return;
            }

            UnregisterAllEvents_Internal();
        }

        /// <summary>
        /// region 영역에 등록된 이벤트는 Clear할 수 없다.
        /// </summary>
        private void UnregisterAllEvents_Internal()
        {
            // Every icon stops blinking first, and then each building's linked control. ClearBlink
            // on the floor list runs once per building with the same effect each time, and never
            // runs when there are no buildings.
            List<GMapObjectControl> list = this.TotalGMapObjectControlList;

            for (int i = 0; i < list.Count; ++i)
            {
                list[i].StopBlinkIcon();
            }

            List<BuildingLayerControl> listBuildingLayerControl = this.BuildingLayerControlList;

            for (int i = 0; i < listBuildingLayerControl.Count; ++i)
            {
                BuildingLayerControl buildingLayerCtrl = listBuildingLayerControl[i];

                this.StopBlinkBuildingControl(buildingLayerCtrl.LinkedBuildingControlID);
                this.xGMapFloorListControl.ClearBlink();
            }
        }

        public void SetRequestForXScreen(GMapFactory.Dele_Request requestForXScreen)
        {
            // The delegate stored here is the one MyRequest calls. Passing null makes later
            // requests do nothing.
            RequestForXScreen = requestForXScreen;
        }

        #endregion

        #region 동영상 출력 제어

        public void MyRequest(RequestObj reqObj)
        {
            // When no request handler is set, the request is silently dropped.
            if (this.RequestForXScreen != null)
                this.RequestForXScreen(reqObj);
        }

        /// <summary>
        /// XScreen 로부터 request 응답
        /// </summary>
        /// <param name="ResObj"></param>
        public void OnResponse(RequestObj ResObj)
        {
            // Responses may arrive on another thread and are queued to the UI thread before any
            // camera view is touched.
            if (this.Dispatcher.CheckAccess() == false)
            {
                // BeginInvoke, run in the other thread
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // control call
                    InnerOnResponse(ResObj);
                }));
                return;
            }

            InnerOnResponse(ResObj);
        }

        public void NotifyResponse(RequestObj ResObj)
        {
            // Forwards to OnResponse, so the same thread handling applies.
            OnResponse(ResObj);
        }

        private void InnerOnResponse(RequestObj ResObj)
        {
            // Only views whose camera icon ID parses as an int can match. Example: icon ID "12"
            // receives a response with screen ID 12, while "CAM-12" is skipped.
            List<CameraViewControl> lstCameraControl = TotalCameraViewControlList;

            for (int nIndex = 0; nIndex < lstCameraControl.Count; nIndex++)
            {
                CameraViewControl cameraViewControl = lstCameraControl[nIndex];
                if (cameraViewControl == null)
                    continue;

                // id 값이 숫자로 되어 있을 경우에만, xscreen reserve 를 활용함
                int currentCameraIconControlID = -1;
                if (int.TryParse(cameraViewControl.CameraIconControl.ID, out currentCameraIconControlID) == false)
                    continue;

                if (ResObj.m_nScreenID != currentCameraIconControlID)
                    continue;

                // The first matching view handles the response and the search stops, so later
                // views with the same number get nothing.
                cameraViewControl.OnResponse(ResObj);
                return;
            }
        }

        /// <summary>
        /// 재생, 녹화 중단하고 모든 객체 제거
        /// </summary>
        public void DisposeXScreen()
        {
            // Every camera view in the list gets DisposeXScreen, and null entries are skipped.
            List<CameraViewControl> activeCameraViewControlList = TotalCameraViewControlList;
            for (int nIndex = 0; nIndex < activeCameraViewControlList.Count; nIndex++)
            {
                CameraViewControl cameraViewControl = activeCameraViewControlList[nIndex];
                if (cameraViewControl == null)
                    continue;
                cameraViewControl.DisposeXScreen();
            }
        }


        #endregion
        #endregion //GMapContainerControl의 이벤트 처리기 정의
        #endregion //GMapContainerControl의 멤버 메서드 정의
    }
}
