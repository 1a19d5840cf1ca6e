// Stand-in for the console library CommonLib (root namespace): message objects, enums, language table,
// utilities and the licence check. Written from the module's callers; not the console's own code.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace CommonLib
{
    public enum MAN_TYPE { MAN_MAIN = 0, GOOGLE = 1, MAN_GOOGLEMAP = GOOGLE }
    public enum REQ_TYPE
    {
        MAP = 1, REQ_SHOW_VIEWER, REQ_NOTIFY, REQ_CDB, REQ_ALARM_OUTPUT, REQ_FILE_UPLOAD, REQ_FILE_DOWNLOAD,
        CMD_REQ_FILE_MANAGE, CMD_REQ_PLAY_EVENT_LOG, REQ_OPEN_PTZ_CONTROL, REQ_CLOSE_PTZ_CONTROL, REQ_SHOW_INSTANT_PLAYBACK,
        REQ_SHOW_INSTANT_DEFAULT, REQ_PLAY_MEDIA_FROM_EVENT_LIB, REQ_PLAYER_ON_EVENT, REQ_RECORD_REQUEST_TO_EVENTVIEWER,
        REQ_LAYOUT_CHANGE_RECORD_COMMAND, MONITORING_REQUEST, MES_EVENT_VIEWER, MES_EVTLOG_PLAYER, MES_LOGIN_BTNCLICK,
        MES_LOGOUT_BTNCLICK, MES_WORKSTATION_LOCK
    }
    public enum SUB_REQ_TYPE { LOAD = 1, MULTI_MONITOR, REQ_GET_LOGACTION_LIST }
    public enum EVENT_TYPE
    {
        NONE = 0, EVENT_LOGIN, EVENT_LOGOUT, EVENT_CHANNEL, EVENT_CONFIG, EVENT_CONTACT_INFO, EVENT_DEVICE, EVENT_DEVICE_INFO,
        EVENT_EVENT_ACTION, EVENT_VMS_EVENT_ACTION, EVENT_EXTERNAL_MONITOR, EVENT_GIS, EVENT_GOOGLEMAP, EVENT_INPUT_INFO,
        EVENT_INTERCOM, EVENT_INTERCOM_INFO, EVENT_IVA_INFO, EVENT_SENSOR_INFO, EVENT_STATE, EVENT_SYSTEM_INFO, EVENT_UNIT, OTHER_ETC
    }
    public enum SUB_EVENT_TYPE
    {
        EVENT_CONFIG_CATEGORY = 1, EVENT_CONFIG_CHANNEL, EVENT_CONFIG_DEVICE, EVENT_CONFIG_GIS, EVENT_CONFIG_GIS_OBJECT,
        EVENT_CONFIG_SYSTEM, EVENT_CONFIG_UNIT, EVENT_EVENT_SUB_NOTIFY, EVENT_EXTERNAL_MONITOR_INFO, EVENT_GIS_SUB_CHANGE,
        EVENT_STATE_UPDATE_CONFIG, OTHER_ETC_DISCONNECTED_TO_SERVER, OTHER_REBOOT
    }
    public enum RES_CODE { OK = 0, NOT_CLOSABLE = 1 }
    public enum STREAM_TYPE { STREAM_SECONDARY = 1 }
    public enum CONFIGURATION_TYPE { CFG_CLIENT = 0, CLIENT_CONFIG = CFG_CLIENT }
    public enum LOG_TYPE { LOG_ERROR = 1, GET_EVENT_ACTION_BY_SENSOR_UID }
    public enum USER_CAP { PERMIT_CAP_VIEW = 1 }
    public enum TIME_FORMAT_TYPE { HOUR_24 = 1 }
    public enum DATE_FORMAT_TYPE { YYYY_MM_DD = 0 }
    [Flags] public enum CAPABILITY { VIDEO = 1 }
    [Flags] public enum PtzCapability : uint { Pan = 1, Tilt = 2, PTZ = 4 }
    public enum LICENSE_CAP { GOOGLEMAP = 0, Cap_Mapview_Google = GOOGLEMAP }
    public enum CHANNEL_TYPE { CAMERA = 1, SENSOR, RELAY, NX, LIVE, PLAY, MEDIA, CAMERA_CHANNEL = CAMERA, SENSOR_CHANNEL = SENSOR }
    public enum LANGUAGE_TYPE
    {
        FALANGUAGE_TYPE_ENGLISH = 0, FALANGUAGE_TYPE_KOREAN, FALANGUAGE_TYPE_JAPANESE, FALANGUAGE_TYPE_CHINESE, FALANGUAGE_TYPE_BULGARIAN,
        FALANGUAGE_TYPE_CROATIAN, FALANGUAGE_TYPE_CZECH, FALANGUAGE_TYPE_DANISH, FALANGUAGE_TYPE_DUTCH, FALANGUAGE_TYPE_FINNISH,
        FALANGUAGE_TYPE_FRENCH, FALANGUAGE_TYPE_GERMIN, FALANGUAGE_TYPE_GREEK, FALANGUAGE_TYPE_HUNGARIAN, FALANGUAGE_TYPE_ITALIAN,
        FALANGUAGE_TYPE_NORWAY, FALANGUAGE_TYPE_POLISH, FALANGUAGE_TYPE_PORTUGAL, FALANGUAGE_TYPE_ROMANIA, FALANGUAGE_TYPE_RUSSIAN,
        FALANGUAGE_TYPE_SERBIAN, FALANGUAGE_TYPE_SPAIN, FALANGUAGE_TYPE_SWEDISH, FALANGUAGE_TYPE_TURKISH
    }

    public class BaseObj
    {
        public Guid Uuid;
        public Guid ParentUuid;
        public string Name = string.Empty;
    }
    /// <summary>A unit (channel, device or site). It sits in CommonLib itself: one version uses it with no other CommonLib namespace.</summary>
    public class BaseUnit : BaseObj
    {
        public string Name2 = string.Empty;
        public string PeerAddress = string.Empty;
        public CHANNEL_TYPE ChannelType;
        public Channels.CHANNEL_SUB_TYPE ChannelSubType;
        public CAPABILITY Capability;
        public Channels.ENTITY_STATUS Status;
        public bool Disable;
    }
    public class BaseConfig : BaseObj { }
    public class ClientConfig : BaseConfig { public bool m_bKeepDeviceEvent; }

    /// <summary>A request between managers; the requestors stack records who sent it on.</summary>
    public class RequestObj
    {
        public REQ_TYPE m_nCommand;
        public SUB_REQ_TYPE m_nSubCommand;
        public RES_CODE m_nResCode;
        public int m_nParam, m_nScreenID, m_nSeqID;
        public Guid m_nNodeUuid;
        public List<object> m_lstData = new List<object>();
        public Stack<MAN_TYPE> m_stRequestor = new Stack<MAN_TYPE>();
        public RequestObj() { }
        public RequestObj(REQ_TYPE nCommand) { m_nCommand = nCommand; }
        public RequestObj(REQ_TYPE nCommand, SUB_REQ_TYPE nSubCommand) { m_nCommand = nCommand; m_nSubCommand = nSubCommand; }
        public void PushRequestor(MAN_TYPE nManType) { m_stRequestor.Push(nManType); }
    }
    public class EventObj
    {
        public EVENT_TYPE m_nCommand;
        public SUB_EVENT_TYPE m_nSubCommand;
        public Guid m_Uuid;
        public List<object> m_lstData = new List<object>();
    }
    public class MediaObj { }
    public class MediaReq { public Guid Uuid; public int m_nScreenID; public STREAM_TYPE m_nStreamType; }
    public class ShowViewer { public MAN_TYPE m_nManType; public bool m_bShow; }
    public class User : BaseObj { public string m_strPassword; }
    public class MultiMonitorObj { public object m_MultiMonitor; }
    public class MQ_Event { public Dictionary<string, string> Parameter = new Dictionary<string, string>(); }

    public struct SYSTEM_TIME
    {
        public ushort wYear, wMonth, wDay, wHour, wMinute, wSecond, wMilliseconds;
        public byte bDST;
        public SYSTEM_TIME(ushort year, ushort month, ushort day, ushort hour, ushort minute, ushort second, ushort ms)
        {
            wYear = year; wMonth = month; wDay = day; wHour = hour; wMinute = minute; wSecond = second; wMilliseconds = ms; bDST = 0;
        }
        public static SYSTEM_TIME Now
        {
            get { DateTime t = DateTime.Now; return new SYSTEM_TIME((ushort)t.Year, (ushort)t.Month, (ushort)t.Day, (ushort)t.Hour, (ushort)t.Minute, (ushort)t.Second, (ushort)t.Millisecond); }
        }
    }
    public class SearchTime { public SYSTEM_TIME m_tStart; }

    public class TimeZoneInfo2
    {
        public string m_strTimeZoneId = TimeZoneInfo.Local.Id;
        public TimeZoneInfo GetTimeZoneInfo() { return TimeZoneInfo.FindSystemTimeZoneById(m_strTimeZoneId); }
        public bool IsDaylightSavingTime(DateTime dt) { return GetTimeZoneInfo().IsDaylightSavingTime(dt); }
    }
    /// <summary>A recording device; the host puts it in the DataCenter as the parent of its channels.</summary>
    public class Recorder : BaseUnit { public TimeZoneInfo2 m_TimeZone; }

    /// <summary>The row object of the event list.</summary>
    public class EventLogTagObj
    {
        public Guid Uuid, m_nUID, m_nDevUID;
        public long m_nLogUid, m_DeviceTick;
        public LOG_TYPE m_nType;
        public SYSTEM_TIME DeviceTime;
        public DateTime DtConfirmTime, DtOccurrenceDeviceTime;
        public System.Drawing.Rectangle MonitorRect;
        public string m_strConFirmDescription, m_strKeyword, m_strStatus, m_strStatusText, m_strUser;
        public int nConfirmCount;

        /// <summary>The row of an event-log record, as the event list and the thumbnails show it.</summary>
        internal static EventLogTagObj FromLog(Control.Log log)
        {
            return new EventLogTagObj { Uuid = log.Uuid, m_nUID = log.Uuid, m_nDevUID = log.ParentUuid, m_nLogUid = log.m_nLogID,
                m_nType = log.m_nType, m_strUser = log.m_strUser, m_strKeyword = log.m_strKeyword, m_DeviceTick = log.m_nDeviceTime,
                m_strStatus = log.m_nStatus.ToString(), m_strConFirmDescription = log.m_strDescription,
                DtOccurrenceDeviceTime = CommUtil.ConvertTimeTToDateTime(log.m_nDeviceTime, DateTimeKind.Local) };
        }
    }

    public class EventActionTable
    {
        public class Action { public Guid m_Uuid; }
        public class CameraAction : Action { public int m_bInstantViewer; }
        public List<Action> m_lstAction = new List<Action>();
    }

    /// <summary>The console's text table. No host here loads one, so GetText answers the text's id itself.</summary>
    /// <summary>The texts of the language table that the host loaded; an id not in it comes back as itself.</summary>
    public class Language
    {
        static readonly Language s_Instance = new Language();
        Dictionary<string, string> m_Table = new Dictionary<string, string>();
        public static Language GetInstance() { return s_Instance; }
        public void Load(Dictionary<string, string> table) { m_Table = new Dictionary<string, string>(table); }
        public string GetText(string strID) { return strID != null && m_Table.TryGetValue(strID, out string text) ? text : strID; }
    }

    public static class DebugView
    {
        public static void Trace(int nLevel, string strFormat, params object[] args)
        {
            System.Diagnostics.Trace.WriteLine("[" + nLevel + "] " + (args.Length == 0 ? strFormat : string.Format(strFormat, args)));
        }
    }

    public static class LicenseHandler
    {
        // Stand-in: there is no console licence here, so every activation check REFUSES (always false).
        public static bool CheckActivation(LICENSE_CAP nCap) { return false; }
    }

    public static class CommUtil
    {
        /// <summary>The console's local data root, the same root that GMapConstSet uses.</summary>
        public static string GetDBPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments), "Quavilor", "SSM");
        }
        public static DateTime ConvertTimeTToDateTime(long nTimeT, DateTimeKind kind)
        {
            DateTime utc = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(nTimeT);
            return kind == DateTimeKind.Local ? utc.ToLocalTime() : utc;
        }
        public static EVENT_TYPE GetEventType(Control.Log log)
        {
            return log == null ? EVENT_TYPE.NONE : log.m_nEventType;
        }
        public static System.Drawing.FontFamily GetDefaultFont() { return System.Drawing.SystemFonts.DefaultFont.FontFamily; }
        /// <summary>Whether activating the named control (outside the form) dims the form's title bar: here no control is exempt.</summary>
        public static bool ChangeTilteEnable(string strControlName) { return true; }
    }

    public static class CommonFunction
    {
        public static bool CheckAvailabeDisk(string strPath)
        {
            try { return new DriveInfo(Path.GetPathRoot(Path.GetFullPath(strPath))).IsReady; } catch { return false; }
        }
    }

    public static class Win32API
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto)] public static extern bool SetWindowText(IntPtr hWnd, string text);
        [DllImport("user32.dll")] public static extern bool MoveWindow(IntPtr hWnd, int x, int y, int w, int h, bool repaint);
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern bool GetDiskFreeSpaceEx(string dir, out ulong freeAvailable, out ulong total, out ulong totalFree);
    }
}
