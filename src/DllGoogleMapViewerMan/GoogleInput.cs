/*
 * Passes responses, events and media addressed to the Google map viewer on to that viewer.
 * Responses and events that arrive off the form's thread are queued with PushMessage and return 0
 * at once. On the form's own thread they run directly, as media does.
 */
using CommonLib;
using CommonLib.IManager;

namespace DllGoogleMapViewerMan {
    public class IGoogleInput : IManInput {
        public IGoogleInput(IBaseMan IMan, CommonLib.MAN_TYPE nDestManType) {
            m_nManType = MAN_TYPE.GOOGLE;
            m_nDestManType = nDestManType;
            m_BaseMan = IMan;
        }
        public override int OnResponse(RequestObj ResObj) {
            if (((GoogleMapViewer)m_BaseMan).InvokeRequired) {
                ((BaseFormMan)m_BaseMan).PushMessage(ResObj);
                // The queued message is handled later, so this 0 does not carry the handler's
                // result.
                return 0;
            } else
                return m_BaseMan.OnResponse(ResObj);
        }
        public override int OnEvent(EventObj EvtObj) {
            if (((GoogleMapViewer)m_BaseMan).InvokeRequired) {
                ((BaseFormMan)m_BaseMan).PushMessage(EvtObj);
                return 0;
            } else
                return m_BaseMan.OnEvent(EvtObj);
        }
        public override int OnMedia(MediaObj MedObj) {
            return m_BaseMan.OnMedia(MedObj);
        }
    }

}
