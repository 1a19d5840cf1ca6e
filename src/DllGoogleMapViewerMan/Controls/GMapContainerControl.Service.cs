/*
 * Keeps the map container's current selections (polygon, route, normal layer, building layer,
 * floor) and builds flat lists of map object controls from the normal-layer and building-layer
 * canvases. It switches between normal-layer and building-layer edit modes, and it maps each mouse
 * operation to a panning rule and a cursor. It also refreshes device status on camera, alarm and
 * sensor objects from channel data. Edit mode is read and written through the static GMapConstSet,
 * so it is shared. Mode switches change visibility and selection first, then notify GMapMessenger,
 * then recompute object rectangles. Unit-update entry points marshal onto the dispatcher thread
 * before walking every object control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using CommonLib;
using CommonLib.Channels;
using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.Controls.LayerControls;
using DllGoogleMapViewerMan.Handler;
using DllGoogleMapViewerMan.Model;
using DllGoogleMapViewerMan.Util;

namespace DllGoogleMapViewerMan.Controls
{
	/// <summary>
	/// GMapContainerControl.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class GMapContainerControl : UserControl
	{
		#region Member Variable
		/// <summary>
		/// 컨텍스트 메뉴 핸들러
		/// </summary>
		private GMapContextMenuHandler contextMenuHandler;

		/// <summary>
		/// 이동, 리사이즈 핸들러
		/// </summary>
		private GMapMoveResizeHandler moveResizeHandler;

		/// <summary>
		/// 공통 언어팩
		/// </summary>
		private CommonLib.Language CommonLanguage;

		/// <summary>
		/// The in-progress polygon; setting GMapMouseOperation always clears it back to null.
		/// </summary>
		private PolygonControl currentPolygonControl;
		private RouteControl currentRouteControl;
		private DistanceControl currentDistanceControl;
		private RegionControl m_CurrentRegion;

		private NormalLayerControl currentNormalLayerControl;

		private BuildingLayerControl currentBuildingLayerControl;

		private FloorLayerControl currentFloorLayerControl;

		/// <summary>
		/// Map control used for panning behaviour and coordinate conversion; the GMapMouseOperation
		/// setter does nothing while this is null.
		/// </summary>
		public GoogleMapControl xGMapControl = null;
		public GMapFactory.Dele_Request RequestForXScreen;

		private bool isMouseDown;

		private bool isRememberHomePointLatLng;

		private bool bLoad;

		#endregion Member Variable

		#region Propertys
		/// <summary>
		/// GMap 팩토리
		/// </summary>
		public GMapFactory GMapFactory { get; private set; }

		/// <summary>
		/// GMap 편집 모드
		/// </summary>
		public GMapEditMode GMapEditMode
		{
			get
			{
				// Stored in the static GMapConstSet rather than on this instance, so every reader
				// of GMapConstSet sees the same mode.
				return GMapConstSet.GMapEditMode;
			}

			set
			{
				GMapConstSet.GMapEditMode = value;
			}
		}

		/// <summary>
		/// 현재 폴리곤 콘트롤
		/// </summary>
		public PolygonControl CurrentPolygonControl
		{
			get
			{
				return currentPolygonControl;
			}
			set
			{
				currentPolygonControl = value;
			}
		}

		// new
		public RouteControl CurrentRouteControl
		{
			get
			{
				return currentRouteControl;
			}
			set
			{
				currentRouteControl = value;
			}
		}

		// new
		public List<RegionControl> RegionControlList
		{
			get
			{
				// Returns the stored list itself, not a copy, so callers that add or remove items
				// change this control's list.
				return m_lstCurrentRegion;
			}
		}

		/// <summary>
		/// 일반 레이어 컨트롤 리스트
		/// </summary>
		public List<NormalLayerControl> NormalLayerControlList
		{
			get
			{
				// Rebuilt from the canvas children on every read, so each access returns a new
				// list reflecting the current children.
				return GMapLayerUtil.GetAllChildNormalLayerControl(this.xCanvasNormalLayerControls);
			}
		}

		public List<BuildingLayerControl> BuildingLayerControlList
		{
			get
			{
				return GMapLayerUtil.GetAllChildBuildingLayerControl(this.xCanvasBuildingLayerControls);
			}
		}

		public List<GMapObjectControl> NormalLayerGMapObjectControlList
		{
			get
			{
				// Concatenates each normal layer's object controls in canvas order.
				List<GMapObjectControl> result = new List<GMapObjectControl>();
				List<NormalLayerControl> lstNormalLayerControl = this.NormalLayerControlList;

				for (int i = 0; i < lstNormalLayerControl.Count; i++)
				{
					result.AddRange(lstNormalLayerControl[i].GetAllChildGMapObjectControl());
				}

				return result;
			}
		}

		public List<GMapObjectControl> TotalGMapObjectControlList
		{
			get
			{
				// Normal-layer objects come first, then the objects of every floor of every
				// building, including floors not currently shown. Example: normal layers with 3
				// and 1 objects plus one building whose floors hold 2 and 0 give 6 entries.
				List<GMapObjectControl> result = new List<GMapObjectControl>();

				result.AddRange(this.NormalLayerGMapObjectControlList);

				List<BuildingLayerControl> lstBuilding = this.BuildingLayerControlList;
				for (int i = 0; i < lstBuilding.Count; i++)
				{
					List<FloorLayerControl> lstFloor = lstBuilding[i].GetFloorControlList();
					for (int j = 0; j < lstFloor.Count; j++)
					{
						result.AddRange(lstFloor[j].GetAllChildGMapObjectControl());
					}
				}

				return result;
			}
		}

		/// <summary>
		/// 일반 라이어 밑 즐겨찾기를 얻어온다.
		/// </summary>
		public List<GMapObjectControl> TotalFavoritePointControlList
		{
			get
			{
				List<GMapObjectControl> result = new List<GMapObjectControl>();
				// Takes every object control under the normal-layer canvas; it does not filter by
				// object type.
				List<GMapObjectControl> FPC = GMapLayerUtil.GetAllChildGMapObjectControl(xCanvasNormalLayerControls);
				result.AddRange(FPC);
				return result;
			}
		}

		/// <summary>
		/// 전체 카메라 뷰 컨트롤 리스트.
		/// </summary>
		public List<CameraViewControl> TotalCameraViewControlList
		{
			get
			{
				List<CameraViewControl> result = new List<CameraViewControl>();

				List<GMapObjectControl> allGMapObjectControlList = this.TotalGMapObjectControlList;
				for (int i = 0; i < allGMapObjectControlList.Count; i++)
				{
					// Only CameraIconControl entries contribute, each adding its
					// CameraViewControl; every other object type is skipped.
					CameraIconControl mapCameraControl = allGMapObjectControlList[i] as CameraIconControl;
					if (mapCameraControl != null)
					{
						result.Add(mapCameraControl.CameraViewControl);
					}
				}

				return result;
			}
		}


		/// <summary>
		/// 현재 노말 콜트롤
		/// </summary>
		public NormalLayerControl CurrentNormalLayerControl
		{
			get
			{
				return currentNormalLayerControl;
			}
			set
			{
				currentNormalLayerControl = value;
			}
		}

		/// <summary>
		/// 현재 노말 레이어 ID
		/// </summary>
		public string CurrentNormalLayerID
		{
			get
			{
				return currentNormalLayerID;
			}
			set
			{
				// Matches case-insensitively and stops at the first hit. If no layer matches, both
				// the control and the ID are cleared. value must be non-null whenever any layer
				// exists, because ToUpper is called on it.
				for (int i = 0; i < this.NormalLayerControlList.Count; i++)
				{
					if (this.NormalLayerControlList[i].ID.ToUpper() == value.ToUpper())
					{
						this.currentNormalLayerControl = this.NormalLayerControlList[i];
						this.currentNormalLayerID = value;

						return;
					}
				}

				this.currentNormalLayerControl = null;
				this.currentNormalLayerID = string.Empty;
			}
		}

		/// <summary>
		/// 현재 빌딩 레이어 컨트롤
		/// </summary>
		public BuildingLayerControl CurrentBuildingLayerControl
		{
			get
			{
				return currentBuildingLayerControl;
			}
			set
			{
				currentBuildingLayerControl = value;
			}
		}

		/// <summary>
		/// 현재 빌딩 레이어 ID
		/// </summary>
		public string CurrentBuildingLayerID
		{
			get
			{
				return currentBuildingLayerID;
			}
			set
			{
				// This loop has no break and no clearing. An unmatched ID leaves the previous
				// building selected. If several IDs match case-insensitively, the last one wins.
				// The floor selection is not touched.
				List<BuildingLayerControl> lstBuildingLayerControl = this.BuildingLayerControlList;

				for (int i = 0; i < lstBuildingLayerControl.Count; i++)
				{
					if (lstBuildingLayerControl[i].ID.ToUpper() == value.ToUpper())
					{
						this.currentBuildingLayerControl = lstBuildingLayerControl[i];
						this.currentBuildingLayerID = value;
					}
				}
			}
		}

		/// <summary>
		/// 현재 층 레이어 컨트롤
		/// </summary>
		public FloorLayerControl CurrentFloorLayerControl
		{
			get
			{
				return currentFloorLayerControl;
			}
			set
			{
				currentFloorLayerControl = value;
			}
		}

		/// <summary>
		/// 현재 층 ID
		/// </summary>
		public string CurrentFloorLayerID
		{
			get
			{
				return currentFloorLayerID;
			}
			set
			{
				// Floors are looked up only inside the current building. With no building, or with
				// an unknown floor ID, the previous floor stays selected.
				if (this.currentBuildingLayerControl == null)
				{
					return;
				}

				FloorLayerControl floorLayerControl = this.currentBuildingLayerControl.FindFloorControl(value);
				if (floorLayerControl == null)
				{
					return;
				}

				this.currentFloorLayerID = value;
				this.currentFloorLayerControl = floorLayerControl;
			}
		}

		public GMapMouseOperation GMapMouseOperation
		{
			get
			{
				return gmapMouseOperation;
			}
			set
			{
				// While the map control is absent, the whole assignment is ignored, including the
				// stored operation.
				if (this.xGMapControl == null)
				{
					return;
				}

				this.gmapMouseOperation = value;
				GMapConstSet.m_gMapMouseOp = value;

				// Only the two browsing modes are remembered, so RestoreLastMouseSelectionMode
				// returns to panning or selecting, never to a drawing mode.
				if (value == GMapMouseOperation.MapPanning || value == GMapMouseOperation.SelectObject)
				{
					lastGMapMouseSelectionMode = value;
				}

				// Every change drops any polygon in progress and resets the cursor first; the
				// branches below may then override the cursor.
				this.currentPolygonControl = null;
				this.Cursor = Cursors.Arrow;

				if (contextMenuHandler != null)
				{
					// The context menu is re-checked so its state follows the new operation.
					contextMenuHandler.CheckContextMenu();
				}

				if (value == GMapMouseOperation.SelectObject)
				{
					// In SelectObject, panning needs the Ctrl key, so a plain drag selects. In
					// MapPanning, a plain drag pans and the hand cursor is shown.
					this.xGMapControl.UseCtrlKeyWhenPanning = true;
					DebugView.Trace(1, "[dev25] this.xGMapControl.UseCtrlKeyWhenPanning = true");
				}
				else if (value == GMapMouseOperation.MapPanning)
				{
					this.xGMapControl.UseCtrlKeyWhenPanning = false;
					DebugView.Trace(1, "[dev25] this.xGMapControl.UseCtrlKeyWhenPanning = false");
					this.Cursor = Cursors.Hand;
				}
				else if (value == GMapMouseOperation.AddCamera)
				{

				}
				else if (value == GMapMouseOperation.AddMovie)
				{

				}
				else if (value == GMapMouseOperation.AddIcon)
				{

				}
				else if (value == GMapMouseOperation.AddPolygon)
				{
					// The drawing modes (polygon, route, distance, spot) all pan only with Ctrl
					// and show ScrollAll. AddCamera, AddMovie and AddIcon keep the previous Ctrl
					// setting and the Arrow cursor.
					this.xGMapControl.UseCtrlKeyWhenPanning = true;
					this.Cursor = Cursors.ScrollAll;
				}
				else if (value == GMapMouseOperation.SetRoute)
				{
					this.xGMapControl.UseCtrlKeyWhenPanning = true;
					this.Cursor = Cursors.ScrollAll;
				}
				else if (value == GMapMouseOperation.SetDistance)
				{
					this.xGMapControl.UseCtrlKeyWhenPanning = true;
					this.Cursor = Cursors.ScrollAll;
				}
				else if (value == GMapMouseOperation.AddSpot)
				{
					this.xGMapControl.UseCtrlKeyWhenPanning = true;
					this.Cursor = Cursors.ScrollAll;
				}

			}
		}

		#endregion

		public void RestoreLastMouseSelectionMode()
		{
			// Goes through the property setter, so cursor, Ctrl-panning and context-menu side
			// effects run again.
			this.GMapMouseOperation = this.lastGMapMouseSelectionMode;
		}

		/// <summary>
		/// 노말 레이어 컨트롤에서 카메라 뷰 컨트롤을 얻어온다.
		/// </summary>
		/// <returns></returns>
		private List<CameraViewControl> GetAllCameraViewControlFromNormalLayers()
		{
			List<CameraViewControl> result = new List<CameraViewControl>();

			// Children that are not NormalLayerControl are skipped.
			for (int i = 0; i < this.xCanvasNormalLayerControls.Children.Count; i++)
			{
				NormalLayerControl normalLayer = this.xCanvasNormalLayerControls.Children[i] as NormalLayerControl;
				if (normalLayer != null)
				{
					result.AddRange(normalLayer.GetAllCameraViewControl());
				}
			}

			return result;
		}

		/// <summary>
		/// 현재 층 레이어 컨트롤에서 카메라 뷰 컨트롤을 얻어온다.
		/// </summary>
		/// <returns></returns>
		private List<CameraViewControl> GetAllCameraViewControlFromCurrentFloorLayer()
		{
			List<CameraViewControl> result = new List<CameraViewControl>();

			// Only the current floor contributes camera views; cameras on other floors are
			// excluded, unlike in TotalGMapObjectControlList.
			if (this.currentFloorLayerControl == null)
			{
				return result;
			}

			// Returns the floor's own list rather than the empty list built above.
			return this.currentFloorLayerControl.GetAllCameraViewControl();
		}

		/// <summary>
		/// 현재 가지고 있는 전체 카메라 뷰 컨트롤을 얻어온다.
		/// </summary>
		private List<CameraViewControl> GetAllAvailableCameraViewControl()
		{
			List<CameraViewControl> result = new List<CameraViewControl>();

			// Normal-layer views come first, then current-floor views.
			result.AddRange(GetAllCameraViewControlFromNormalLayers());
			result.AddRange(GetAllCameraViewControlFromCurrentFloorLayer());

			return result;
		}

		#region 서비스 시작/정지
		/// <summary>
		/// 서비스 시작
		/// </summary>
		public void StartService()
		{
			var cameraViewControls = GetAllAvailableCameraViewControl();
			for (int i = 0; i < cameraViewControls.Count; i++)
			{
				var cameraViewControl = cameraViewControls[i];
			}
		}

		public Point FromLatLngToLocal(PointLatLng pointLatLng)
		{
			// Delegates to xGMapControl with no null check, so the map control must already exist.
			return xGMapControl.FromLatLngToLocal(pointLatLng);
		}

		public PointLatLng FromLocalToLatLng(Point point)
		{
			return xGMapControl.FromLocalToLatLng(point);
		}

		/// <summary>
		/// 서비스 정지
		/// </summary>
		public void StopService()
		{
			// Closes media on every camera view from the normal layers and the current floor;
			// views on other floors are left open.
			var cameraViewControls = GetAllAvailableCameraViewControl();
			for (int i = 0; i < cameraViewControls.Count; i++)
			{
				var cameraViewControl = cameraViewControls[i];
				if (cameraViewControl != null)
				{
					cameraViewControl.ForceMediaClose();
				}
			}
		}

		#endregion

		/// <summary>
		/// 전체화면 상태변경
		/// </summary>
		/// <param name="isFullScreen"></param>
		public void FullScreenChanged(bool isFullScreen)
		{
			if (isFullScreen)
			{
				// In full screen, the controller moves 32 units down instead of 5; the right
				// margin stays at 5 in both cases.
				this.xGMapControllerControl.Margin = new Thickness(0d, 32d, 5d, 0d);
			}
			else
			{
				this.xGMapControllerControl.Margin = new Thickness(0d, 5d, 5d, 0d);
			}
		}

		#region 모드 변경
		/// <summary>
		/// 층 편집 모드
		/// </summary>
		/// <returns></returns>
		public bool ChangeNormalLayerEditMode()
		{
			// Edit mode is set before the notification below, so listeners reading GMapConstSet
			// already see EditNormal.
			this.GMapEditMode = GMapEditMode.EditNormal;

			this.xCanvasBuildingLayerControls.Visibility = Visibility.Hidden;
			this.xCanvasNormalLayerControls.Visibility = Visibility.Visible;
			this.xButtonCloseBuilding.Visibility = Visibility.Hidden;
			this.xGMapFloorListControl.Visibility = Visibility.Hidden;

			// Building and floor selections are cleared so no building state is active in normal
			// mode.
			this.currentBuildingLayerID = string.Empty;
			this.currentBuildingLayerControl = null;
			this.currentFloorLayerID = string.Empty;
			this.currentFloorLayerControl = null;

			List<GMapObjectControl> lstGMapObjectControl = this.NormalLayerGMapObjectControlList;
			for (int i = 0; i < lstGMapObjectControl.Count; i++)
			{
				// For each BuildingControl on the normal layers, visible ones are shown again. Any
				// left in the building-edit state is reset and shown whether visible or not.
				BuildingControl build = lstGMapObjectControl[i] as BuildingControl;

				if (build != null)
				{
					if (lstGMapObjectControl[i].IsVisible)
					{
						if (build != null)
						{
							build.Show();
						}
					}

					if (build.IsEditModeBuilding)
					{
						build.IsEditModeBuilding = false;
						build.Show();
					}
				}
			}

			List<BuildingLayerControl> lstBuildLayer = this.BuildingLayerControlList;
			for (int i = 0; i < lstBuildLayer.Count; i++)
			{
				// Each building layer leaves its ready state.
				lstBuildLayer[i].ExitReadyStatus();
			}

			GMapMessenger.Instance.NotifyGMapEditModeChanged(GMapEditMode.EditNormal);
			// Rectangles are recomputed after all visibility changes, so they match what is now
			// shown.
			UpdateAllObjectsRect();
			return true;
		}

		/// <summary>
		/// 빌딩 편집 모드
		/// </summary>
		/// <param name="buildingLayerID"></param>
		/// <param name="floorLayerID"></param>
		/// <returns></returns>
		public bool ChangeBuildingLayerEditMode(string buildingLayerID, string floorLayerID)
		{
			// The method returns false without changing anything for a blank ID, for no building
			// layers, or for no case-insensitive match. All validation happens before any state is
			// modified.
			if (string.IsNullOrWhiteSpace(buildingLayerID))
			{
				return false;
			}

			var buildingLayerControls = GMapLayerUtil.GetAllChildBuildingLayerControl(this.xCanvasBuildingLayerControls);
			if (buildingLayerControls.Count < 1)
			{
				return false;
			}

			BuildingLayerControl buildingLayerControl = null;
			for (int i = 0; i < buildingLayerControls.Count; i++)
			{
				if (buildingLayerControls[i].ID.ToUpper() == buildingLayerID.ToUpper())
				{
					buildingLayerControl = buildingLayerControls[i];
					break;
				}
			}

			if (buildingLayerControl == null)
			{
				return false;
			}

			FloorLayerControl floorLayerControl = null;
			List<FloorLayerControl> floorLayerList = buildingLayerControl.GetFloorControlList();
			// A blank floor ID selects the first floor when one exists; otherwise FindFloorControl
			// decides, and it may return null.
			if (string.IsNullOrWhiteSpace(floorLayerID))
			{
				if (floorLayerList.Count > 0)
				{
					floorLayerControl = floorLayerList[0];
				}
			}
			else
			{
				floorLayerControl = buildingLayerControl.FindFloorControl(floorLayerID);
			}

			// In the ConfigurationManager application, a blank floor ID means no floor is selected
			// at all.
			if ((GMapConstSet.GMapApplicationType == GMapApplicationType.ConfigurationManager) && string.IsNullOrWhiteSpace(floorLayerID))
			{
				floorLayerControl = null;
			}

			this.GMapEditMode = GMapEditMode.EditBuilding;
			// Hides every other building layer; only the chosen one is made visible below.
			for (int i = 0; i < buildingLayerControls.Count; i++)
			{
				if (buildingLayerControls[i] == buildingLayerControl)
				{
					continue;
				}

				buildingLayerControls[i].Visibility = Visibility.Hidden;
			}

			this.xCanvasBuildingLayerControls.Visibility = Visibility.Visible;
			buildingLayerControl.Visibility = Visibility.Visible;

			if (floorLayerControl != null)
			{
				// The building switches floor only when a floor was resolved.
				buildingLayerControl.ChangeFloor(floorLayerControl);
			}

			this.currentBuildingLayerID = buildingLayerControl.ID;
			this.currentBuildingLayerControl = buildingLayerControl;

			// The floor selection is cleared when no floor resolved, so a floor from the
			// previously selected building does not linger.
			if (floorLayerControl != null)
			{
				this.currentFloorLayerID = floorLayerControl.ID;
				this.currentFloorLayerControl = floorLayerControl;
			}
			else
			{
				this.currentFloorLayerID = string.Empty;
				this.currentFloorLayerControl = null;
			}

			// The floor list is rebuilt for this building with the current floor, which may be
			// null.
			this.xGMapFloorListControl.RefreshFloorList(buildingLayerControl, this.currentFloorLayerControl);
			this.xGMapFloorListControl.Visibility = Visibility.Visible;
			this.xButtonCloseBuilding.Visibility = Visibility.Visible;
			this.xGMapFloorListControl.Visibility = Visibility.Visible;

			GMapMessenger.Instance.NotifyGMapEditModeChanged(GMapEditMode.EditBuilding);
			UpdateAllObjectsRect();
			return true;
		}

		/// <summary>
		/// 빌딩 편집모드
		/// </summary>
		/// <param name="floorLayerID"></param>
		/// <returns></returns>
		public bool ChangeBuildingLayerEditMode(string floorLayerID = "")
		{
			// Resolves the building that owns the floor, then delegates. A blank or unknown floor
			// ID returns false. Example: floor "F2" found in building "B1" leads to
			// ChangeBuildingLayerEditMode("B1", "F2").
			BuildingLayerControl buildingLayerControl = FindBuildingLayerControl(floorLayerID);

			if (buildingLayerControl == null)
			{
				return false;
			}

			return this.ChangeBuildingLayerEditMode(buildingLayerControl.ID, floorLayerID);
		}

		/// <summary>
		/// 해당 층으로 빌딩 레이어 컨트는 찾아옴
		/// </summary>
		/// <param name="floorLayerID"></param>
		/// <returns></returns>
		private BuildingLayerControl FindBuildingLayerControl(string floorLayerID)
		{
			if (string.IsNullOrWhiteSpace(floorLayerID))
			{
				return null;
			}

			List<BuildingLayerControl> lstBuilding = GMapLayerUtil.GetAllChildBuildingLayerControl(this.xCanvasBuildingLayerControls);
			if (lstBuilding.Count < 1)
			{
				return null;
			}

			BuildingLayerControl buildingLayerControl = null;
			// The first building whose FindFloorControl returns a floor wins.
			for (int i = 0; i < lstBuilding.Count; i++)
			{
				FloorLayerControl floorLayer = lstBuilding[i].FindFloorControl(floorLayerID);
				if (floorLayer != null)
				{
					buildingLayerControl = lstBuilding[i];
					break;
				}
			}

			return buildingLayerControl;
		}


		/// <summary>
		/// 빌딩 layer1find
		/// </summary>
		/// <param name="buildingLayerID"></param>
		/// <returns></returns>
		public BuildingLayerControl GetBuildingLayerControl(string buildingLayerID)
		{
			List<BuildingLayerControl> lstBuild = this.BuildingLayerControlList;
			for (int i = 0; i < lstBuild.Count; i++)
			{
				// Case-insensitive match; the first hit is returned, or null if none matches.
				if (lstBuild[i].ID.ToUpper() == buildingLayerID.ToUpper())
				{
					return lstBuild[i];
				}
			}

			return null;
		}

		#endregion	
		#region Method;
		public void OnUpdateUnitList(List<Guid> siteViewEnabledChildIDList)
		{
			// On the UI thread, the update runs directly. Otherwise Dispatcher.Invoke runs it on
			// the UI thread and blocks the caller until it finishes, because the map object
			// controls are UI elements.
			if(Dispatcher.CheckAccess())
			{
				OnUpdateUnitList_Internal(siteViewEnabledChildIDList);
			}
			else
			{
				Dispatcher.Invoke(new Action(() =>
					{
						this.OnUpdateUnitList_Internal(siteViewEnabledChildIDList);
					}));
			}
		}

		public void OnUpdateUnitList_Internal(List<Guid> siteViewEnabledChildIDList)
		{
			List<GMapObjectControl> TotalGMapObjectControl = TotalGMapObjectControlList;
			for(int i = 0; i < TotalGMapObjectControl.Count; i++)
			{
				GMapObjectControl gmapObject = TotalGMapObjectControl[i];
				if(gmapObject != null)
				{
					// align to the Type now..
					if(gmapObject.GMapObjectType == GMapObjectType.Camera || gmapObject.GMapObjectType == GMapObjectType.Alarm || gmapObject.GMapObjectType == GMapObjectType.Sensor)
					{
						Guid unitID = Guid.Empty;
						if(Guid.TryParse(gmapObject.ID, out unitID))
						{
							// A missing channel marks the object Removed. If the unit is in the
							// enabled list, a disconnected or disabled unit is Disconnected and
							// otherwise Connected. A unit not in the list is NotAssigned. NameExt
							// is refreshed whenever the unit exists.
							BaseUnit unit = m_DataCenter.GetChannel(unitID);
							if(unit == null)
							{
								gmapObject.DeviceStatus = GMapDeviceStatus.Removed;
							}
							else
							{
								if(siteViewEnabledChildIDList.Contains(unitID))
								{
									if(unit.Status == ENTITY_STATUS.DISCONNECT || unit.Status == ENTITY_STATUS.DISCONNECT || unit.Disable)
									{
										gmapObject.DeviceStatus = GMapDeviceStatus.Disconnected;
									}
									else
									{
										gmapObject.DeviceStatus = GMapDeviceStatus.Connected;
									}
								}
								else
								{
									gmapObject.DeviceStatus = GMapDeviceStatus.NotAssigned;
								}

								gmapObject.NameExt = GMapCommonUtil.GetUnitTitle(unit);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Same dispatcher marshaling as the list-based overload, for an event object.
		/// </summary>
		public void OnUpdateUnitList(EventObj EvtObj)
		{
			if(Dispatcher.CheckAccess())
			{
				OnUpdateUnitList_Internal(EvtObj);
			}
			else
			{
				Dispatcher.Invoke(new Action(() =>
				{
					this.OnUpdateUnitList_Internal(EvtObj);
				}));
			}
		}

		/// <summary>
		/// Marshals intercom events onto the UI thread in the same way.
		/// </summary>
		public void OnEventIntercom(EventObj EvtObj)
		{
			if (Dispatcher.CheckAccess())
			{
				OnEventIntercom_Internal(EvtObj);
			}
			else
			{
				Dispatcher.Invoke(new Action(() =>
				{
					this.OnEventIntercom_Internal(EvtObj);
				}));
			}
		}

		/// <summary>
		/// 장비 상태 변경 시 호출
		/// </summary>
		private void OnUpdateUnitList_Internal(EventObj EvtObj)
		{
			// This event-driven version ignores any enabled list; connection state comes only from
			// the unit's status bits.
			List<GMapObjectControl> TotalGMapObjectControl = TotalGMapObjectControlList;

			for(int i = 0; i < TotalGMapObjectControl.Count; i++)
			{
				GMapObjectControl gmapObject = TotalGMapObjectControl[i];
				if(gmapObject != null)
				{
					if(gmapObject.GMapObjectType == GMapObjectType.Camera || gmapObject.GMapObjectType == GMapObjectType.Alarm || gmapObject.GMapObjectType == GMapObjectType.Sensor)
					{
						Guid unitID = Guid.Empty;
						if(Guid.TryParse(gmapObject.ID, out unitID))
						{
							BaseUnit unit = m_DataCenter.GetChannel(unitID);
							// An exact type comparison, so subclasses of CameraIconControl do not
							// take this branch.
							if(gmapObject.GetType() == typeof(CameraIconControl))
							{
								bool isCamDown = false;

								// A camera counts as down when it is unassigned or its unit lacks
								// the VIDEO capability bit. An assigned camera with no unit is not
								// treated as down here.
								if (!GMapCommonUtil.IsUnitAssigned(unitID))
								{
									isCamDown = true;
								}
								else if(unit != null)
								{
									if((unit.Capability & CAPABILITY.VIDEO) == 0)
									{
											isCamDown = true;
									}
								}

								if (isCamDown)
								{
										CameraIconControl camicon = gmapObject as CameraIconControl;
										if (camicon != null)
										{
											GMapCamera camera = camicon.GMapObject as GMapCamera;
											if (camera != null)
											{
												// When an open view belongs to a down camera, the
												// view is toggled hidden, the visible flag is
												// cleared on both the icon's camera object and the
												// view's camera object, and its media is closed.
												if (camera.IsVisibleCameraView)
												{
													camicon.CameraViewControl.ToggleShow();
													camera.IsVisibleCameraView = false;
													GMapCamera base_camera = camicon.CameraViewControl.GMapObject as GMapCamera;
													if (base_camera != null)
													{
														base_camera.IsVisibleCameraView = false;
													}

													camicon.CameraViewControl.MediaClose();
												}
											}
										}
									}
							}
								
							if(unit == null)
							{
								DebugView.Trace(4,"[dev12] OnUpdateUnitList() unit == null !!");
								gmapObject.DeviceStatus = GMapDeviceStatus.Removed;
							}
							else
							{
								// Connected only when the CONNECT bit is set, whatever other bits
								// are present. For example, CONNECT combined with ALARM_ON still
								// yields Connected.
								if((unit.Status & ENTITY_STATUS.CONNECT) == ENTITY_STATUS.CONNECT)
								{
									DebugView.Trace(1, "[dev12] OnUpdateUnitList() unit == CONNECT !!");
									gmapObject.DeviceStatus = GMapDeviceStatus.Connected;
								}
								else
								{
									DebugView.Trace(4, "[dev12] OnUpdateUnitList() unit == DISCONNECT !!");
									gmapObject.DeviceStatus = GMapDeviceStatus.Disconnected;
								}

								#region alarm line

								// The alarm lamp is updated only for exact AlarmControl objects
								// whose unit is a Relay; it is on when the ALARM_ON bit is set.
								if (gmapObject.GetType() == typeof(AlarmControl))
								{
									Relay relay = unit as Relay;
									if(relay != null)
									{
										gmapObject.AlarmStatusOn = (unit.Status & ENTITY_STATUS.ALARM_ON) == ENTITY_STATUS.ALARM_ON;
									}
								}
								
								#endregion

								gmapObject.NameExt = GMapCommonUtil.GetUnitTitle(unit);

								// Camera icons get their label reset to the map object's name
								// after NameExt is refreshed.
								if(gmapObject.GetType() == typeof(CameraIconControl))
								{
									((CameraIconControl)gmapObject).SetIconText(gmapObject.GMapObject.Name);
								}
							}
						}
					}
				}
			}
		}

		#endregion
	}
}
