// Stand-in for the Unity engine's Animator and Animation: parameters and requested states are kept; nothing moves.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> m_Params = new Dictionary<int, object>();

        public float speed { get; set; } = 1f;
        internal int currentState { get; private set; }

        /// <summary>
        /// This uses .NET string hashing, not Unity's hash, so the values differ from hashes made
        /// in Unity. A null name gives 0.
        /// </summary>
        public static int StringToHash(string name) { return name == null ? 0 : name.GetHashCode(); }

        /// <summary>
        /// The trigger stays set until ResetTrigger is called, since no state machine consumes it
        /// as Unity's does.
        /// </summary>
        public void SetTrigger(string name) { m_Params[StringToHash(name)] = true; }
        public void ResetTrigger(string name) { m_Params[StringToHash(name)] = false; }
        public void SetBool(string name, bool value) { m_Params[StringToHash(name)] = value; }
        public bool GetBool(string name) { return Get(name, false); }
        public void SetFloat(string name, float value) { m_Params[StringToHash(name)] = value; }
        public float GetFloat(string name) { return Get(name, 0f); }
        public void SetInteger(string name, int value) { m_Params[StringToHash(name)] = value; }
        public int GetInteger(string name) { return Get(name, 0); }
        public void Play(string stateName) { currentState = StringToHash(stateName); }
        public void Play(string stateName, int layer) { Play(stateName); }
        public void Play(string stateName, int layer, float normalizedTime) { Play(stateName); }

        T Get<T>(string name, T fallback)
        {
            object v;
            return m_Params.TryGetValue(StringToHash(name), out v) && v is T ? (T)v : fallback;
        }
    }

    public sealed class Animation : Behaviour
    {
        public bool isPlaying { get { return false; } }
        public bool Play() { return true; }
        public bool Play(string animation) { return true; }
        public void Stop() { }
        public bool IsPlaying(string name) { return false; }
    }
}
