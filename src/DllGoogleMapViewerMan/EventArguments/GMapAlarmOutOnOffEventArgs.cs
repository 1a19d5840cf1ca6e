/*
 * Event payload naming one alarm output by its Guid. The value is passed to the constructor and
 * kept in a public, writable field.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapAlarmOutOnOffEventArgs : EventArgs
    {
        public Guid AlarmOutUid;

        public GMapAlarmOutOnOffEventArgs(Guid alarmOutUid)
        {
            this.AlarmOutUid = alarmOutUid;
        }
    }
}
