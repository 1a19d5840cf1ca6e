// Stand-in for the console library CommonLib.Control: the event-log record, the event info and the control
// objects that requests carry. Written from the module's callers; not the console's own code.
using System;
using System.Collections.Generic;

namespace CommonLib.Control
{
    public enum CONFIRM_STATUS { NEW = 0, LOG, CONFIRMED, CONFIRM_STATUS_CONFIRMED = CONFIRMED }

    /// <summary>One event-log record.</summary>
    public class Log
    {
        public Guid Uuid, ParentUuid;
        public long m_nLogID, m_nDeviceTime;
        public LOG_TYPE m_nType;
        public EVENT_TYPE m_nEventType;
        public CONFIRM_STATUS m_nStatus;
        public DateTime m_tConfirmTime;
        public string m_strDescription = string.Empty, m_strKeyword = string.Empty, m_strUser = string.Empty;
        public object m_evtExtraInfo;
    }

    public class EventInfo { public bool m_bEventAction; public CHANNEL_TYPE m_nUnitType; }

    /// <summary>Switches an alarm output (relay): m_nStatus 1 on, 0 off.</summary>
    public class AlarmOutCtrl { public Guid Uuid; public int m_nStatus; }

    public class FileManageCtrl
    {
        public class FileItem { public uint m_nIndex; public string m_strFileName, m_strFilePath; }
        public List<FileItem> m_lstFile = new List<FileItem>();
    }
}
