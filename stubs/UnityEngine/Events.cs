// Stand-in for the Unity engine's UnityEvent and UnityAction (runtime listeners only).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    public enum UnityEventCallState
    {
        Off = 0,
        EditorAndRuntime = 1,
        RuntimeOnly = 2
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        internal abstract int ListenerCount { get; }
        /// <summary>
        /// The persistent-listener members report none here (count 0, empty name, null target), and
        /// the state setter does nothing; Unity reports the listeners set up in the Inspector. Only
        /// listeners added through AddListener ever run.
        /// </summary>
        public int GetPersistentEventCount() { return 0; }
        public string GetPersistentMethodName(int index) { return ""; }
        public Object GetPersistentTarget(int index) { return null; }
        public void SetPersistentListenerState(int index, UnityEventCallState state) { }
        public abstract void RemoveAllListeners();

        // Listeners run one after another; an exception is logged and the others still run, as in the engine.
        internal static void Run<TDelegate>(List<TDelegate> listeners, Action<TDelegate> call)
        {
            foreach (TDelegate d in listeners.ToArray())
            {
                try { call(d); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> m_Calls = new List<UnityAction>();
        internal override int ListenerCount { get { return m_Calls.Count; } }
        public void AddListener(UnityAction call) { if (call != null) m_Calls.Add(call); }
        public void RemoveListener(UnityAction call) { m_Calls.Remove(call); }
        public override void RemoveAllListeners() { m_Calls.Clear(); }
        public void Invoke() { Run(m_Calls, c => c()); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();
        internal override int ListenerCount { get { return m_Calls.Count; } }
        public void AddListener(UnityAction<T0> call) { if (call != null) m_Calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { m_Calls.Remove(call); }
        public override void RemoveAllListeners() { m_Calls.Clear(); }
        public void Invoke(T0 arg0) { Run(m_Calls, c => c(arg0)); }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        readonly List<UnityAction<T0, T1>> m_Calls = new List<UnityAction<T0, T1>>();
        internal override int ListenerCount { get { return m_Calls.Count; } }
        public void AddListener(UnityAction<T0, T1> call) { if (call != null) m_Calls.Add(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { m_Calls.Remove(call); }
        public override void RemoveAllListeners() { m_Calls.Clear(); }
        public void Invoke(T0 arg0, T1 arg1) { Run(m_Calls, c => c(arg0, arg1)); }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        readonly List<UnityAction<T0, T1, T2>> m_Calls = new List<UnityAction<T0, T1, T2>>();
        internal override int ListenerCount { get { return m_Calls.Count; } }
        public void AddListener(UnityAction<T0, T1, T2> call) { if (call != null) m_Calls.Add(call); }
        public void RemoveListener(UnityAction<T0, T1, T2> call) { m_Calls.Remove(call); }
        public override void RemoveAllListeners() { m_Calls.Clear(); }
        public void Invoke(T0 arg0, T1 arg1, T2 arg2) { Run(m_Calls, c => c(arg0, arg1, arg2)); }
    }
}
