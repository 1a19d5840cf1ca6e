/*
 * Declares nested types for the map viewer form: two parameterless delegate types, a delegate
 * taking an EventObj, and an enum numbering map object kinds from 0 to 3.
 */
using CommonLib;
using CommonLib.IManager;
using System.Windows.Forms;

namespace DllGoogleMapViewerMan {
    public partial class GoogleMapViewer : CommonCustomControlLib.DockingCustomForm {
        delegate void DeleBtnUIEnable();
        delegate void Dele_LoadMap();

        enum GOBJECT_TYPE {
            SPOT = 0,
            AREA = 1,
            ROUTE = 2,
            OBJECTS = 3
        }

        #region SetNotifyConfirmedStatus
        private delegate void SetNotifyConfirmedStatusDelegate(EventObj EvtObj);
        #endregion //SetNotifyConfirmedStatus
    }
}
