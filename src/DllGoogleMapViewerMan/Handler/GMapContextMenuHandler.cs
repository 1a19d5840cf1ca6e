/*
 * Decides which entries of the map container's context menu are shown, based on what is selected,
 * the current edit mode and environment flags. The constructor captures the container's context
 * menu so CheckContextMenu can put it back when the container's ContextMenu property is null.
 * CheckContextMenu is the main entry point: when favorites cannot be created it hands off to
 * CheckConfigContxtMenu, which collapses everything and can then reveal only polygon and line
 * entries. Otherwise it sets the route, camera, favorite-point, separator and edit-mode entries
 * from the current selections, and shows the general map commands only when no selection-related
 * entry was turned on. All visibility state lives on the container's named menu items; this class
 * keeps only the container and the saved menu.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Controls;

using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.Controls;

#endregion

namespace DllGoogleMapViewerMan.Handler
{
	public class GMapContextMenuHandler
	{
		#region Field Region

		/// <summary>
		/// Container whose named menu items are toggled and whose selection lists drive every
		/// decision.
		/// </summary>
		private GMapContainerControl gmapContainerControl;
		/// <summary>
		/// Menu captured at construction and reattached by CheckContextMenu whenever the
		/// container's ContextMenu is null.
		/// </summary>
		private ContextMenu savedContextMenu;

		#endregion

		#region Constructor Region

		public GMapContextMenuHandler(GMapContainerControl gmapContainerControl)
		{
			this.gmapContainerControl = gmapContainerControl;
			// The container's xContextMenu must already be set here, because a null captured now
			// is what gets reattached later.
			savedContextMenu = gmapContainerControl.xContextMenu;
		}

		#endregion

		#region Public Mehtod

		/// <summary>
		/// Collapses every entry first, so the only entries that can end up visible are the polygon
		/// and line ones revealed below.
		/// </summary>
		public void CheckConfigContxtMenu()
		{
			this.gmapContainerControl.xMenuItemRemovePoint.Visibility = Visibility.Collapsed;
			this.gmapContainerControl.xSeparatorPoint.Visibility = Visibility.Collapsed;

			this.gmapContainerControl.xMenuItemSaveRoute.Visibility = Visibility.Collapsed;
			this.gmapContainerControl.xMenuItemRemoveSelectedRoutePoints.Visibility = Visibility.Collapsed;
			this.gmapContainerControl.xSeparatorRoute.Visibility = Visibility.Collapsed;

			this.gmapContainerControl.xMenuItemShowCamera.Visibility = Visibility.Collapsed;
			this.gmapContainerControl.xMenuItemCancelSelection.Visibility = Visibility.Collapsed;

			this.gmapContainerControl.xMenuItemRouteModifiedFinished.Visibility = Visibility.Collapsed;
			this.gmapContainerControl.xMenuItemRouteModifiedCanceled.Visibility = Visibility.Collapsed;

			// 폴리곤
			this.gmapContainerControl.xMenuItemLineSave.Visibility = Visibility.Collapsed;
			this.gmapContainerControl.xMenuItemLineModify.Visibility = Visibility.Collapsed;
			this.gmapContainerControl.xMenuItemLineModifiedFinished.Visibility = Visibility.Collapsed;
			this.gmapContainerControl.xMenuItemLineModifiedCanceled.Visibility = Visibility.Collapsed;
			this.gmapContainerControl.xMenuItemLineSelectedPointDelete.Visibility = Visibility.Collapsed; 
			this.gmapContainerControl.xMenuItemLineDelete.Visibility = Visibility.Collapsed;

			this.gmapContainerControl.xMenuItemSelectMode.Visibility = Visibility.Collapsed;
			this.gmapContainerControl.xMenuItemMeasureDistance.Visibility = Visibility.Collapsed;
			this.gmapContainerControl.xMenuItemAlarmTracking.Visibility = Visibility.Collapsed;

			this.gmapContainerControl.xMenuItemEventClear.Visibility = Visibility.Collapsed;
			this.gmapContainerControl.xMenuItemRefreshMap.Visibility = Visibility.Collapsed;
			this.gmapContainerControl.xMenuItemCapture.Visibility = Visibility.Collapsed;
			this.gmapContainerControl.xMenuItemPrint.Visibility = Visibility.Collapsed;
			this.gmapContainerControl.xMenuItemGoHome.Visibility = Visibility.Collapsed;

			this.gmapContainerControl.xMenuItemInstantPlayer.Visibility = Visibility.Collapsed;

			// A selected current polygon gets its save, modify and point-delete rules applied, and
			// it can always be deleted.
			if (gmapContainerControl.CurrentPolygonControl != null && gmapContainerControl.CurrentPolygonControl.IsSelected)
			{
				CheckPolygonContextMenu();
				this.gmapContainerControl.xMenuItemLineDelete.Visibility = Visibility.Visible;
			}

			// Any non-empty selection shows the line delete entry, even when the selection holds
			// no polygon. For example, two selected objects give delete only, with no save or
			// modify entries.
			List<GMapObjectControl> selectedObjCtrlList = gmapContainerControl.GetSelectedGMapObjectControlList();
			if (selectedObjCtrlList.Count > 0)
			{
				// 선택된게 폴리곤인 경우 다시 체크한다.
				if (selectedObjCtrlList.Count == 1 && selectedObjCtrlList[0].GMapObjectType == GMapObjectType.Polygon)
				{
					// This changes the container's current polygon as a side effect. The cast
					// expects every object typed Polygon to be a PolygonControl; any other type
					// throws InvalidCastException.
					this.gmapContainerControl.CurrentPolygonControl = ( PolygonControl ) selectedObjCtrlList[0];
					this.CheckPolygonContextMenu();
				}
				this.gmapContainerControl.xMenuItemLineDelete.Visibility = Visibility.Visible;
			}
		}

		/// <summary>
		/// Apart from collapsing save, this only turns entries visible, so it relies on the caller
		/// having collapsed the rest beforehand. An unsaved polygon offers only save. A saved one
		/// offers modify or finish-modify, depending on m_bModify, plus point delete when line
		/// points are selected.
		/// </summary>
		private void CheckPolygonContextMenu()
		{
			if (gmapContainerControl.CurrentPolygonControl == null)
			{
				return;
			}

			if (!gmapContainerControl.CurrentPolygonControl.m_bSaved)
			{
				this.gmapContainerControl.xMenuItemLineSave.Visibility = Visibility.Visible;
			}
			else
			{
				this.gmapContainerControl.xMenuItemLineSave.Visibility = Visibility.Collapsed;
				if (gmapContainerControl.CurrentPolygonControl.m_bModify)
				{
					this.gmapContainerControl.xMenuItemLineModifiedFinished.Visibility = Visibility.Visible;
				}
				else
				{
					this.gmapContainerControl.xMenuItemLineModify.Visibility = Visibility.Visible;
				}

				if (gmapContainerControl.GetSelectedLinePointControlList().Count > 0)
				{
					this.gmapContainerControl.xMenuItemLineSelectedPointDelete.Visibility = Visibility.Visible;
				}
			}
		}

		/// <summary>
		/// bHasMenuItem records whether any selection- or edit-specific entry was shown, and
		/// decides at the end whether the general map commands appear.
		/// </summary>
		public void CheckContextMenu()
		{
			bool bHasMenuItem = false;

			if (!GMapEnvironment.EnableCreateFavorite)
			{
				// 영역을 추가 할 수 없는 환경에서는,,, 읽기 모드로 컨텍스트 메뉴가 닫힌다.
				CheckConfigContxtMenu();
				// This early return skips reattaching the saved menu below.
				return;
			}

			// 컨텍스트 메뉴 보이기
			if (gmapContainerControl.ContextMenu == null)
			{
				gmapContainerControl.ContextMenu = savedContextMenu;
			}

			// The four selection lists are fetched once and reused by every check that follows.
			List<GMapObjectControl> gmapSelectedObjCtrlList = gmapContainerControl.GetSelectedGMapObjectControlList();
			List<CameraIconControl> cameraIconCtrlList = gmapContainerControl.GetSelectedCameraIconControlList();
			List<SensorControl> sensorCtrlList = gmapContainerControl.GetSelectedSensorControlList();
			List<FavoritePointControl> favPointCtrlList = gmapContainerControl.GetSelectedFavoritePointControlList();


			// 일단 영역관련은 다 잠시 숨기자...
			this.gmapContainerControl.xMenuItemLineSave.Visibility = Visibility.Collapsed; 
			// Polygon entries stay collapsed on this path. Instant player is reset so a state left
			// from an earlier call does not carry over.
			this.gmapContainerControl.xMenuItemLineModify.Visibility = Visibility.Collapsed;
			this.gmapContainerControl.xMenuItemLineModifiedFinished.Visibility = Visibility.Collapsed;
			this.gmapContainerControl.xMenuItemLineModifiedCanceled.Visibility = Visibility.Collapsed;
			this.gmapContainerControl.xMenuItemLineSelectedPointDelete.Visibility = Visibility.Collapsed;
			this.gmapContainerControl.xMenuItemLineDelete.Visibility = Visibility.Collapsed;
			this.gmapContainerControl.xMenuItemInstantPlayer.Visibility = Visibility.Collapsed;

            // 경로가 선택되었다.
            if (gmapContainerControl.CurrentRouteControl != null)
            {
                // Route-specific entries appear whenever a current route exists, even when nothing
                // is selected.
                this.gmapContainerControl.xMenuItemSaveRoute.Visibility = Visibility.Visible;
				
                bHasMenuItem = true;
                // 선택된 경로의 포인트가 있다면,,,, 그 선택된 거를 지우는 메뉴를 보여준다.
                if (gmapContainerControl.CurrentRouteControl.GetSelectedPointsCount() > 0)
                {
                    // Removing points is offered only when the route has at least one selected
                    // point.
                    this.gmapContainerControl.xMenuItemRemoveSelectedRoutePoints.Visibility = Visibility.Visible;
                }
                else
                {
                    this.gmapContainerControl.xMenuItemRemoveSelectedRoutePoints.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                this.gmapContainerControl.xMenuItemSaveRoute.Visibility = Visibility.Collapsed;
                this.gmapContainerControl.xMenuItemRemoveSelectedRoutePoints.Visibility = Visibility.Collapsed;
            }

			// 카메라 리스트가 선택된 상태에서...
			if (cameraIconCtrlList.Count == 1 && GMapConstSet.GMapApplicationType == GMapApplicationType.Console)
			{
				// Instant player is shown only for exactly one selected camera in the console
				// application type. Its enabled state mirrors that camera's.
				this.gmapContainerControl.xMenuItemInstantPlayer.Visibility = Visibility.Visible;
				this.gmapContainerControl.xMenuItemInstantPlayer.IsEnabled = cameraIconCtrlList[0].GetIsEnabled();
			}
			
			if (cameraIconCtrlList.Count > 0 || sensorCtrlList.Count > 0)
			{
				// Cameras and sensors share this single entry; either kind being selected is
				// enough to show it.
				this.gmapContainerControl.xMenuItemShowCamera.Visibility = Visibility.Visible;
				bHasMenuItem = true;
			}
			else
			{
				this.gmapContainerControl.xMenuItemShowCamera.Visibility = Visibility.Collapsed;
			}

			// 즐격찾기 포인트가 포함되어 있다. 
			if (favPointCtrlList.Count > 0)
			{
				this.gmapContainerControl.xMenuItemRemovePoint.Visibility = Visibility.Visible;
				bHasMenuItem = true;
			}
			else
			{
				this.gmapContainerControl.xMenuItemRemovePoint.Visibility = Visibility.Collapsed;
			}

			// The separator sits between favorite removal and route entries, so it needs both
			// groups. For example, a favorite point with a current route shows it, while a
			// favorite point alone leaves it collapsed.
			if (this.gmapContainerControl.xMenuItemRemovePoint.Visibility == Visibility.Visible 
				&& (this.gmapContainerControl.xMenuItemSaveRoute.Visibility == Visibility.Visible || this.gmapContainerControl.xMenuItemRemoveSelectedRoutePoints.Visibility == Visibility.Visible))
			{
				this.gmapContainerControl.xSeparatorPoint.Visibility = Visibility.Visible;
				bHasMenuItem = true;
			}
			else
			{
				this.gmapContainerControl.xSeparatorPoint.Visibility = Visibility.Collapsed;
			}

			// Same rule for the route group against the camera entry: both must be visible for the
			// separator to show.
			if ((this.gmapContainerControl.xMenuItemSaveRoute.Visibility == Visibility.Visible || this.gmapContainerControl.xMenuItemRemoveSelectedRoutePoints.Visibility == Visibility.Visible)
				&& this.gmapContainerControl.xMenuItemShowCamera.Visibility == Visibility.Visible)
			{
				this.gmapContainerControl.xSeparatorRoute.Visibility = Visibility.Visible;
				bHasMenuItem = true;
			}
			else
			{
				this.gmapContainerControl.xSeparatorRoute.Visibility = Visibility.Collapsed;
			}

			
			// 선택이 무엇인가 되어 있다. 취소메뉴.
			if (gmapSelectedObjCtrlList.Count > 0 || cameraIconCtrlList.Count > 0 || sensorCtrlList.Count > 0)
			{
				// Favorite points are not part of this test, so selecting only favorite points
				// does not offer cancel selection.
				this.gmapContainerControl.xMenuItemCancelSelection.Visibility = Visibility.Visible;
				bHasMenuItem = true;
			}
			else
			{
				this.gmapContainerControl.xMenuItemCancelSelection.Visibility = Visibility.Collapsed;
			}

			// 편집 모드인지 검사하고 편집 메뉴를 표시함.
			if (GMapMessenger.Instance.m_CurrentModifiedType == GMapMessenger.MODIFY_TYPE.ROUTE)
			{
				// 이떄는.. 저장하는 메뉴가 보이면 안된다.
				this.gmapContainerControl.xMenuItemSaveRoute.Visibility = Visibility.Collapsed;
				// In route edit mode, finish and cancel replace save route. These visibility
				// checks run after the separator decisions above, which have already read save
				// route's earlier state.
				this.gmapContainerControl.xMenuItemRouteModifiedCanceled.Visibility = Visibility.Visible;
				this.gmapContainerControl.xMenuItemRouteModifiedFinished.Visibility = Visibility.Visible;
				bHasMenuItem = true;
			}
			else if (GMapMessenger.Instance.m_CurrentModifiedType == GMapMessenger.MODIFY_TYPE.SPOT)
			{
				// Spot edit mode hides all three route-edit entries and leaves bHasMenuItem as it
				// is.
				this.gmapContainerControl.xMenuItemSaveRoute.Visibility = Visibility.Collapsed;
				this.gmapContainerControl.xMenuItemRouteModifiedCanceled.Visibility = Visibility.Collapsed;
				this.gmapContainerControl.xMenuItemRouteModifiedFinished.Visibility = Visibility.Collapsed;
			}
			else
			{
				// With no edit mode active, only the finish and cancel entries are reset; save
				// route keeps its visibility from the route check.
				this.gmapContainerControl.xMenuItemRouteModifiedCanceled.Visibility = Visibility.Collapsed;
				this.gmapContainerControl.xMenuItemRouteModifiedFinished.Visibility = Visibility.Collapsed;
			}

			if (bHasMenuItem)
			{
				// Any selection-specific entry hides the general map commands, so the menu shows
				// either context actions or map actions, never both.
				this.gmapContainerControl.xMenuItemSelectMode.Visibility = Visibility.Collapsed;
				this.gmapContainerControl.xMenuItemMeasureDistance.Visibility = Visibility.Collapsed;
				this.gmapContainerControl.xMenuItemAlarmTracking.Visibility = Visibility.Collapsed;
				this.gmapContainerControl.xMenuItemEventClear.Visibility = Visibility.Collapsed;
				this.gmapContainerControl.xMenuItemRefreshMap.Visibility = Visibility.Collapsed;
				this.gmapContainerControl.xMenuItemCapture.Visibility = Visibility.Collapsed;
				this.gmapContainerControl.xMenuItemPrint.Visibility = Visibility.Collapsed;
				this.gmapContainerControl.xMenuItemGoHome.Visibility = Visibility.Collapsed;
            }
			else
			{
				// 아무것도 선택되지 않은 상태....
				this.gmapContainerControl.xMenuItemSelectMode.Visibility = Visibility.Visible;
				this.gmapContainerControl.xMenuItemMeasureDistance.Visibility = Visibility.Visible;
				this.gmapContainerControl.xMenuItemAlarmTracking.Visibility = Visibility.Visible;
				this.gmapContainerControl.xMenuItemEventClear.Visibility = Visibility.Visible;
				this.gmapContainerControl.xMenuItemRefreshMap.Visibility = Visibility.Visible;
				this.gmapContainerControl.xMenuItemCapture.Visibility = Visibility.Visible;
				this.gmapContainerControl.xMenuItemPrint.Visibility = Visibility.Visible;
				this.gmapContainerControl.xMenuItemGoHome.Visibility = Visibility.Visible;
            }
		}

		/// <summary>
		/// Returns whether any MenuItem after the given separator in xContextMenu is visible. It
		/// returns false when the separator is not found or nothing visible follows it.
		/// </summary>
		private bool IsExistVisibleAfterMenuItem(Separator separator)
		{
			int nIndex = -1;
			for (int i = 0; i < this.gmapContainerControl.xContextMenu.Items.Count; i++)
			{
				Separator sp = this.gmapContainerControl.xContextMenu.Items[i] as Separator;
				// The separator is matched by reference, so only the exact instance held in the
				// menu's items counts.
				if (sp != null && sp == separator)
				{
					nIndex = i;
					break;
				}
			}
			if (nIndex < 0) return false;

			for (int i = nIndex + 1; i < this.gmapContainerControl.xContextMenu.Items.Count; i++)
			{
				// Entries that are not MenuItems, such as later separators, are skipped and never
				// count as visible content.
				MenuItem item = this.gmapContainerControl.xContextMenu.Items[i] as MenuItem;
				if (item != null && item.Visibility == Visibility.Visible)
				{
					return true;
				}
			}
			return false;

		}

		#endregion
	}
}
