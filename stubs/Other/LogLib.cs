// Stand-in for the console library LogLib: the event-log manager (InsertLog) and the debug log (LogManager).
// Written from the module's callers; not the console's own code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommonCustomControlLib;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;

namespace LogLib
{
    public enum LogType { UI_BORDER = 0 }
    public enum SUB_LOG_TYPE { NONE = 0, MAIN_LOG_CONTROL, STABILITY }

    public static class LogManager
    {
        /// <summary>Writes a debug line: its type (a LogType, LOG_TYPE or level), its source and text.</summary>
        public static void OutputDebugString(object nType, object sender, string strMessage, SUB_LOG_TYPE nSubType = SUB_LOG_TYPE.NONE)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("[{0}/{1}] {2}: {3}", nType, nSubType, sender == null ? "-" : sender.GetType().Name, strMessage));
        }
    }

    /// <summary>The confirmation counts of the console's event-type tree, which is not part of this project: nothing to count here.</summary>
    public class EventCount
    {
        public void UpdtaeConfirmCount(LOG_TYPE nType, CHANNEL_TYPE nUnitType) { }
    }

    /// <summary>The event log of a viewer: keeps the records it is given and shows each in the viewer's event list;
    /// Close writes them to the given file.</summary>
    public class InsertLog
    {
        readonly List<Log> m_lstLog = new List<Log>();
        readonly string m_strFilePath;
        readonly DataListViewEx m_EventListView;
        public EventCount m_EvtCount = new EventCount();

        public InsertLog(string strFilePath, DataListViewEx eventListView) { m_strFilePath = strFilePath; m_EventListView = eventListView; }

        /// <summary>Keeps a record and puts it in its row of the list; bUpdate replaces the record of the same Uuid when there is one.</summary>
        public void AddLog(Log log, bool bUpdate)
        {
            lock (m_lstLog)
            {
                int nIndex = bUpdate ? m_lstLog.FindIndex(l => l.Uuid == log.Uuid) : -1;
                if (nIndex >= 0) m_lstLog[nIndex] = log; else m_lstLog.Add(log);
            }
            m_EventListView.Update(EventLogTagObj.FromLog(log));
        }
        public void Clear() { lock (m_lstLog) m_lstLog.Clear(); m_EventListView.Rows.Clear(); }
        public void Close()
        {
            if (string.IsNullOrEmpty(m_strFilePath)) return;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(m_strFilePath)));
            List<Log> logs;
            lock (m_lstLog) logs = m_lstLog.ToList();
            File.AppendAllLines(m_strFilePath, logs.Select(l => string.Join("\t", l.Uuid, l.m_nLogID, l.m_nType, l.m_nStatus, l.m_nDeviceTime, l.m_strUser, l.m_strDescription)));
        }
        /// <summary>Sets the texts of the console's event-type tree, which is not part of this project: nothing to do here.</summary>
        public void SetEventTypeTreeText(List<Log> lstLog) { }
        /// <summary>The recorder (device) of a channel: its parent unit in the DataCenter.</summary>
        public Recorder Search_DeviceInfo(Guid uuid)
        {
            DataCenter dc = DataCenter.GetInstance();
            return dc.GetChannel(dc.GetParentUuid(uuid)) as Recorder ?? dc.GetChannel(uuid) as Recorder;
        }
        public TimeZoneInfo2 GetDeviceTzi(Guid uuid) { return Search_DeviceInfo(uuid)?.m_TimeZone; }
    }
}
