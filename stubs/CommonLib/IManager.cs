// Stand-in for the console library CommonLib.IManager: the managers' inputs and the message pump between modules.
// Written from the module's callers; not the console's own code.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace CommonLib.IManager
{
    /// <summary>A manager (module) that takes responses, events and media.</summary>
    public interface IBaseMan
    {
        int OnResponse(RequestObj ResObj);
        int OnEvent(EventObj EvtObj);
        int OnMedia(MediaObj MedObj);
    }

    /// <summary>
    /// The input of a manager. Each input is registered under its MAN_TYPE (Register); a request goes to the input of
    /// its destination (Request, which the host's MAN_MAIN input overrides to answer), and the host answers a module
    /// through that module's input (OnResponse/OnEvent).
    /// </summary>
    public abstract class IManInput
    {
        static readonly Dictionary<MAN_TYPE, IManInput> s_Inputs = new Dictionary<MAN_TYPE, IManInput>();
        public MAN_TYPE m_nManType;
        public MAN_TYPE m_nDestManType;
        public IBaseMan m_BaseMan;

        public static void Register(IManInput input) { lock (s_Inputs) s_Inputs[input.m_nManType] = input; }
        public static IManInput Get(MAN_TYPE nManType) { lock (s_Inputs) return s_Inputs.TryGetValue(nManType, out IManInput i) ? i : null; }

        /// <summary>Passes the request on to the input of m_nDestManType; -1 when there is none.</summary>
        public virtual int Request(ref RequestObj ReqObj)
        {
            IManInput dest = Get(m_nDestManType);
            return dest == null || dest == this ? -1 : dest.Request(ref ReqObj);
        }
        public abstract int OnResponse(RequestObj ResObj);
        public abstract int OnEvent(EventObj EvtObj);
        public abstract int OnMedia(MediaObj MedObj);
    }

    /// <summary>A manager that is a form: messages pushed from other threads are queued and handled on the UI thread.</summary>
    public class BaseFormMan : Form, IBaseMan
    {
        readonly BlockingCollection<object> m_Queue = new BlockingCollection<object>();
        volatile Thread m_MsgThread;

        public virtual int OnResponse(RequestObj ResObj) { return 0; }
        public virtual int OnEvent(EventObj EvtObj) { return 0; }
        public virtual int OnMedia(MediaObj MedObj) { return 0; }

        public void PushMessage(RequestObj ResObj) { m_Queue.Add(ResObj); }
        public void PushMessage(EventObj EvtObj) { m_Queue.Add(EvtObj); }

        public void StartMsgThread()
        {
            if (m_MsgThread != null) return;
            Thread thread = new Thread(MsgLoop) { IsBackground = true, Name = "MsgThread" };
            m_MsgThread = thread;
            thread.Start();
        }
        public void StopMsgThread()
        {
            Thread thread = m_MsgThread;
            m_MsgThread = null;
            if (thread != null && thread != Thread.CurrentThread) thread.Join(1000);
        }
        // A message waits (in order) while the form has no window handle, e.g. while the handle is re-created; a
        // message for a disposed form is dropped. The loop ends when it is stopped or another loop replaced it.
        void MsgLoop()
        {
            object msg = null;
            while (m_MsgThread == Thread.CurrentThread)
            {
                if (msg == null && !m_Queue.TryTake(out msg, 100)) continue;
                if (!IsDisposed && !IsHandleCreated) { Thread.Sleep(10); continue; }
                object pending = msg;
                msg = null;
                if (IsDisposed) continue;
                try { BeginInvoke(new Action(() => Dispatch(pending))); } catch (InvalidOperationException) { }
            }
        }
        void Dispatch(object msg)
        {
            if (msg is RequestObj req) OnResponse(req);
            else if (msg is EventObj evt) OnEvent(evt);
        }
    }
}
