/*
 * Converts log records into rows for the console's event table, opens live video on the monitor
 * windows for cameras and sensors picked on the map, saves and applies favorite spots, routes and
 * regions, and keeps map object visibility in step with two tree views. Camera selection shares
 * state across threads: the show-camera handler fills listMedReq and m_lstSensorUID, each sensor's
 * event-action reply is matched and removed under m_objLockSensorUID, and the reply that empties
 * the sensor list triggers Request_MultiMonitor. Favorites are XML files whose paths are stored in
 * tree node UIDs and read back with GetInnerXML. The m_bEntrance and m_bFavoriteEntrance flags are
 * cleared while code sets Checked itself, so the AfterCheck handlers ignore those programmatic
 * changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using CabLib;
using CommonCustomControlLib;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using CommonMultiMonitor;
using CommonMessageForms;
using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.EventArguments;
using DllGoogleMapViewerMan.Model;

namespace DllGoogleMapViewerMan
{
    /// <summary>
    /// GoogleMapForm
    /// </summary>
    public partial class GoogleMapViewer : DockingCustomForm
    {
        /// <summary>
        /// 기존 CCTV Console의 이벤트 테이블을 이용하기 위해 임시로 맞춰주는 Log 클래스
        /// </summary>
        /// <param name="log"></param>
        /// <returns></returns>
        public EventLogTagObj ConvertLog(Log log)
        {
            // MonitorRect takes the bounds of the screen that currently holds this form, so the
            // result depends on which monitor the viewer is on when it is called.
            EventLogTagObj EventTagObj = new EventLogTagObj();
            Screen CurrentMonitor = Screen.FromControl(this);
            EventTagObj.MonitorRect = CurrentMonitor.Bounds;
            EventTagObj.m_nUID = log.Uuid;
            EventTagObj.m_nDevUID = log.ParentUuid;
            EventTagObj.m_nLogUid = log.m_nLogID;
            // The user name "MediaGateway1" is shown as "-" and any other user string is copied
            // unchanged.
            if(log.m_strUser != "MediaGateway1")
            {
                EventTagObj.m_strUser = log.m_strUser;
            }
            else
            {
                EventTagObj.m_strUser = "-";
            }
            EventTagObj.DtConfirmTime = log.m_tConfirmTime;
            EventTagObj.m_strConFirmDescription = log.m_strDescription;
            EventTagObj.m_DeviceTick = log.m_nDeviceTime;
            EventTagObj.m_nType = log.m_nType;

            // The device time zone decides how m_nDeviceTime is read: with zone info it is
            // converted as UTC and shifted into that zone; without it, it is converted with Local
            // kind and also stored as a SYSTEM_TIME.
            TimeZoneInfo2 DevZone = m_LogManager.GetDeviceTzi(log.Uuid);
            // dtlogTime keeps the default DateTime value unless a device zone was found, and the
            // daylight-saving block below reads it in either case.
            DateTime dtlogTime = new DateTime();
            if (DevZone != null)
            {
                // The cast widens the device tick to Int64 for CommUtil.ConvertTimeTToDateTime.
                DateTime TimeConv = CommUtil.ConvertTimeTToDateTime((Int64)log.m_nDeviceTime, DateTimeKind.Utc);
                TimeZoneInfo tz = DevZone.GetTimeZoneInfo();
                dtlogTime = TimeZoneInfo.ConvertTime(TimeConv, tz);
                EventTagObj.DtOccurrenceDeviceTime = dtlogTime;
            }
            else
            {
                DateTime dtDeviceTimeConv = CommUtil.ConvertTimeTToDateTime((Int64)log.m_nDeviceTime, DateTimeKind.Local);
                EventTagObj.DtOccurrenceDeviceTime = dtDeviceTimeConv;
                // Each date and time field is cast to ushort and the milliseconds are fixed at 0.
                SYSTEM_TIME stTimeConv = new SYSTEM_TIME((ushort)dtDeviceTimeConv.Year, (ushort)dtDeviceTimeConv.Month, (ushort)dtDeviceTimeConv.Day, (ushort)dtDeviceTimeConv.Hour, 
                    (ushort)dtDeviceTimeConv.Minute, (ushort)dtDeviceTimeConv.Second, 0);
                EventTagObj.DeviceTime = stTimeConv;
            }

            // If the recorder for this log has an m_TimeZone, DeviceTime is replaced by a
            // SYSTEM_TIME built from dtlogTime whose bDST is 1 when that moment falls in daylight
            // saving time and 0 otherwise.
            Recorder recDevice = m_LogManager.Search_DeviceInfo(log.Uuid);
            if (recDevice != null)
            {
                if (recDevice.m_TimeZone != null)
                {
                    SYSTEM_TIME DstInfo = new SYSTEM_TIME((ushort)dtlogTime.Year, (ushort)dtlogTime.Month, (ushort)dtlogTime.Day, (ushort)dtlogTime.Hour, (ushort)dtlogTime.Minute, (ushort)dtlogTime.Second, 0);
                    DstInfo.bDST = (recDevice.m_TimeZone.IsDaylightSavingTime(dtlogTime)) ? (byte)1 : (byte)0;
                    EventTagObj.DeviceTime = DstInfo;
                }
            }

            //조건값 변환
            if (log.m_nStatus == CONFIRM_STATUS.CONFIRMED)
            {
                // Only CONFIRMED, LOG and NEW map to localized text; any other status leaves
                // m_strStatus at whatever EventLogTagObj starts with.
                EventTagObj.m_strStatus = CommonLanguage.GetText("IDS_CMS_EVENT_CONFIRMED");
            }
            else if (log.m_nStatus == CONFIRM_STATUS.LOG)
            {
                EventTagObj.m_strStatus = CommonLanguage.GetText("IDS_CMS_LOG");
            }
            else if (log.m_nStatus == CONFIRM_STATUS.NEW)
            {
                EventTagObj.m_strStatus = CommonLanguage.GetText("IDS_CMS_NEW");
            }
            // Keyword codes "1", "2" and "4" map to localized normal, abnormal and etc text; any
            // other value leaves m_strKeyword unset.
            if (log.m_strKeyword == "1")//NORMAL
            {
                EventTagObj.m_strKeyword = CommonLanguage.GetText("IDS_CMS_EVENT_NORMAL");
            }
            else if (log.m_strKeyword == "2")//ABNORMAL
            {
                EventTagObj.m_strKeyword = CommonLanguage.GetText("IDS_CMS_EVENT_ABNORMAL");
            }
            else if (log.m_strKeyword == "4")//ETC
            {
                EventTagObj.m_strKeyword = CommonLanguage.GetText("IDS_CMS_EVENT_ETC");
            }
            return EventTagObj;
        }

        /// <summary>
        /// Sorts the map selection: camera channels go straight into listMedReq as secondary-stream
        /// requests, and sensor channels are queued so that the camera linked to each sensor can be
        /// looked up first.
        /// </summary>
        private void googleMapViewerWPF1_eCommandGMapShowCamera(object sender, GMapShowCameraEventArgs e)
        {

            // A new list replaces the previous selection's requests, and Res_EventAction later
            // appends the sensor cameras to this same list.
            listMedReq = new List<MediaReq>();
            m_lstSensorUID.Clear();

            bool bSensor = false;
            for (int i = 0; i < e.SelectedCameraList.Count; i++)
            {
                // Guid.Parse throws FormatException if an item ID is not a GUID string, which ends
                // the handler.
                Guid myUid = Guid.Parse(e.SelectedCameraList[i].ID);
                // Items unknown to m_DataCenter are skipped, and so are channels that are neither
                // camera nor sensor channels.
                if (m_DataCenter.GetChannel(myUid) != null)
                {
                    BaseUnit cameraInfo = m_DataCenter.GetChannel(myUid);
                    // The channel is fetched a second time; if that returns null, the whole
                    // handler exits without opening any media.
                    if (cameraInfo == null) return;
                    if (cameraInfo.ChannelType == CHANNEL_TYPE.CAMERA_CHANNEL)
                    {
                        MediaReq reqinfo = new MediaReq();
                        reqinfo.Uuid = myUid;
                        reqinfo.m_nStreamType = STREAM_TYPE.STREAM_SECONDARY;
                        listMedReq.Add(reqinfo);
                        continue;
                    }
                    if (cameraInfo.ChannelType == CHANNEL_TYPE.SENSOR_CHANNEL)
                    {
                        bSensor = true;
                        GetEventActionSensor sensor = new GetEventActionSensor(cameraInfo.Uuid);
                        m_lstSensorUID.Add(sensor);
                        continue;
                    }
                }
            }

            // With no sensors in the selection, the cameras open at once. Otherwise opening waits
            // until every sensor's reply has been handled in Res_EventAction.
            if (bSensor == false)
            {
                Request_MultiMonitor();
                return;
            }
            else
            {
                // Each queued sensor gets its own event-action request on its own thread.
                for (int i = 0; i < m_lstSensorUID.Count; i++)
                {
                    Req_EventAction(m_lstSensorUID[i]);
                }
            }
        }

        /// <summary>
        /// Handles one sensor's event-action reply. It adds that sensor's camera to listMedReq and
        /// opens all requests once no sensors remain. The lock makes replies from several worker
        /// threads update m_lstSensorUID and listMedReq one at a time.
        /// </summary>
        private void Res_EventAction(RequestObj ResObj)
        {
            lock (m_objLockSensorUID)
            {
                Guid camid = Guid.Empty;
                Guid devid = Guid.Empty;
                Log RequestLog = null;
                EventActionTable ResultTable = null;

                int nListNO = -1;
                // Both items are found by exact runtime type; if the payload holds several of one
                // type, the last one wins.
                for (int i = 0; i < ResObj.m_lstData.Count; i++)
                {
                    if (ResObj.m_lstData[i].GetType() == typeof(EventActionTable))
                    {
                        ResultTable = ResObj.m_lstData[i] as EventActionTable;
                        continue;
                    }
                    if (ResObj.m_lstData[i].GetType() == typeof(Log))
                    {
                        RequestLog = ResObj.m_lstData[i] as Log;
                        continue;
                    }
                }
                // Without a Log the reply cannot be matched to a sensor, so that sensor stays
                // pending and this reply does not trigger Request_MultiMonitor.
                if (RequestLog == null)
                {
                    Trace.WriteLine("[Res_InstantPlayBack]TempLog is Null");
                    return;
                }

                // The reply is matched to the first pending sensor whose UID equals the Log's
                // Uuid, which Req_EventAction set to the sensor UID.
                for (int i = 0; i < m_lstSensorUID.Count; i++)
                {
                    if (m_lstSensorUID[i].m_nSensorUID == RequestLog.Uuid)
                    {
                        nListNO = i;
                        break;
                    }
                }
                // A reply for a sensor that is no longer pending, for example one cleared by a
                // newer selection, is ignored.
                if (nListNO == -1)
                    return;

                // ResultTable may be null here, and GetSensorInfo then decides from the client
                // config alone.
                GetSensorInfo(ref camid, ref devid, m_lstSensorUID[nListNO].m_nSensorUID, ResultTable);
                m_lstSensorUID.RemoveAt(nListNO);

                // camid stays Guid.Empty when GetSensorInfo finds no camera, and that empty ID is
                // still added as a request.
                MediaReq reqinfo = new MediaReq();
                reqinfo.Uuid = camid;
                reqinfo.m_nStreamType = STREAM_TYPE.STREAM_SECONDARY;
                listMedReq.Add(reqinfo);

                // Example: with two sensors selected, the first reply leaves a count of 1 and the
                // second leaves 0, so the monitors open once, after both cameras have been added.
                if (m_lstSensorUID.Count == 0)
                {
                    Request_MultiMonitor();
                }
            }
        }
        /// <summary>
        /// 동일한 이벤트의 카메라가 있으면 센서에 링크되어 있는 카메라를 선택하도록 
        /// 되어 있는데 이 값을 사용자 Config Página에서 설징가능한 값
        /// 물리 센서 아이템에 해당 카메라 리스트가 저장되어 있다.(Not AI Event)
        /// </summary>
        /// <returns></returns>
        public bool GetKeepDeviceEventValue()
        {
            List<BaseConfig> BaseConfigs;
            bool keepDeviceEventValue = false;
            // Only the first CLIENT_CONFIG entry is read; an empty list gives false.
            BaseConfigs = m_DataCenter.GetConfigList(CONFIGURATION_TYPE.CLIENT_CONFIG);
            if (BaseConfigs.Count > 0)
            {
                ClientConfig cfg = BaseConfigs[0] as ClientConfig;
                keepDeviceEventValue = cfg.m_bKeepDeviceEvent;
            }

            return keepDeviceEventValue;
        }

        /// <summary>
        /// Chooses the camera to show for a sensor and its parent device. camid and devid keep
        /// their incoming values when the UID is not a Sensor or when no camera is chosen.
        /// </summary>
        private void GetSensorInfo(ref Guid camid, ref Guid devid, Guid SensorUID, EventActionTable EvtTable)
        {
            List<Guid> cameralist = new List<Guid>();
            Sensor senUnit = m_DataCenter.GetChannel(SensorUID) as Sensor;
            if (senUnit == null)
                return;

            EventActionTable.CameraAction Cameraaction = null;
            if(EvtTable != null)
            {
                // Only CameraAction entries count, and when there are several the last one in
                // m_lstAction is used.
                for (int i = 0; i < EvtTable.m_lstAction.Count; i++)
                {
                    if (EvtTable.m_lstAction[i].GetType() == typeof(EventActionTable.CameraAction))
                        Cameraaction = EvtTable.m_lstAction[i] as EventActionTable.CameraAction;
                }
            }

            // Only cameralist[0] is used. Example: action camera A with the keep-device-event
            // setting on and linked camera B gives [A, B], so camid = A. With no instant-viewer
            // action and the setting on, the result is [B], or an empty list that leaves camid
            // unchanged if the sensor has no cameras. With the setting off, the result is
            // [Guid.Empty].
            if (Cameraaction != null && Cameraaction.m_bInstantViewer == 1)
            {
                cameralist.Add(Cameraaction.m_Uuid);
                if (GetKeepDeviceEventValue())
                {
                    if (senUnit != null && senUnit.m_lstCameraGuid.Count > 0 && !cameralist.Contains(senUnit.m_lstCameraGuid[0]))
                    {
                        cameralist.Add(senUnit.m_lstCameraGuid[0]);
                    }
                }
            }
            else
            {
                if (GetKeepDeviceEventValue())
                {
                    if (senUnit != null && senUnit.m_lstCameraGuid.Count > 0 && !cameralist.Contains(senUnit.m_lstCameraGuid[0]))
                    {
                        cameralist.Add(senUnit.m_lstCameraGuid[0]);
                    }
                }
                else
                {
                    cameralist.Add(Guid.Empty);
                }
            }

            if (cameralist.Count > 0)
            {
                camid = cameralist[0];
                // devid is looked up from the chosen camera, even when that camera is Guid.Empty.
                devid = m_DataCenter.GetParentUuid(camid);
            }
        }

        /// <summary>
        /// Builds a CDB request to get the log-action list, carrying a Log whose Uuid is the sensor
        /// UID; Res_EventAction later matches replies on that Uuid. Each request runs on a new
        /// thread, which by default is a foreground thread.
        /// </summary>
        private void Req_EventAction(GetEventActionSensor item)
        {
            RequestObj ReqObj = new RequestObj();
            ReqObj.m_nCommand = REQ_TYPE.REQ_CDB;
            ReqObj.m_nSubCommand = SUB_REQ_TYPE.REQ_GET_LOGACTION_LIST;
            Log temp = new Log();
            temp.Uuid = item.m_nSensorUID;
            temp.m_nType = LOG_TYPE.GET_EVENT_ACTION_BY_SENSOR_UID;
            ReqObj.m_lstData.Add(temp);

            Thread T = new Thread(new ParameterizedThreadStart(Req_GetEventActionByThread));
            T.Start(ReqObj);
        }
        private void Req_GetEventActionByThread(object ParamReqObj)
        {
            // A thread argument that is not a RequestObj is ignored, so no request is sent.
            RequestObj ReqObj = ParamReqObj as RequestObj;
            if (ReqObj == null)
                return;
            Request(ref ReqObj);
            //res로 넘어옴
        }

        // 여러 모니터에 라이브 올림
        private void Request_MultiMonitor()
        {
            // Res_EventAction calls this on a worker thread, so the call is moved to the UI
            // thread. Invoke blocks until it finishes, while the caller still holds
            // m_objLockSensorUID.
            if (this.InvokeRequired)
            {
                DeleBtnUIEnable dele = new DeleBtnUIEnable(Request_MultiMonitor);
                this.Invoke(dele);
            }
            else
            {
                // When there are no monitor forms, only an open-monitor request is sent, and
                // listMedReq is left as built.
                if (m_frmMonitor == null) // open을 하기 전까지 monitor form은 null이다.
                {
                    RequestOpenMonitor();
                    return;
                }

                // 기존에 열린 모니터에 하는 건 OK
                if (m_frmMonitor.Length < 1)
                {
                    RequestOpenMonitor();
                    return;
                }

                // Every monitor whose screen is selected gets the same request list passed by ref;
                // if none is selected, the first monitor form receives it.
                bool isSelectXScreen = false;
                foreach (FormMultipleMonitor monFrm in m_frmMonitor)
                {
                    if (monFrm.xScreen.bSelectedScreen)
                    {
                        isSelectXScreen = true;
                        monFrm.xScreen.MediaOpen_FromEmptyTile(ref listMedReq, false, false);
                    }
                }

                if (!isSelectXScreen)
                    m_frmMonitor[0].xScreen.MediaOpen_FromEmptyTile(ref listMedReq, false, false);
            }
        }

        /// <summary>
        /// 모니터 등록 요청
        /// </summary>
        private void RequestOpenMonitor()
        {
            // Sends a MULTI_MONITOR monitoring request with m_nParam set to 1.
            RequestObj reqObj = new RequestObj(REQ_TYPE.MONITORING_REQUEST, SUB_REQ_TYPE.MULTI_MONITOR);
            reqObj.m_nParam = 1;// 1같이넘겨준다.
            Request(ref reqObj);
        }

        #region [GoogleMap Manipulation] *

        private void googleMapViewerWPF1_eGMapObjectSelectionChanged(object sender, GMapObjectSelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Stores or registers a newly added favorite by type and adds a node for it to the
        /// favorites tree. Spots are written to disk here. Routes and regions are only linked to
        /// their expected file path.
        /// </summary>
        private void googleMapViewerWPF1_eGMapAddFavoriteCompleted(object sender, GMapAddFavoriteCompletedEventArgs e)
        {
            if (!e.IsSuccess) return;

            string name = e.GMapFavorite.Name;

            // tree_Name is the last backslash-separated part with ".xml" removed; for example
            // "x\\y\\Spot1.xml" becomes "Spot1". Every ".xml" in that part is removed, not only a
            // trailing one.
            string[] p = name.Split(new char[] { '\\' });
            string tree_Name = p[p.Length - 1].Replace(".xml", "");
            p = null;

            if (e.GMapFavorite.ObjectType == GMapObjectType.FavoritePoint)
            {
                XmlDocument xmldocPoint = null;
                string treeName = name;
                string filePath = "";
                bool bCancel = false;
                // Repeats until the spot's file name is unused, or until the user cancels or the
                // XML cannot be built.
                do
                {
                    m_modifyForm.SetTitleText(CommonLanguage.GetText("IDS_CMS_ADD_SPOT"));
                    m_modifyForm.SetStyle(GoogleModifyForm.GoogleModifyFormStyle.NAME);
                    m_modifyForm.SetName("");
                    // The name dialog appears only when the favorite has no name. After a
                    // duplicate, Name is set to "" so that the next pass asks for a new name.
                    if (e.GMapFavorite.Name == "")
                    {
                        m_modifyForm.SetStyle(GoogleModifyForm.GoogleModifyFormStyle.NAME);
                        if (m_modifyForm.ShowDialog() != DialogResult.OK)
                        {
                            bCancel = true;
                            break;
                        }
                        name = m_modifyForm.GetName();
                    }

                    GMapFavoritePoint point = (GMapFavoritePoint)e.GMapFavorite;
                    point.Text = name;
                    point.Name = name;
                    // A null XML document ends the loop as a cancel, so nothing is saved or added
                    // to the tree.
                    xmldocPoint = point.MakeXml();
                    if (xmldocPoint == null)
                    {
                        bCancel = true;
                        break;
                    }

                    treeName = name;
                    // treeName keeps the name as typed for the tree label, while name becomes the
                    // converted file name used for both paths.
                    name = DllGoogleMapViewerMan.Controls.GMapContainerControl.GetFavoriteFileName(name); // invalid문자열 ♣로 변경
                    // The file is saved under GMapConstSet.GMapFavoritePointPath, but the tree
                    // node stores a path built separately from CommUtil.GetDBPath().
                    filePath = GMapConstSet.GMapFavoritePointPath + name + ".xml";

                    // 중복 된 이름인지 체크
                    if (System.IO.File.Exists(filePath))
                    {
                        System.Windows.Forms.MessageBox.Show(CommonLanguage.GetText("IDS_CMS_EXIST_SAME_NAME"));
                        e.GMapFavorite.Name = "";
                    }
                    else
                    {
                        break;
                    }
                } while (true);

                if (!bCancel)
                {
                    // xmldocPoint is non-null here, because every path that leaves it null sets
                    // bCancel.
                    xmldocPoint.Save(filePath);

                    string filePath2 = CommUtil.GetDBPath() + "\\Console\\GoogleMap\\FavoritePoint\\" + name + ".xml";
                    InsertParentTreeNode(ref CustomFavoriteTreeView, treeName, filePath2, GOBJECT_TYPE.SPOT, m_CnTxtSpot);
                    googleMapViewerWPF1.LoadFavoritePoint(xmldocPoint.InnerXml);
                }

            }
            else if (e.GMapFavorite.ObjectType == GMapObjectType.FavoriteRoute)
            {
                // The route file is not written here. The node points to the expected path, and
                // the route is loaded from it through GetInnerXML, which returns "" when the file
                // does not exist.
                string filePath2 = CommUtil.GetDBPath() + "\\Console\\GoogleMap\\FavoriteRoute\\" + DllGoogleMapViewerMan.Controls.GMapContainerControl.GetFavoriteFileName(name) + ".xml";
                InsertParentTreeNode(ref CustomFavoriteTreeView, tree_Name, filePath2, GOBJECT_TYPE.ROUTE, m_CnTxtRoute);
                googleMapViewerWPF1.LoadRoute(GetInnerXML(filePath2));
                // Finishing a route turns off route-search mode and puts the mouse back into map
                // panning.
                m_btnRouteSearch.ButtonToggled = false;
                googleMapViewerWPF1.SetGMapMouseOperation(GMapMouseOperation.MapPanning);
            }
            else if (e.GMapFavorite.ObjectType == GMapObjectType.FavoriteRegion)
            {
                string filePath2 = CommUtil.GetDBPath() + "\\Console\\GoogleMap\\FavoriteRegion\\" + DllGoogleMapViewerMan.Controls.GMapContainerControl.GetFavoriteFileName(name) + ".xml";
                InsertParentTreeNode(ref CustomFavoriteTreeView, tree_Name, filePath2, GOBJECT_TYPE.AREA, m_CnTxtArea);
                // Finishing a region turns off area mode.
                m_btnAreaMode.ButtonToggled = false;
            }

            // Runs after every successful add, whatever the favorite type.
            googleMapViewerWPF1.UnselectAll();
            CustomFavoriteTreeView.ChangeTreeSize();
        }

        private void CustomFavoriteTreeView_NodeMouseDoublieClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // The selected node's UID holds the favorite's XML file path, and that file's content
            // is applied to the map.
            string location = ((CustomTreeView.NodeInfo)((CustomTreeView)sender).m_SelectedNode.Tag).UID;
            googleMapViewerWPF1.ApplyFavorite(GetInnerXML(location));
        }

        /// <summary>
        /// Returns the whole text of the file at location, or "" when the file does not exist.
        /// Exceptions from opening or reading propagate, and the finally block closes the reader
        /// and then the stream in either case.
        /// </summary>
        private string GetInnerXML(string location)
        {
            string result = "";
            FileStream fs = null;
            StreamReader reader = null;
            try
            {
                if (File.Exists(location))
                {
                    fs = File.OpenRead(location);
                    reader = new StreamReader(fs);
                    result = reader.ReadToEnd();
                }
                return result;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                    reader = null;
                }
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                }
            }
        }

        private void CustomFavoriteTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // The flag is cleared while this handler runs, so Checked changes made by the helper
            // calls below do not re-enter this logic. It is set back at the end.
            if (m_bFavoriteEntrance)
            {
                m_bFavoriteEntrance = false;
                // Shows or hides the clicked node's own favorite first, then does the same for
                // each child that ChildFavoriteTreeNodeCheck returns, all following the clicked
                // node's new state.
                var location = ((CustomTreeView.NodeInfo)e.Node.Tag).UID;
                var innerxml = GetInnerXML(location);
                if (e.Node.Checked == true)
                {
                    googleMapViewerWPF1.ShowFavorite(innerxml);
                }
                else
                {
                    googleMapViewerWPF1.HideFavorite(innerxml);
                }

                List<TreeNode> childrentreenode = GoogleMapCommonLib.ChildFavoriteTreeNodeCheck(e.Node, e.Node.Checked);

                GoogleMapCommonLib.ParentTreeNodeCheck(e.Node, e.Node.Checked);
                for (int i = 0; i < childrentreenode.Count; i++)
                {
                    string childlocation = ((CustomTreeView.NodeInfo)childrentreenode[i].Tag).UID;
                    var child_innerxml = GetInnerXML(childlocation);
                    if (e.Node.Checked == true)
                    {
                        googleMapViewerWPF1.ShowFavorite(child_innerxml);
                    }
                    else
                    {
                        googleMapViewerWPF1.HideFavorite(child_innerxml);
                    }
                }
                m_bFavoriteEntrance = true;
            }
        }

        private void CustomFavoriteTreeView_AfterCheck1(object sender, TreeViewEventArgs e)
        {
            // Ignored while the tree is being initialized and while m_bFavoriteEntrance is
            // cleared, that is, during changes made by CustomFavoriteTreeView_AfterCheck.
            if (m_bFavoriteInit)
                return;
            if (!m_bFavoriteEntrance)
                return;

            var nodeUID = ((CustomTreeView.NodeInfo)e.Node.Tag).UID;
            var strPid = ((CustomTreeView.NodeInfo)e.Node.Tag).NodePID;
            var selectnodename = e.Node.Name;

            // For a "_PARENT_" group node, each direct child is shown or hidden by its own current
            // check state, not by the group's state.
            if (nodeUID == "_PARENT_")
            {
                var nextnode = e.Node.FirstNode;

                while (nextnode != null)
                {
                    var location = ((CustomTreeView.NodeInfo)nextnode.Tag).UID;
                    var nodepid = ((CustomTreeView.NodeInfo)nextnode.Tag).NodePID;
                    if (nextnode.Checked == true)
                    {
                        googleMapViewerWPF1.ShowFavorite(GetInnerXML(location));
                    }
                    else
                    {
                        googleMapViewerWPF1.HideFavorite(GetInnerXML(location));
                    }

                    nextnode = nextnode.NextNode;
                }
            }
        }
       
        private void CustomGISObjectTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Only "_BUILDING_" and "_LAYER_" nodes push their check state to children and
            // parents. The guard stops the resulting Checked changes from re-entering this
            // handler.
            if (m_bEntrance)
            {
                m_bEntrance = false;
                if (e.Node.Name == "_BUILDING_" || e.Node.Name == "_LAYER_")
                {
                    GoogleMapCommonLib.ChildTreeNodeCheck(e.Node, e.Node.Checked);
                    GoogleMapCommonLib.ParentTreeNodeCheck(e.Node, e.Node.Checked);
                }

                m_bEntrance = true;

            }
        }

        private void CustomGISObjectTreeView_AfterCheck1(object sender, TreeViewEventArgs e)
        {
            // Ignored while the object tree is being initialized and while m_bEntrance is cleared
            // by code that is setting Checked itself.
            if (m_bObjectInit)
                return;
            if (!m_bEntrance)
                return;

            var objectID = ((CustomTreeView.NodeInfo)e.Node.Tag).UID;
            var parentID = ((CustomTreeView.NodeInfo)e.Node.Tag).NodePID;
            var selectnodename = e.Node.Name;

            // Checked children are shown again and unchecked children are left as they are; then
            // the layer itself follows its own check state.
            if (selectnodename == "_LAYER_")
            {
                var nextnode = e.Node.FirstNode;

                while (nextnode != null)
                {
                    string selecttext = "";
                    selecttext = ((CustomTreeView.NodeInfo)nextnode.Tag).UID;
                    if (nextnode.Checked == true)
                    {
                        googleMapViewerWPF1.ChangeGMapObjectVisible(selecttext, true);
                    }
                    nextnode = nextnode.NextNode;
                }
                googleMapViewerWPF1.ChangeGMapObjectVisible(objectID, e.Node.Checked);
            }
            else if (selectnodename == "_DEVICE_")
            {
                if (e.Node.Checked)
                {
                    googleMapViewerWPF1.ChangeGMapObjectVisible(objectID, true);
                }
                else
                {
                    googleMapViewerWPF1.ChangeGMapObjectVisible(objectID, false);
                }

            }
            else if (selectnodename == "_BUILDING_")
            {
                // Checking a building with a non-empty ID shows it, calls ManagerFloor(false,
                // null) and moves the map to it. The guard is cleared around these calls so that
                // any check changes they cause are not handled here. A building with an empty ID
                // does nothing.
                if (e.Node.Checked)
                {
                    if (objectID != "")
                    {
                        googleMapViewerWPF1.ChangeGMapObjectVisible(objectID, true);
                        m_bEntrance = false;
                        ManagerFloor(false, null);
                        googleMapViewerWPF1.MoveTo(objectID);
                        m_bEntrance = true;
                    }
                }
                else
                {
                    googleMapViewerWPF1.ChangeGMapObjectVisible(objectID, false);
                }
            }
            else if (selectnodename == "_FLOOR_")
            {
                // Checking a floor moves the map to it, then hides every earlier and later sibling
                // floor together with its children, unchecking those children. Example: with
                // floors F1, F2 and F3, checking F2 hides F1, F3 and their objects.
                if (e.Node.Checked)
                {
                    m_bEntrance = false;
                    ManagerFloor(false, null);
                    googleMapViewerWPF1.MoveTo(objectID);
                    m_bEntrance = true;
                    TreeNode prenode = e.Node.PrevNode;
                    while (prenode != null)
                    {
                        // Walking stops at the first sibling that has no children, so that sibling
                        // is not hidden and floors beyond it are not visited.
                        if (prenode.Nodes.Count == 0)
                            break;
                        TreeNode child = prenode.Nodes[0];
                        while (child != null)
                        {
                            var type = ((CustomTreeView.NodeInfo)child.Tag).UID;
                            googleMapViewerWPF1.ChangeGMapObjectVisible(type, false);
                            m_bEntrance = false;
                            // Each Checked change is wrapped in a cleared guard so that this
                            // handler does not run again for the child.
                            child.Checked = false;
                            m_bEntrance = true;
                            child = child.NextNode;
                        }

                        var previousObjectID = ((CustomTreeView.NodeInfo)prenode.Tag).UID;
                        googleMapViewerWPF1.ChangeGMapObjectVisible(previousObjectID, false);
                        prenode = prenode.PrevNode;
                    }

                    prenode = e.Node.NextNode;
                    while (prenode != null)
                    {
                        if (prenode.Nodes.Count == 0)
                            break;
                        TreeNode child = prenode.Nodes[0];
                        while (child != null)
                        {
                            var type = ((CustomTreeView.NodeInfo)child.Tag).UID;
                            googleMapViewerWPF1.ChangeGMapObjectVisible(type, false);
                            m_bEntrance = false;
                            child.Checked = false;
                            m_bEntrance = true;
                            child = child.NextNode;
                        }

                        var previousObjectID = ((CustomTreeView.NodeInfo)prenode.Tag).UID;
                        googleMapViewerWPF1.ChangeGMapObjectVisible(previousObjectID, false);
                        prenode = prenode.NextNode;
                    }

                }
                else
                {
                    // Unchecking a floor hides it and its objects but leaves the objects' check
                    // marks unchanged.
                    googleMapViewerWPF1.ChangeGMapObjectVisible(objectID, false);
                    if (e.Node.Nodes.Count != 0)
                    {
                        TreeNode child = e.Node.Nodes[0];
                        while (child != null)
                        {
                            var type = ((CustomTreeView.NodeInfo)child.Tag).UID;
                            googleMapViewerWPF1.ChangeGMapObjectVisible(type, false);
                            child = child.NextNode;
                        }
                    }
                }
            }
            else if (selectnodename == "_FLOOR_OBJECT_")
            {
                // Checking a floor object shows it, moves the map to it and hides every sibling
                // object without changing their check marks.
                if (e.Node.Checked)
                {
                    m_bEntrance = false;
                    ManagerFloor(false, null);
                    googleMapViewerWPF1.ChangeGMapObjectVisible(objectID, true);
                    googleMapViewerWPF1.MoveTo(objectID);
                    TreeNode node = e.Node.PrevNode;

                    while (node != null)
                    {
                        var selecttext = ((CustomTreeView.NodeInfo)node.Tag).UID;
                        googleMapViewerWPF1.ChangeGMapObjectVisible(selecttext, false);
                        node = node.PrevNode;
                    }

                    node = e.Node.NextNode;
                    while (node != null)
                    {
                        var selecttext = ((CustomTreeView.NodeInfo)node.Tag).UID;
                        googleMapViewerWPF1.ChangeGMapObjectVisible(selecttext, false);
                        node = node.NextNode;
                    }
                    m_bEntrance = true;
                }
                else
                {
                    m_bEntrance = false;
                    // Unchecking a floor object re-checks its parent floor with the guard cleared,
                    // then hides the object.
                    e.Node.Parent.Checked = true;
                    googleMapViewerWPF1.ChangeGMapObjectVisible(objectID, false);
                    m_bEntrance = true;
                }
            }
        }
        /// <summary>
        /// Checks and shows the node and all of its siblings, then recurses into each first child;
        /// because every call walks that child's siblings, the entire subtree below the level is
        /// covered. Nested calls set m_bEntrance back to true on return, which is why each sibling
        /// step clears it again before setting Checked.
        /// </summary>
        private void CheckChildTree(TreeNode Sourcenode)
        {
            m_bEntrance = false;
            Sourcenode.Checked = true;
            googleMapViewerWPF1.ChangeGMapObjectVisible(((CustomTreeView.NodeInfo)Sourcenode.Tag).UID, true);

            TreeNode child = Sourcenode;

            if (child.Nodes.Count != 0)
                CheckChildTree(child.Nodes[0]);

            child = Sourcenode.PrevNode;
            while (child != null)
            {
                m_bEntrance = false;
                child.Checked = true;
                if (child.Nodes.Count != 0)
                    CheckChildTree(child.Nodes[0]);

                googleMapViewerWPF1.ChangeGMapObjectVisible(((CustomTreeView.NodeInfo)child.Tag).UID, true);
                child = child.PrevNode;
            }

            child = Sourcenode.NextNode;
            while (child != null)
            {
                m_bEntrance = false;
                child.Checked = true;
                if (child.Nodes.Count != 0)
                    CheckChildTree(child.Nodes[0]);

                googleMapViewerWPF1.ChangeGMapObjectVisible(((CustomTreeView.NodeInfo)child.Tag).UID, true);
                child = child.NextNode;
            }
            m_bEntrance = true;
        }

        /// <summary>
        /// Unchecks only nodes named "_FLOOR_" or "_FLOOR_OBJECT_" on this level and the levels
        /// below; other nodes keep their check marks, and map visibility is not changed. The start
        /// node's children are visited only when bCurrentNodeAlso is true, and the children of a
        /// building sibling are always visited with true.
        /// </summary>
        private void UnCheckTree(TreeNode Sourcenode, bool bCurrentNodeAlso)
        {
            m_bEntrance = false;

            if (Sourcenode.Name == "_FLOOR_" || Sourcenode.Name == "_FLOOR_OBJECT_")
            {
                m_bEntrance = false;
                Sourcenode.Checked = false;
                m_bEntrance = true;
            }

            TreeNode child = Sourcenode;

            if (bCurrentNodeAlso)
                if (child.Nodes.Count != 0)
                    UnCheckTree(child.Nodes[0], bCurrentNodeAlso);

            child = Sourcenode.PrevNode;
            while (child != null)
            {
                if (child.Name == "_FLOOR_" || child.Name == "_FLOOR_OBJECT_")
                {
                    m_bEntrance = false;
                    child.Checked = false;
                }

                if (child.Nodes.Count != 0)
                    if (child.Name == "_BUILDING_")
                        UnCheckTree(child.Nodes[0], true); //스스로는 체크해제하지 않되 그 아래는 해제하도록함
                    else
                        UnCheckTree(child.Nodes[0], bCurrentNodeAlso);

                child = child.PrevNode;
            }

            child = Sourcenode.NextNode;
            while (child != null)
            {
                if (child.Name == "_FLOOR_" || child.Name == "_FLOOR_OBJECT_")
                {
                    m_bEntrance = false;
                    child.Checked = false;
                    m_bEntrance = true;
                }

                if (child.Nodes.Count != 0)
                    if (child.Name == "_BUILDING_")
                        UnCheckTree(child.Nodes[0], true); //스스로는 체크해제하지 않되 그 아래는 해제하도록함
                    else
                        UnCheckTree(child.Nodes[0], bCurrentNodeAlso);

                child = child.NextNode;
            }
            m_bEntrance = true;
        }

        private void GoogleMapRequest(RequestObj ReqObj)
        {
            // Passes the request object to Request by reference.
            Request(ref ReqObj);
        }

        private void CustomGISObjectTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+F closes and disposes any existing find form, then opens a new one on this
            // form's screen that searches through NodeFindForm_FindNode_ALL.
            if (e.Control && e.KeyCode == Keys.F)
            {
                if (m_findForm != null)
                {
                    m_findForm.Close();
                    m_findForm.Dispose();
                    m_findForm = null;
                }


                if (m_findForm == null)
                {
                    m_findForm = new FindForm(Screen.FromControl(this));
                    m_findForm.FindNode += NodeFindForm_FindNode_ALL;
                    m_findForm.CloseForm += m_findForm_CloseForm;
                }
                m_findForm.Show();

                m_findForm.FindNode -= NodeFindForm_FindNode_FavoriteALL;
                m_findForm.CloseForm += m_findForm_CloseForm;
            }
        }

        private void CustomFavoriteTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+F on the favorites tree works the same way, but the new find form searches
            // through NodeFindForm_FindNode_FavoriteALL.
            if (e.Control && e.KeyCode == Keys.F)
            {
                if (m_findForm != null)
                {
                    m_findForm.Close();
                    m_findForm.Dispose();
                    m_findForm = null;
                }

                if (m_findForm == null)
                {
                    m_findForm = new FindForm(Screen.FromControl(this));
                    m_findForm.FindNode += NodeFindForm_FindNode_FavoriteALL;
                    m_findForm.CloseForm += m_findForm_CloseForm;
                }
                m_findForm.Show();

                m_findForm.FindNode -= NodeFindForm_FindNode_ALL;
                m_findForm.CloseForm += m_findForm_CloseForm;
            }
        }
        void m_findForm_CloseForm()
        {
        }
    }

    #endregion [GoogleMap Manipulation]
}
