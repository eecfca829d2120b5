// Stand-in for the Unity engine's coroutines, yield instructions and Invoke scheduling (frame-stepped, deterministic).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float m_Until;
        public WaitForSecondsRealtime(float time) { m_Until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < m_Until; } }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return !m_Predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return m_Predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal static readonly List<AsyncOperation> s_Pending = new List<AsyncOperation>();
        bool m_IsDone;

        internal AsyncOperation() { }

        /// <summary>
        /// Ready is true in the base class, so a plain operation is done on the first isDone read
        /// rather than after some work, as in Unity.
        /// </summary>
        internal virtual bool Ready { get { return true; } }

        // Registers the operation so that it completes (and raises 'completed') at a frame start even if nobody polls it.
        internal void Track() { s_Pending.Add(this); }

        internal static void PollAll()
        {
            foreach (AsyncOperation op in s_Pending.ToArray())
                if (op.isDone) s_Pending.Remove(op);
        }

        public bool isDone
        {
            get
            {
                if (!m_IsDone && Ready)
                {
                    m_IsDone = true;
                    s_Pending.Remove(this);
                    Action<AsyncOperation> c = completed;
                    if (c != null)
                    {
                        try { c(this); } catch (Exception e) { Debug.LogException(e); }
                    }
                }
                return m_IsDone;
            }
        }

        /// <summary>
        /// Progress only jumps from 0 to 1, and allowSceneActivation is stored but never read. An
        /// operation that Unity would hold back at 0.9 therefore finishes here.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;

        public event Action<AsyncOperation> completed;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal int m_WaitFrame;
        internal bool m_WaitInEndOfFrame;
        internal float m_WaitUntil;
        internal bool m_Done;
    }

    internal static class Coroutines
    {
        sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
            public float repeat;
        }

        static readonly List<Coroutine> s_Running = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();

        internal static void Reset()
        {
            s_Running.Clear();
            s_Invokes.Clear();
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.IsAlive || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
            c.m_Stack.Push(routine);
            s_Running.Add(c);
            Advance(c);
            return c;
        }

        static void Finish(Coroutine c)
        {
            c.m_Done = true;
            c.m_Stack.Clear();
            c.m_Wait = null;
            s_Running.Remove(c);
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in s_Running.ToArray())
                if (c.m_Owner == owner && c.m_Routine == routine) Finish(c);
        }

        internal static void Stop(MonoBehaviour owner, Coroutine routine)
        {
            if (routine != null && routine.m_Owner == owner) Finish(routine);
        }

        internal static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in s_Running.ToArray())
                if (c.m_Owner == owner && c.m_MethodName == methodName) Finish(c);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in s_Running.ToArray())
                if (c.m_Owner == owner) Finish(c);
        }

        internal static void OwnerDestroyed(MonoBehaviour owner)
        {
            StopAll(owner);
            CancelInvoke(owner, null);
        }

        // Runs the coroutine until it yields something to wait for, or ends.
        static void Advance(Coroutine c)
        {
            while (!c.m_Done)
            {
                if (c.m_Stack.Count == 0)
                {
                    Finish(c);
                    ResumeWaiters(c);
                    return;
                }
                IEnumerator top = c.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(c);
                    return;
                }
                if (c.m_Done) return;
                if (!moved)
                {
                    c.m_Stack.Pop();
                    continue;
                }
                object y = top.Current;
                c.m_WaitFrame = Time.frameCount;
                c.m_WaitInEndOfFrame = Loop.s_InEndOfFrame;
                CustomYieldInstruction custom = y as CustomYieldInstruction;
                if (custom != null)
                {
                    if (!custom.keepWaiting) continue;
                    c.m_Wait = custom;
                    return;
                }
                IEnumerator nested = y as IEnumerator;
                if (nested != null)
                {
                    c.m_Stack.Push(nested);
                    continue;
                }
                Coroutine other = y as Coroutine;
                if (other != null && other.m_Done) continue;
                WaitForSeconds wfs = y as WaitForSeconds;
                if (wfs != null) c.m_WaitUntil = Time.time + wfs.m_Seconds;
                c.m_Wait = y;
                return;
            }
        }

        // A coroutine that waits on another one goes on at once when that one ends, as in the engine.
        static void ResumeWaiters(Coroutine finished)
        {
            foreach (Coroutine w in s_Running.ToArray())
            {
                if (w.m_Done || w.m_Wait != finished) continue;
                w.m_Wait = null;
                Advance(w);
            }
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            object w = c.m_Wait;
            if (w is WaitForEndOfFrame) return endOfFrame && (Time.frameCount > c.m_WaitFrame || !c.m_WaitInEndOfFrame);
            if (endOfFrame) return false;
            // Zero or negative seconds still wait one frame. Otherwise the wait ends in the first
            // later frame whose scaled Time.time is within 1e-5 of the target: yielding 0.5 at
            // time 1.0 resumes once time reaches 1.49999.
            if (w is WaitForSeconds) return Time.frameCount > c.m_WaitFrame && Time.time >= c.m_WaitUntil - 1e-5f;
            if (w is CustomYieldInstruction) return !((CustomYieldInstruction)w).keepWaiting;
            // A coroutine stopped from outside does not wake its waiters at once. They go on at
            // the next Step that finds it done.
            if (w is Coroutine) return ((Coroutine)w).m_Done;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            return Time.frameCount > c.m_WaitFrame;
        }

        // Resumes every coroutine whose wait is over (after Update, or at the end of the frame).
        internal static void Step(bool endOfFrame)
        {
            foreach (Coroutine c in s_Running.ToArray())
            {
                if (c.m_Done) continue;
                if (!c.m_Owner.IsAlive || !c.m_Owner.gameObject.activeInHierarchy) { Finish(c); continue; }
                bool ready;
                try
                {
                    ready = Ready(c, endOfFrame);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(c);
                    continue;
                }
                if (!ready) continue;
                c.m_Wait = null;
                Advance(c);
            }
        }

        // True while some coroutine waits on a web request, an async operation or a custom instruction.
        internal static bool AnyBusy()
        {
            foreach (Coroutine c in s_Running)
            {
                object w = c.m_Wait;
                if (w is AsyncOperation) return true;
                if (w is CustomYieldInstruction && !(w is WaitUntil) && !(w is WaitWhile) && !(w is WaitForSecondsRealtime)) return true;
            }
            return false;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            s_Invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + Math.Max(0f, time), repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            s_Invokes.RemoveAll(e => e.owner == owner && (method == null || e.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return s_Invokes.Exists(e => e.owner == owner && (method == null || e.method == method));
        }

        internal static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(e)) continue;
                if (!e.owner.IsAlive) { s_Invokes.Remove(e); continue; }
                if (Time.time < e.time - 1e-5f) continue;
                // A repeating entry moves its due time forward by the interval, not from the
                // current time. After a long frame it stays overdue and fires once per frame until
                // it catches up: an entry due at 1.1 with repeat 0.1, seen at 1.35, becomes due at
                // 1.2.
                if (e.repeat > 0f) e.time += e.repeat;
                else s_Invokes.Remove(e);
                World.InvokeMessage(e.owner, e.method, null);
            }
        }
    }
}
