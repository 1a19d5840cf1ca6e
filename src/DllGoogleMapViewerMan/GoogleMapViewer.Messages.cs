/*
 * Routes requests, responses and broadcast events between the map viewer form, the main manager
 * and the embedded WPF map control (googleMapViewerWPF1). Outgoing requests go through Request,
 * which drops or rewrites some commands, pushes requestor tags and hands them to RequestEx for
 * delivery to the main manager. Replies arrive in OnResponse, and broadcast events arrive in
 * OnEvent. Both fan them out to the menu component, the GIS object tree, the thumbnail list, the
 * log manager and the WPF map. When alarm tracking is on, event actions pan the map to the source
 * object if its tree node is checked. The same part also keeps the list of external monitor
 * screens and tile selection, marks events as confirmed in the live list, and toggles full screen,
 * offering to switch the external monitors along with it.
 */
using CommonCustomControlLib;
using CommonCustomControlLib.Class;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using CommonMenuControlLib;
using CommonMessageForms;
using CommonMultiMonitor;
using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using XScreenCtrl;

namespace DllGoogleMapViewerMan
{
    public partial class GoogleMapViewer : DockingCustomForm
    {
        /// <summary>
        /// Shuts the viewer down in a fixed order: the message thread is stopped first, then the
        /// WPF map is stopped and released, and the log manager is closed last. Always returns 0.
        /// </summary>
        public override int StopService()
        {
            this.StopMsgThread();
            googleMapViewerWPF1.StopService();
            googleMapViewerWPF1.Release();

            // 꺼질때 로그 파일에 다 저장하고 꺼야됨.
            if (null != m_LogManager)
            {
                m_LogManager.Close();
            }

            return 0;
        }

        /// <summary>
        /// Forwards a plugin request to the main manager after filtering or rewriting it. Always
        /// returns 0, whatever the forwarding returns.
        /// </summary>
        public override int Request(ref RequestObj ReqObj)
        {
            // plugin의 request는 Main통해서 Request하도록한다, 따라서 요청자를 다시 담지 않는다.
            if (ReqObj.m_nCommand == REQ_TYPE.REQ_PLAYER_ON_EVENT && ReqObj.m_nParam == -1)
            {
                // A player-on-event request with parameter -1 is swallowed here and never reaches
                // the main manager.
                return 0;
            }

            // When the first payload item is exactly a SearchTime, the payload is replaced by a
            // single EventLogTagObj. It carries the search start time as DeviceTime and the bounds
            // of the screen that currently shows this form. Screen and sequence ids are reset to 0
            // and m_nParam is set to 1. The payload must hold at least one item, because
            // m_lstData[0] is read without a count check.
            if (ReqObj.m_nCommand == REQ_TYPE.REQ_PLAY_MEDIA_FROM_EVENT_LIB)
            {
                if (ReqObj.m_lstData[0].GetType() == typeof(SearchTime))
                {
                    EventLogTagObj cEventLog = new EventLogTagObj();
                    ReqObj.m_nScreenID = 0;
                    ReqObj.m_nSeqID = 0;
                    SearchTime st = (SearchTime)ReqObj.m_lstData[0];
                    ReqObj.m_lstData.Clear();
                    cEventLog.DeviceTime = st.m_tStart;
                    // Screen.FromControl picks the monitor holding the largest part of this form,
                    // so the playback request carries that monitor's rectangle.
                    var c = Screen.FromControl(this);
                    cEventLog.MonitorRect = c.Bounds;
                    ReqObj.m_lstData.Add(cEventLog);
                    ReqObj.m_nParam = 1;
                }
            }
            else if (ReqObj.m_nCommand == REQ_TYPE.REQ_OPEN_PTZ_CONTROL)
            {
                // While bIsFirst is true, PTZ open requests are dropped and never forwarded.
                if (bIsFirst == true)
                    return 0;
            }

            // Tags the request with the map manager type before RequestEx adds this instance's own
            // m_nManType. The request therefore leaves with two requestor entries pushed here.
            ReqObj.PushRequestor(MAN_TYPE.MAN_GOOGLEMAP);
            RequestEx(ref ReqObj, MAN_TYPE.MAN_MAIN);
            return 0;
        }

        /// <summary>
        /// Delivers a request to the input of the given manager type. Returns -1 without touching
        /// the request when no input is registered for that type. Otherwise it pushes m_nManType as
        /// requestor and returns the destination's own result code.
        /// </summary>
        int RequestEx(ref RequestObj ReqObj, MAN_TYPE nDestManType)
        {
            CommonLib.IManager.IManInput Req = null;

            if (((Req = this.GetInput(nDestManType)) == null))
            {
                return -1;
            }

            // 요청에 담아 전송
            ReqObj.PushRequestor(this.m_nManType);
            return Req.Request(ref ReqObj);
        }

        /// <summary>
        /// Handles replies to earlier requests. Every reply is first given to the menu component,
        /// then dispatched by command. Commands not listed in the switch get no further handling.
        /// Always returns 0.
        /// </summary>
        public override int OnResponse(RequestObj ResObj)
        {
            // Modal 창 누르고 ALT_TAB 후, 끝내고 돌아와 다시 Modal이 될 경우
            // 여기서 Invoke issue가 걸리는 현상을 방지하기 위해서
            if (Disposing || IsDisposed)
            {
                return 0;
            }

            // The menu component sees every reply, including REQ_SHOW_VIEWER and the others
            // handled below, before the form acts on it.
            m_menuComponent.OnResponse(ResObj);

            switch (ResObj.m_nCommand)
            {
                case REQ_TYPE.REQ_SHOW_VIEWER:
                    {
                        Res_ShowViewer(ResObj);
                        break;
                    }
                case REQ_TYPE.REQ_OPEN_PTZ_CONTROL:
                    {
                        Res_MediaOpen(ResObj);
                        break;
                    }
                case REQ_TYPE.REQ_CLOSE_PTZ_CONTROL:
                    {
                        Res_MediaClose(ResObj);
                        break;
                    }
                case REQ_TYPE.REQ_LAYOUT_CHANGE_RECORD_COMMAND:
                    {
                        if (googleMapViewerWPF1 != null)
                        {
                            googleMapViewerWPF1.OnResponse(ResObj);
                        }
                        break;
                    }
                // Only the event-action log list subcommand of a config database reply is handled.
                // Other CDB subcommands are ignored here.
                case REQ_TYPE.REQ_CDB:
                    {
                        if (ResObj.m_nSubCommand == SUB_REQ_TYPE.REQ_GET_LOGACTION_LIST)
                        {
                            Res_EventAction(ResObj);
                        }
                        break;
                    }
                case REQ_TYPE.REQ_RECORD_REQUEST_TO_EVENTVIEWER:
                    {
                        m_ThumbnailList.OnResponse(ResObj);
                        break;
                    }
                // Notifications may arrive on a worker thread. Invoke runs the WPF update
                // synchronously on the UI thread, so the caller blocks until NotifyResponse
                // returns.
                case REQ_TYPE.REQ_NOTIFY:
                    {
                        Action act = null;

                        if (InvokeRequired == true)
                        {
                            if (act == null)
                            {
                                act = delegate ()
                                {
                                    if (googleMapViewerWPF1 != null)
                                    {
                                        googleMapViewerWPF1.NotifyResponse(ResObj);
                                    }
                                };
                            }

                            Invoke(act);
                        }
                        else
                        {
                            if (googleMapViewerWPF1 != null)
                            {
                                googleMapViewerWPF1.NotifyResponse(ResObj);
                            }
                        }
                        break;
                    }
            }

            return 0;
        }

        /// <summary>
        /// Passes a PTZ-open reply to the WPF map, on the UI thread, when its payload is a
        /// MediaReq. Replies for the screen id held in m_nMultiScreenID are ignored. The `as` cast
        /// turns any other payload type into null, which returns early. An empty payload list still
        /// throws at m_lstData[0].
        /// </summary>
        private void Res_MediaOpen(RequestObj ResObj)
        {
            MediaReq medReq = ResObj.m_lstData[0] as MediaReq;

            if (medReq == null)
            {
                return;
            }

            // Replies aimed at this viewer's own multi-screen id are not forwarded to the map.
            if (medReq.m_nScreenID == m_nMultiScreenID)
            {
                return;
            }

            Action act = null;

            if (InvokeRequired == true)
            {
                if (act == null)
                {
                    act = delegate ()
                    {
                        if (googleMapViewerWPF1 != null)
                        {
                            googleMapViewerWPF1.NotifyResponse(ResObj);
                        }
                    };
                }

                Invoke(act);

                return;
            }
            else
            {
                if (googleMapViewerWPF1 != null)
                {
                    googleMapViewerWPF1.NotifyResponse(ResObj);
                }
            }
        }

        private void Res_MediaClose(RequestObj ResObj)
        {

        }

        /// <summary>
        /// Tears the viewer down after a successful hide of the map viewer. It returns early when
        /// the hide was refused as not closable, when the reply is a show rather than a hide, or
        /// when it concerns another manager type. The first payload item is cast straight to
        /// ShowViewer, so any other type throws here.
        /// </summary>
        private void Res_ShowViewer(RequestObj ResObj)
        {
            if (ResObj.m_nResCode == RES_CODE.NOT_CLOSABLE)
            {
                return;
            }
            if (((ShowViewer)ResObj.m_lstData[0]).m_bShow == true)
            {
                return;
            }

            if (((ShowViewer)ResObj.m_lstData[0]).m_nManType != MAN_TYPE.MAN_GOOGLEMAP)
            {
                return;
            }

            #region Monitor 체크
            // The check state of the real-time event tree is saved under the "GOOGLEMAP_VIEWER"
            // key before Release removes the monitor panels.
            CommonCustomControlLib.Class.EventType.SaveNodeCheckStatus(ref RealTimeEvtScrollTree, "GOOGLEMAP_VIEWER");

            // CustomMonitorPanelList에 등록된 Monitor Panel을 삭제
            Release();
            // 윈도우 Hide 실질적 Thread 종료, 스레드 유일함.

            this.StopMsgThread();
            #endregion Monitor 체크
        }

        /// <summary>
        /// Dispatches broadcast events to the tree, menu, thumbnails and WPF map by command and
        /// subcommand. After the switch, any event whose first item is a Log is appended to the log
        /// manager, unless its subcommand is the event notify subcommand. Always returns 0, and
        /// does nothing once the form is disposing or disposed.
        /// </summary>
        public override int OnEvent(EventObj EvtObj)
        {
            if (this.Disposing || this.IsDisposed)
            {
                return 0;
            }

            switch (EvtObj.m_nCommand)
            {
                #region ViewerCommon
                // login / switching
                case EVENT_TYPE.EVENT_LOGIN:
                    {
                        // The tree is notified before Evt_LogIn runs, so it sees the login before
                        // the upper menu and the stored user group are updated.
                        NotifyToTree(EvtObj);

                        Evt_LogIn(EvtObj);
                    }
                    break;
                case EVENT_TYPE.EVENT_LOGOUT:
                    {
                        // Logout only clears the login flag. The upper menu and the stored user
                        // group are left as they are.
                        m_bCheckLoginState = false;
                    }
                    break;
                case EVENT_TYPE.EVENT_CHANNEL:
                    {
                        m_ThumbnailList.OnEvent(EvtObj);
                    }
                    break;
                // map
                case EVENT_TYPE.EVENT_GIS:
                    {
                        NotifyToTree(EvtObj);

                        if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.EVENT_GIS_SUB_CHANGE)
                        {
                            googleMapViewerWPF1.OnUpdateUnitList(EvtObj);
                        }
                    }
                    break;
                // config
                case EVENT_TYPE.EVENT_CONFIG:
                    {
                        commonUpperViewMenu1.OnEvent(EvtObj);
                        m_ThumbnailList.OnEvent(EvtObj);
                        // A system config change reloads the language from SysInfo into the
                        // translation manager, the form and the WPF map, then refreshes the camera
                        // names shown in the GIS tree.
                        if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.EVENT_CONFIG_SYSTEM)
                        {
                            CommonLib.Channels.SystemInfo sysInfo = m_DataCenter.SysInfo;
                            DllGoogleMapViewerMan.Util.Localization.TranslationManager.Instance.CurrentLanguage = sysInfo.m_nLanguage;
                            this.SetLanguage();
                            googleMapViewerWPF1.SetLanguage();

                            ChangeViewCameraNameOfDevice(this.CustomGISObjectTreeView.treeView.Nodes);
                        }
                        NotifyToTree(EvtObj);
                        // Every config subcommand except category refreshes the WPF unit list. The
                        // subcommands listed next also refresh tree status and forward the event,
                        // so for example a device config change calls OnUpdateUnitList twice.
                        if (EvtObj.m_nSubCommand != SUB_EVENT_TYPE.EVENT_CONFIG_CATEGORY)
                        {
                            googleMapViewerWPF1.OnUpdateUnitList(EvtObj);
                        }
                        if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.EVENT_CONFIG_UNIT ||
                            EvtObj.m_nSubCommand == SUB_EVENT_TYPE.EVENT_CONFIG_GIS ||
                            EvtObj.m_nSubCommand == SUB_EVENT_TYPE.EVENT_CONFIG_GIS_OBJECT ||
                            EvtObj.m_nSubCommand == SUB_EVENT_TYPE.EVENT_CONFIG_DEVICE ||
                            EvtObj.m_nSubCommand == SUB_EVENT_TYPE.EVENT_CONFIG_CHANNEL ||
                            EvtObj.m_nSubCommand == SUB_EVENT_TYPE.EVENT_CONFIG_SYSTEM)
                        {
                            UpdateStatusChildTreeNode(this.CustomGISObjectTreeView.treeView.Nodes, EvtObj);
                            this.CustomGISObjectTreeView.treeView.Invalidate();
                            googleMapViewerWPF1.OnUpdateUnitList(EvtObj);
                            googleMapViewerWPF1.OnEvent(EvtObj);
                        }
                    }
                    break;
                // status
                case EVENT_TYPE.EVENT_STATE:
                    {
                        NotifyToTree(EvtObj);

                        if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.EVENT_STATE_UPDATE_CONFIG)
                        {
                            googleMapViewerWPF1.OnUpdateUnitList(EvtObj);
                        }
                    }
                    break;
                case EVENT_TYPE.EVENT_UNIT:
                case EVENT_TYPE.EVENT_DEVICE:
                    {
                        UpdateStatusChildTreeNode(this.CustomGISObjectTreeView.treeView.Nodes, EvtObj);
                        this.CustomGISObjectTreeView.treeView.Invalidate();
                        googleMapViewerWPF1.OnUpdateUnitList(EvtObj);
                        googleMapViewerWPF1.OnEvent(EvtObj);
                    }
                    break;

                case EVENT_TYPE.EVENT_EVENT_ACTION:
                    {
                        if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.EVENT_EVENT_SUB_NOTIFY)
                        {
                            // Thumbnails are fed only while the thumbnail button is toggled on, so
                            // events received while it is off are not added to that list.
                            if (m_ThumbnailListBt.ButtonToggled == true)
                            {
                                m_ThumbnailList.OnEvent(EvtObj);
                            }
                            // Only a notify whose first item is exactly a Log with confirmed
                            // status updates the live list. The exact type test means subclasses
                            // of Log are skipped.
                            if (EvtObj.m_lstData[0].GetType() == typeof(Log))
                            {
                                if (((Log)EvtObj.m_lstData[0]).m_nStatus == CONFIRM_STATUS.CONFIRM_STATUS_CONFIRMED)
                                {
                                    this.SetNotifyConfirmedStatus(EvtObj);
                                }
                                
                            }
                        }

                        // Map tracking runs for every event-action subcommand, not only for
                        // notifies.
                        EventMoveTo(EvtObj);
                    }
                    break;
                case EVENT_TYPE.EVENT_VMS_EVENT_ACTION:
                    {
                        if (m_ThumbnailListBt.ButtonToggled == true)
                        {
                            m_ThumbnailList.OnEvent(EvtObj);
                        }

                        EventMoveTo(EvtObj);
                    }
                    break;
                case EVENT_TYPE.EVENT_EXTERNAL_MONITOR:
                    {
                        switch (EvtObj.m_nSubCommand)
                        {
                            case SUB_EVENT_TYPE.EVENT_EXTERNAL_MONITOR_INFO:
                                {
                                    Evt_ExternalMonitor(EvtObj);
                                    NotifyToTree(EvtObj);
                                }
                                break;
                            default:
                                break;
                        }
                        break;
                    }
                case EVENT_TYPE.EVENT_GOOGLEMAP:
                    {
                        googleMapViewerWPF1.OnEvent(EvtObj);
                    }
                    break;
                case EVENT_TYPE.EVENT_INTERCOM:
                    {
                        NotifyToTree(EvtObj);
                    }
                    break;
                #endregion ViewerCommon
            }

            // The count check keeps events with an empty payload out of the log manager.
            if (EvtObj.m_lstData.Count != 0)
            {
                if (EvtObj.m_lstData[0].GetType() == typeof(Log) && EvtObj.m_nSubCommand != SUB_EVENT_TYPE.EVENT_EVENT_SUB_NOTIFY)
                {
                    m_LogManager.AddLog((Log)EvtObj.m_lstData[0], true);
                }
            }

            return 0;
        }

        /// <summary>
        /// Sets the login flag and scans the payload by exact runtime type. A User updates the
        /// upper menu's login info with its name and password. A UserGroup becomes the shared
        /// GMapCommonUtil.CurrentUserGroup. Other item types are ignored, and the whole event is
        /// then passed to the upper menu. Always returns 0.
        /// </summary>
        private int Evt_LogIn(EventObj EvtObj)
        {
            m_bCheckLoginState = true;

            foreach (BaseObj obj in EvtObj.m_lstData)
            {
                if (obj.GetType() == typeof(User))
                {
                    User login = obj as User;

                    if (login == null)
                    {
                        return 0;
                    }

                    commonUpperViewMenu1.SetLogInoforImg(true, login.Name, login.m_strPassword);
                }
                else if (obj.GetType() == typeof(UserGroup))
                {
                    UserGroup login = obj as UserGroup;

                    if (login != null)
                    {
                        GMapCommonUtil.CurrentUserGroup = login;
                    }
                }
            }

            this.commonUpperViewMenu1.OnEvent(EvtObj);

            return 0;
        }

        /// <summary>
        /// Forwards an event to the menu component's tree only after that control's window handle
        /// exists. Any exception from the menu is swallowed, so a tree failure cannot stop
        /// OnEvent's remaining steps.
        /// </summary>
        private void NotifyToTree(EventObj EvtObj)
        {
            try
            {
                if (this.m_menuComponent.IsHandleCreated)
                {
                    this.m_menuComponent.OnEvent(EvtObj);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Pans the map to the source of an event action, and only while alarm tracking is on. The
        /// Log comes either straight from the first payload item of an event action or from the
        /// metadata of an EventActionInfo in a VMS event action. Without a Log nothing happens. The
        /// event category from CommUtil.GetEventType then picks one of three paths: sensor-like,
        /// device, or intercom.
        /// </summary>
        private void EventMoveTo(EventObj EvtObj)
        {
            if (m_bIsAlamTrackingOn == false)
            {
                return;
            }

            Log eventLog = null;
            EventActionInfo EvnetInfo = null;

            if (EvtObj.m_nCommand == EVENT_TYPE.EVENT_EVENT_ACTION)
            {
                if ((EvtObj.m_lstData.Count > 0) &&
                    (EvtObj.m_lstData[0].GetType() == typeof(Log)))
                {
                    eventLog = (Log)EvtObj.m_lstData[0];
                }
            }
            else if (EvtObj.m_nCommand == EVENT_TYPE.EVENT_VMS_EVENT_ACTION)
            {
                if ((EvtObj.m_lstData.Count > 0) &&
                    (EvtObj.m_lstData[0].GetType() == typeof(EventActionInfo)))
                {
                    EvnetInfo = (EventActionInfo)EvtObj.m_lstData[0];
                }

                // A VMS event whose first item is not an EventActionInfo leaves EvnetInfo null.
                // That later rules out the instant-viewer camera path in the device branch.
                if (EvnetInfo != null)
                {
                    eventLog = EvnetInfo.m_MetaInfo.m_Log;
                }
            }

            if (eventLog == null)
            {
                return;
            }

            EVENT_TYPE eEvtType = CommUtil.GetEventType(eventLog);

            // For these five categories the tree node is looked up by the log's Uuid, while the
            // event is raised, registered and panned to by the event object's m_Uuid.
            if (
                (eEvtType == EVENT_TYPE.EVENT_SENSOR_INFO) ||                          // 센서 이벤트
                (eEvtType == EVENT_TYPE.EVENT_CONTACT_INFO) ||                          // 알람 이벤트 (ID : 3)(감지: 38, 해제 : 39)
                (eEvtType == EVENT_TYPE.EVENT_IVA_INFO) ||
                (eEvtType == EVENT_TYPE.EVENT_INPUT_INFO) ||
                (eEvtType == EVENT_TYPE.EVENT_SYSTEM_INFO))                             // 인풋 이벤트
            {
                //  'Move To' using uuid of EvtObj
                if (IsEvtObjVisibleMap(eventLog.Uuid))
                {
                    this.googleMapViewerWPF1.OnEvent(EvtObj);
                    this.googleMapViewerWPF1.RegisterEvent(EvtObj, EvtObj.m_Uuid);

                    this.googleMapViewerWPF1.MoveTo(EvtObj.m_Uuid.ToString());
                }
            }
            else if (eEvtType == EVENT_TYPE.EVENT_DEVICE_INFO)                          // 벤트 디바이스 : 2 (Restart : 35, Shut down : 36)
            {
                /*
                 * ClientConfig 'Device event camera shows up in Event live' value TRUE or None,  Device event
                 * 1. eventlog uuid find or
                 * 2. eventinfo instantviwer cameraguid
                 * */
                ClientConfig clientConfig = null;

                // The client config is the first CFG_CLIENT entry. It stays null when the list is
                // empty or when that entry is not a ClientConfig, and a null config disables both
                // keep-device-event paths below.
                List<BaseConfig> conList = m_DataCenter.GetConfigList(CONFIGURATION_TYPE.CFG_CLIENT);
                if (conList.Count > 0)
                {
                    clientConfig = conList[0] as ClientConfig;
                }
                // Device events try three targets in order. First the logged object itself if its
                // node is checked. Then the instant-viewer camera of a VMS event if it is set and
                // checked. Then, when keep-device-event is on, the first camera linked to the
                // sensor channel. Only the first two targets raise and register the event. The
                // third only pans.
                if (IsEvtObjVisibleMap(eventLog.Uuid)) 
                {
                    this.googleMapViewerWPF1.OnEvent(EvtObj);
                    this.googleMapViewerWPF1.RegisterEvent(EvtObj, EvtObj.m_Uuid);

                    this.googleMapViewerWPF1.MoveTo(EvtObj.m_Uuid.ToString());
                }
                else if (EvnetInfo != null)
                {
                    // Guid.Empty means no instant-viewer camera is attached, so the tree is not
                    // searched for it.
                    if (EvnetInfo.m_MetaInfo.m_InstantViewer.m_cameraGuid != Guid.Empty && IsEvtObjVisibleMap(EvnetInfo.m_MetaInfo.m_InstantViewer.m_cameraGuid))
                    {
                        this.googleMapViewerWPF1.OnEvent(EvtObj, EvnetInfo.m_MetaInfo.m_InstantViewer.m_cameraGuid);
                        this.googleMapViewerWPF1.RegisterEvent(EvtObj, EvnetInfo.m_MetaInfo.m_InstantViewer.m_cameraGuid);
                        this.googleMapViewerWPF1.MoveTo(EvnetInfo.m_MetaInfo.m_InstantViewer.m_cameraGuid.ToString());
                    }
                }
                else if (clientConfig != null && clientConfig.m_bKeepDeviceEvent == true)
                {
                    BaseUnit chInfo = m_DataCenter.GetChannel(EvtObj.m_Uuid);

                    Sensor chSen = null;

                    if (chInfo != null && chInfo.GetType() == typeof(Sensor))
                    {
                        chSen = (Sensor)chInfo;
                    }
                    if (chSen != null && chSen.m_lstCameraGuid.Count > 0 && IsEvtObjVisibleMap(chSen.m_lstCameraGuid[0]))
                    {
                        this.googleMapViewerWPF1.MoveTo(chSen.m_lstCameraGuid[0].ToString());
                    }
                }

                // This runs after the three-way choice above, whatever path was taken. Example:
                // the device's own node is unchecked, there is no VMS info, keep-device-event is
                // on and the sensor's first camera is checked. The else-if branch pans to the
                // camera, then this block raises a new event on it as well.
                if (clientConfig != null && clientConfig.m_bKeepDeviceEvent == true)
                {
                    BaseUnit chInfo = m_DataCenter.GetChannel(EvtObj.m_Uuid);

                    Sensor chSen = null;

                    if (chInfo != null && chInfo.GetType() == typeof(Sensor))
                    {
                        chSen = (Sensor)chInfo;
                    }

                    if (chSen != null && chSen.m_lstCameraGuid.Count > 0)
                    {
                        if (IsEvtObjVisibleMap(chSen.m_lstCameraGuid[0]))
                        {
                            // Builds a separate event whose Log carries the camera guid and the
                            // original log type, so the map marks the camera. The original event
                            // is registered under that camera guid.
                            EventObj cdevice_evtObj = new EventObj();
                            cdevice_evtObj.m_Uuid = chSen.m_lstCameraGuid[0];

                            Log cdevice_evt = new Log();
                            cdevice_evt.Uuid = chSen.m_lstCameraGuid[0];
                            cdevice_evt.m_nType = eventLog.m_nType;

                            cdevice_evtObj.m_lstData.Add(cdevice_evt);

                            this.googleMapViewerWPF1.OnEvent(cdevice_evtObj, chSen.m_lstCameraGuid[0]);
                            this.googleMapViewerWPF1.RegisterEvent(EvtObj, chSen.m_lstCameraGuid[0]);

                            return;
                        }
                    }
                }
            }
            else if (eEvtType == EVENT_TYPE.EVENT_INTERCOM_INFO)
            {
                // Intercom events skip the tree visibility check and always pan to the event
                // object's m_Uuid.
                this.googleMapViewerWPF1.OnEventIntercom(EvtObj);
                this.googleMapViewerWPF1.MoveTo(EvtObj.m_Uuid.ToString());
            }
        }

        // 트리에서 visible 확인하는 함수(Tree만 체크하나 해당경로포함 체크하나 별반 다를게 없음.)
        private bool IsEvtObjVisibleMap(Guid objectUID)
        {

            // The search starts from the first root node only, passed to FindTree together with
            // the guid text. Returns that node's check state, and false when no node is found.
            TreeNode t_node = FindTree(objectUID.ToString(), this.CustomGISObjectTreeView.treeView.Nodes.Cast<TreeNode>().FirstOrDefault());
            if (t_node != null)
            {
                return t_node.Checked;
            }

            return false;
        }

        /// <summary>
        /// Rebuilds the external monitor screen list from a multi-monitor payload, then opens any
        /// media queued in listMedReq. With an empty payload, m_lstScreen is left empty while
        /// m_frmMonitor keeps its previous array, which must not be null at the queued-media check.
        /// </summary>
        private void Evt_ExternalMonitor(EventObj EvtObj)
        {
            m_lstScreen.Clear();

            if (EvtObj.m_lstData.Count > 0)
            {
                m_frmMonitor = (FormMultipleMonitor[])((MultiMonitorObj)EvtObj.m_lstData[0]).m_MultiMonitor;

                for (int nCnt = 0; nCnt < m_frmMonitor.Length; nCnt++)
                {
                    // Removing before adding keeps a single OnSelectedTile subscription per
                    // screen, even when the same monitor forms arrive in repeated info events.
                    m_frmMonitor[nCnt].xScreen.OnNotifySelectedTileStatus -= new NotifySelectedTile(OnSelectedTile);
                    m_frmMonitor[nCnt].xScreen.OnNotifySelectedTileStatus += new NotifySelectedTile(OnSelectedTile);

                    lock (m_lstScreen)
                    {
                        m_lstScreen.Add(m_frmMonitor[nCnt].xScreen);
                        // Each screen copies the EnablePTZ value of the first screen in the list.
                        // Screen 0 copies its own value, so every screen ends up matching screen
                        // 0.
                        m_frmMonitor[nCnt].xScreen.EnablePTZ = m_lstScreen[0].EnablePTZ;
                    }
                }

                // Panels 2 and 3 of the menu are enabled only while at least one external monitor
                // exists.
                if (m_frmMonitor.Length > 0)
                {
                    m_menuComponent.EnablePanel(2, true);
                    m_menuComponent.EnablePanel(3, true);
                }
                else
                {
                    m_menuComponent.EnablePanel(2, false);
                    m_menuComponent.EnablePanel(3, false);
                }
            }

            if (listMedReq != null)
            {
                // Queued media open on every selected monitor screen, or on the first monitor when
                // none is selected. The queue is then cleared to null, even if it was empty or
                // there were no monitors.
                if (listMedReq.Count > 0 && m_frmMonitor.Length > 0)
                {
                    bool bSelected = false;
                    foreach (FormMultipleMonitor mon in m_frmMonitor)
                    {
                        if (mon.xScreen.bSelectedScreen == true)
                        {
                            bSelected = true;
                            mon.xScreen.MediaOpen_FromEmptyTile(ref listMedReq, false, false);
                        }
                    }

                    if (bSelected == false)
                    {
                        m_frmMonitor[0].xScreen.MediaOpen_FromEmptyTile(ref listMedReq, false, false);
                    }
                }

                listMedReq = null;
            }
        }

        /// <summary>
        /// Marks only the screen whose id matches the tile event as selected and clears the flag on
        /// all others. The menu component is then told about the first selected screen. When no id
        /// matches, every flag is cleared and the menu is not notified.
        /// </summary>
        private void OnSelectedTile(object sender, TileEventArgs args)
        {
            lock (m_lstScreen)
            {
                foreach (XScreen monScreen in m_lstScreen)
                {
                    monScreen.bSelectedScreen = (monScreen.nScreenID == args.nScreenID);
                }
            }

            foreach (XScreen monScreen in m_lstScreen)
            {
                if (monScreen.bSelectedScreen == true)
                {
                    m_menuComponent.SelectedMonitorChanged(monScreen);
                    break;
                }
            }
        }

        /// <summary>
        /// Closing the form is turned into a hide request through the base ShowViewer. The close is
        /// cancelled when that request answers NOT_CLOSABLE.
        /// </summary>
        void GoogleMapViewer_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (base.ShowViewer(MAN_TYPE.MAN_GOOGLEMAP, false) == (int)RES_CODE.NOT_CLOSABLE)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Maps a status string to its localized text. Only "Confirmed", "Log"/"LOG" and
        /// "NEW"/"New" are known, and any other value, or other capitalisation, returns null.
        /// </summary>
        private string GetStatusText(string str)
        {
            if (str == "Confirmed")
            {
                return CommonLanguage.GetText("IDS_CMS_EVENT_CONFIRMED");
            }
            else if (str == "Log" || str == "LOG")
            {
                return CommonLanguage.GetText("IDS_CMS_LOG");
            }
            else if (str == "NEW" || str == "New")
            {
                return CommonLanguage.GetText("IDS_CMS_NEW");
            }

            return null;
        }

        /// <summary>
        /// Marks the live-list entry for a confirmed Log as confirmed. When called off the UI
        /// thread, it re-invokes itself there synchronously and returns after that call.
        /// </summary>
        public void SetNotifyConfirmedStatus(EventObj EvtObj)
        {
            if (this.LiveEventListView.InvokeRequired)
            {
                SetNotifyConfirmedStatusDelegate dele = SetNotifyConfirmedStatus;
                this.Invoke(dele, new object[] { EvtObj });
            }
            else
            {
                Log log;
                if (EvtObj.m_lstData[0].GetType() == typeof(Log))
                {
                    log = EvtObj.m_lstData[0] as Log;
                    if (log == null)
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }

                EventLogTagObj tagobj = new EventLogTagObj();

                tagobj.Uuid = log.Uuid;

                tagobj.m_strStatus = "Confirmed";
                tagobj.m_strStatusText = this.GetStatusText(tagobj.m_strStatus);
                tagobj.m_nLogUid = log.m_nLogID;
                tagobj.m_strUser = log.m_strUser;
                tagobj.DtConfirmTime = log.m_tConfirmTime;

                // Literal backslash-r-backslash-n sequences stored in the description are turned
                // into real line breaks for display.
                tagobj.m_strConFirmDescription = log.m_strDescription.Replace(@"\r\n", "\r\n");
                // Keywords "1", "2" and "4" map to normal, abnormal and etc. texts. Any other
                // keyword leaves m_strKeyword unset.
                if (log.m_strKeyword == "1")
                {
                    tagobj.m_strKeyword = CommonLanguage.GetText("IDS_CMS_EVENT_NORMAL");
                }
                else if (log.m_strKeyword == "2")
                {
                    tagobj.m_strKeyword = CommonLanguage.GetText("IDS_CMS_EVENT_ABNORMAL");
                }
                else if (log.m_strKeyword == "4")
                {
                    tagobj.m_strKeyword = CommonLanguage.GetText("IDS_CMS_EVENT_ETC");
                }
                bool bUpdate = LiveEventListView.Update(tagobj);

                // Counters and the event type tree change only when Update changed an entry and
                // this is its first confirmation (nConfirmCount of 1). A repeated confirm of the
                // same entry leaves the totals alone. The event type used for the count is read
                // from tagobj after Update.
                if (bUpdate == true)
                {
                    if (tagobj.nConfirmCount == 1)  // 신규 Confirm Event
                    {
                        EventInfo eventInfo = this.m_DataCenter.EvtTable.Get(tagobj.m_nType);
                        if (eventInfo != null)
                        {
                            this.m_LogManager.m_EvtCount.UpdtaeConfirmCount(tagobj.m_nType, eventInfo.m_nUnitType);
                        }
                        this.m_LogManager.SetEventTypeTreeText(new List<Log>() { log });
                    }
                }
            }
        }

        /// <summary>
        /// Clears both the stored logs and every thumbnail, so the two lists stay in step.
        /// </summary>
        private void btnDeleteEvent_Click(object sender, EventArgs e)
        {
            m_LogManager.Clear();
            m_ThumbnailList.DeleteAllThumbnail();
        }

        /// <summary>
        /// Toggles scroll lock on the live list and copies the new state to the button and the
        /// thumbnail list, so both lists scroll or stay fixed together.
        /// </summary>
        private void ScrollLock_Click(object sender, EventArgs e)
        {
            this.LiveEventListView.ScrollLock = !this.LiveEventListView.ScrollLock;
            this.m_btnScrollLock.ButtonToggled = this.LiveEventListView.ScrollLock;
            this.m_ThumbnailList.IsFixScroll = this.LiveEventListView.ScrollLock;
        }

        private void BtnFullScreen_Click(object sender, EventArgs e)
        {
            ExecuteFullScreen();
        }

        /// <summary>
        /// The monitor index is stored before the base Show runs.
        /// </summary>
        public override void Show(int nMonitorIndex, int nMaxTileCount)
        {
            m_nMonitorIndex = nMonitorIndex;

            base.Show(nMonitorIndex, nMaxTileCount);
        }

        /// <summary>
        /// Toggles full screen for the map area. Entering it maximizes the form, moves
        /// m_GoogleMapSplitContainer from its panel onto the form, remembers the old size in
        /// m_SizeFullPanel and fills the form. Leaving it restores the window, puts the container
        /// back into splitContainer2.Panel2 and restores the saved size. Either way the external
        /// monitors are offered the same switch, then the flag is flipped and the WPF map is told
        /// the new state.
        /// </summary>
        private void ExecuteFullScreen()
        {
            if (m_bIsFullScreen == false)
            {
                this.WindowState = FormWindowState.Maximized;

                this.Controls.Add(m_GoogleMapSplitContainer);
                this.m_GoogleMapSplitContainer.Location = new System.Drawing.Point(0, 0);

                // The size is captured before the container is stretched. That saved value is what
                // the leave path restores, so it must be read first.
                m_SizeFullPanel = m_GoogleMapSplitContainer.Size;
                m_GoogleMapSplitContainer.Size = new System.Drawing.Size(this.Width, this.Height);
                m_GoogleMapSplitContainer.SetBounds(0, 0, this.Width, this.Height);
                m_GoogleMapSplitContainer.Dock = DockStyle.Fill;
                m_GoogleMapSplitContainer.BringToFront();

                ExcuteMultiMonFullScreen();
            }
            else
            {
                this.WindowState = FormWindowState.Normal;

                splitContainer2.Panel2.Controls.Add(m_GoogleMapSplitContainer);
                m_GoogleMapSplitContainer.Size = m_SizeFullPanel;

                UndoExcuteMultiMonFullScreen();
            }

            m_bIsFullScreen = !m_bIsFullScreen;
            googleMapViewerWPF1.FullScreenChanged(m_bIsFullScreen);
        }

        /// <summary>
        /// If any external monitor is not yet full screen, asks the user with an OK/Cancel dialog
        /// on this form's screen. On OK or Yes, only monitors not already full screen are switched.
        /// m_frmMonitor must not be null here.
        /// </summary>
        private void ExcuteMultiMonFullScreen()
        {
            if (m_frmMonitor.Length > 0)
            {
                bool bNormalMode = false;

                for (int nCnt = 0; nCnt < m_frmMonitor.Length; nCnt++)
                {
                    if (m_frmMonitor[nCnt].bFullScreen == false)
                    {
                        bNormalMode = true;
                    }
                }

                if (bNormalMode == true)
                {
                    CommonMessageForms.TwoBtnForm frmMonitorMsg = new TwoBtnForm(" ", MSG_IMAGE_TYPE.MSG_NOTICE, MSG_FORM_TYPE.FORM_TYPE_OKCANCDEL,
                        Screen.FromControl(this));

                    frmMonitorMsg.MessageText = Language.GetInstance().GetText("IDS_CMS_MULTIMONITOR_FULLSCREEN");

                    DialogResult res = frmMonitorMsg.ShowDialog();

                    if (res == DialogResult.OK || res == DialogResult.Yes)
                    {
                        for (int nCnt = 0; nCnt < m_frmMonitor.Length; nCnt++)
                        {
                            if (m_frmMonitor[nCnt].bFullScreen == true)
                            {
                                continue;
                            }
                            m_frmMonitor[nCnt].FullScreenChange(true);
                        }
                    }

                    frmMonitorMsg.Dispose();
                    frmMonitorMsg = null;
                }
            }
        }
        /// <summary>
        /// Mirror of ExcuteMultiMonFullScreen. If any external monitor is full screen, the user is
        /// asked, and on OK or Yes only the full-screen monitors are switched back. The dialog is
        /// disposed whatever the answer.
        /// </summary>
        private void UndoExcuteMultiMonFullScreen()
        {
            if (m_frmMonitor.Length > 0)
            {
                bool bFullMode = false;

                for (int nCnt = 0; nCnt < m_frmMonitor.Length; nCnt++)
                {
                    if (m_frmMonitor[nCnt].bFullScreen == true)
                    {
                        bFullMode = true;
                    }
                }

                if (bFullMode == true)
                {
                    CommonMessageForms.TwoBtnForm frmMonitorMsg = new TwoBtnForm(" ", MSG_IMAGE_TYPE.MSG_NOTICE, MSG_FORM_TYPE.FORM_TYPE_OKCANCDEL,
                        Screen.FromControl(this));

                    frmMonitorMsg.MessageText = Language.GetInstance().GetText("IDS_CMS_MULTIMONITOR_UNDOFULLSCREEN");

                    DialogResult res = frmMonitorMsg.ShowDialog();

                    if (res == DialogResult.OK || res == DialogResult.Yes)
                    {
                        for (int nCnt = 0; nCnt < m_frmMonitor.Length; nCnt++)
                        {
                            if (m_frmMonitor[nCnt].bFullScreen == false)
                            {
                                continue;
                            }
                            m_frmMonitor[nCnt].FullScreenChange(false);
                        }
                    }

                    frmMonitorMsg.Dispose();
                    frmMonitorMsg = null;
                }
            }
        }
    }
}
