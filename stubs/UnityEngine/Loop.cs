// Stand-in for the Unity engine's player loop: one fixed-length frame at a time, in Unity's order.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Loop
    {
        internal static bool s_InEndOfFrame;
        internal static readonly List<Action> s_EndOfFrameActions = new List<Action>();

        static void Each(string message, bool requireStarted)
        {
            foreach (MonoBehaviour mb in World.s_Behaviours.ToArray())
            {
                if (!mb.m_Live || !mb.IsAlive || (requireStarted && !mb.m_Started)) continue;
                World.Call(mb, message);
            }
        }

        internal static void RunFrame()
        {
            Time.s_FrameCount++;
            if (Time.s_FrameCount > 1) Time.Advance();
            Web.WaitForPending();
            AsyncOperation.PollAll();

            for (int pass = 0; pass < 8; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in World.s_Behaviours.ToArray())
                {
                    if (!mb.m_Live || mb.m_Started || !mb.IsAlive) continue;
                    mb.m_Started = true;
                    any = true;
                    World.Call(mb, "Start");
                }
                if (!any) break;
            }

            // FixedUpdate runs exactly once per frame here, whereas Unity runs it zero or more
            // times per frame depending on the fixed timestep and the time elapsed.
            Each("FixedUpdate", true);
            Input.DispatchPointerEvents();
            Each("Update", true);
            Coroutines.RunInvokes();
            Coroutines.Step(false);
            Each("LateUpdate", true);

            s_InEndOfFrame = true;
            try
            {
                Coroutines.Step(true);
                foreach (Action a in s_EndOfFrameActions.ToArray())
                {
                    s_EndOfFrameActions.Remove(a);
                    try { a(); } catch (Exception e) { Debug.LogException(e); }
                }
                World.ProcessDestroys();
            }
            finally
            {
                s_InEndOfFrame = false;
            }
            PlayerPrefs.Flush();
            Input.EndFrame();
        }

        internal static void Quit()
        {
            Each("OnApplicationQuit", false);
            foreach (Transform root in World.s_Roots.ToArray())
                if (!root.m_Destroyed) World.DestroyNow(root.m_GameObject);
            PlayerPrefs.Flush();
        }

        internal static void Reset()
        {
            World.Reset();
            Coroutines.Reset();
            AsyncOperation.s_Pending.Clear();
            Web.Reset();
            s_EndOfFrameActions.Clear();
            s_InEndOfFrame = false;
            Time.Reset();
        }
    }
}
