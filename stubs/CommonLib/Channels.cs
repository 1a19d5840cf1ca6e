// Stand-in for the console library CommonLib.Channels: the units (cameras, sensors, relays, sites) and the
// DataCenter that keeps them in memory. Written from the module's callers; not the console's own code.
using System;
using System.Collections.Generic;
using System.Linq;
using CommonLib.Control;

namespace CommonLib.Channels
{
    [Flags] public enum ENTITY_STATUS : long { CONNECT = 1, DISCONNECT = 2, RECORDING = 4, ALARM = 8, ALARM_ON = 16, FAENTITY_HAS_ALARM = 32 }
    public enum ADDRESS_TYPE { CMS = 0, DEVICE }
    /// <summary>The event channel kinds of the older console; they are values of CHANNEL_TYPE.</summary>
    public static class CHANNEL_EVENT_TYPE
    {
        public const CHANNEL_TYPE NX = CHANNEL_TYPE.NX, LIVE = CHANNEL_TYPE.LIVE, PLAY = CHANNEL_TYPE.PLAY, MEDIA = CHANNEL_TYPE.MEDIA;
    }
    public enum CHANNEL_SUB_TYPE
    {
        NONE = 0, FIXED, DOME, BOX, PTZ, PTZ_PANORAMA, FISHEYE, IMMERVISION, IR, SVC_VIDEO, TYPE_CHL_AIO, TYPE_CHL_DVR, TYPE_CHL_FILE,
        TYPE_CHL_NVR, ALARM_ID_LIRAS200, ALARM_ID_SUPERNOVA8, ALARM_ID_SUPERSTAR, ALARM_ID_VMS2, ALARM_ID_VMS_VIRTUAL, SENSOR_ID_UCC_AIO,
        RELAY_ID_UCC_AIO, ACS, DOOR, ID, INTERCOM, LIGHT, SIREN, TSCH
    }

    public class NetInfo
    {
        public Dictionary<ADDRESS_TYPE, string> m_Address = new Dictionary<ADDRESS_TYPE, string>();
        public Dictionary<ADDRESS_TYPE, int> m_Port = new Dictionary<ADDRESS_TYPE, int>();
        public string GetAddress(ADDRESS_TYPE type) { return m_Address.TryGetValue(type, out string a) ? a : string.Empty; }
        public int GetPort(ADDRESS_TYPE type) { return m_Port.TryGetValue(type, out int p) ? p : 0; }
    }
    public class Camera : BaseUnit
    {
        public static readonly CHANNEL_TYPE CHANNEL_TYPE = CommonLib.CHANNEL_TYPE.CAMERA;
        public NetInfo NetInfo = new NetInfo();
        public uint m_nPtzCap;
        public Camera() { ChannelType = CHANNEL_TYPE; }
    }
    public class Sensor : BaseUnit
    {
        public static readonly CHANNEL_TYPE CHANNEL_TYPE = CommonLib.CHANNEL_TYPE.SENSOR;
        public List<Guid> m_lstCameraGuid = new List<Guid>();
        public Sensor() { ChannelType = CHANNEL_TYPE; }
    }
    public class Relay : BaseUnit
    {
        public static readonly CHANNEL_TYPE CHANNEL_TYPE = CommonLib.CHANNEL_TYPE.RELAY;
        public Relay() { ChannelType = CHANNEL_TYPE; }
    }
    public class Site : BaseUnit { }
    public class UserGroup : BaseConfig { }

    /// <summary>The channels assigned to a site (or a user group).</summary>
    public class SiteTable
    {
        public class ChannelNode { public Guid m_Uuid; public CHANNEL_TYPE m_nChannelType; }
        public List<ChannelNode> List = new List<ChannelNode>();
        public object GetNode(Guid uuid) { return List.FirstOrDefault(n => n.m_Uuid == uuid); }
    }

    public class MonitorInfo { public int m_nMonitorIndex, m_nMaxTile; }
    public class SystemInfo
    {
        public LANGUAGE_TYPE m_nLanguage;
        public bool m_bUseDocking, m_bViewCamName2;
        public MonitorInfo[] m_Monitor = Enumerable.Range(0, 8).Select(i => new MonitorInfo()).ToArray();
    }

    public class EventActionInfo
    {
        public class InstantViewer { public Guid m_cameraGuid; }
        public class MetaInfo { public Log m_Log; public InstantViewer m_InstantViewer = new InstantViewer(); }
        public MetaInfo m_MetaInfo = new MetaInfo();
    }

    /// <summary>The event table: what each log type is (EventInfo).</summary>
    public class EventTable
    {
        public Dictionary<LOG_TYPE, EventInfo> m_Table = new Dictionary<LOG_TYPE, EventInfo>();
        public EventInfo Get(LOG_TYPE type) { return m_Table.TryGetValue(type, out EventInfo info) ? info : null; }
    }

    /// <summary>
    /// The console's configuration cache, kept in memory. A host fills it: AddUnit (cameras, sensors, relays, sites),
    /// AddConfig (user groups, client config), SetSiteTable (the channels assigned to a site or a group) and
    /// SetPermission; the module reads it back.
    /// </summary>
    public class DataCenter
    {
        static readonly DataCenter s_Instance = new DataCenter();
        readonly Dictionary<Guid, BaseUnit> m_Units = new Dictionary<Guid, BaseUnit>();
        readonly Dictionary<Guid, BaseConfig> m_Configs = new Dictionary<Guid, BaseConfig>();
        readonly Dictionary<Guid, SiteTable> m_SiteTables = new Dictionary<Guid, SiteTable>();
        readonly Dictionary<Guid, USER_CAP> m_Permissions = new Dictionary<Guid, USER_CAP>();
        public SystemInfo SysInfo = new SystemInfo();
        public EventTable EvtTable = new EventTable();
        public bool m_bFederated;

        public static DataCenter GetInstance() { return s_Instance; }

        public void AddUnit(BaseUnit unit) { lock (m_Units) m_Units[unit.Uuid] = unit; }
        public void AddConfig(BaseConfig config) { lock (m_Configs) m_Configs[config.Uuid] = config; }
        public void SetSiteTable(Guid uuid, SiteTable table) { lock (m_SiteTables) m_SiteTables[uuid] = table; }
        public void SetPermission(Guid uuid, USER_CAP cap) { lock (m_Permissions) m_Permissions[uuid] = cap; }

        public BaseUnit GetChannel(Guid uuid) { lock (m_Units) return m_Units.TryGetValue(uuid, out BaseUnit u) ? u : null; }
        public Guid GetParentUuid(Guid uuid) { BaseUnit u = GetChannel(uuid); return u == null ? Guid.Empty : u.ParentUuid; }
        public object GetConfig(Guid uuid) { lock (m_Configs) return m_Configs.TryGetValue(uuid, out BaseConfig c) ? c : null; }
        public List<BaseConfig> GetConfigList(CONFIGURATION_TYPE type)
        {
            lock (m_Configs) return m_Configs.Values.Where(c => type == CONFIGURATION_TYPE.CFG_CLIENT && c is ClientConfig).ToList();
        }
        public SiteTable GetSiteTable(Guid uuid) { lock (m_SiteTables) return m_SiteTables.TryGetValue(uuid, out SiteTable t) ? t : new SiteTable(); }
        public bool CheckUserPermission(Guid uuid, USER_CAP cap) { lock (m_Permissions) return m_Permissions.TryGetValue(uuid, out USER_CAP c) && (c & cap) == cap; }
        public bool IsFederated() { return m_bFederated; }
    }
}
