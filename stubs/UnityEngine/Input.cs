// Stand-in for the Unity engine's Input: no device; it reports only the host's pointer and the keys the host presses.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        // The object the host's pointer is over (set by the drag command), and the button state for this frame.
        internal static GameObject s_Over;
        internal static Vector3 s_Position;
        internal static Vector3 s_LastPosition;
        internal static bool s_Held;
        internal static bool s_Down;
        internal static bool s_Up;
        internal static Action s_Dispatch;
        static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_KeysUp = new HashSet<KeyCode>();

        internal static void Reset()
        {
            s_Over = null;
            s_Position = s_LastPosition = Vector3.zero;
            s_Held = s_Down = s_Up = false;
            s_Dispatch = null;
            s_Keys.Clear();
            s_KeysDown.Clear();
            s_KeysUp.Clear();
        }

        internal static void PressKey(KeyCode key)
        {
            s_Keys.Add(key);
            s_KeysDown.Add(key);
        }

        internal static void ReleaseKey(KeyCode key)
        {
            if (s_Keys.Remove(key)) s_KeysUp.Add(key);
        }

        internal static void DispatchPointerEvents()
        {
            Action a = s_Dispatch;
            s_Dispatch = null;
            if (a == null) return;
            try { a(); } catch (Exception e) { Debug.LogException(e); }
        }

        internal static void EndFrame()
        {
            s_Down = false;
            s_Up = false;
            s_LastPosition = s_Position;
            s_KeysDown.Clear();
            s_KeysUp.Clear();
        }

        public static Vector3 mousePosition { get { return s_Position; } }
        /// <summary>
        /// This is always false here, unlike Unity, which reports true where a mouse is attached.
        /// </summary>
        public static bool mousePresent { get { return false; } }
        public static bool anyKey { get { return s_Keys.Count > 0 || s_Held; } }
        public static bool anyKeyDown { get { return s_KeysDown.Count > 0 || s_Down; } }

        public static bool GetMouseButton(int button) { return button == 0 && s_Held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_Up; }

        /// <summary>
        /// The host's pointer also counts as a single touch while it is held or on its release
        /// frame, unlike Unity, where mouse input does not produce touches.
        /// </summary>
        public static int touchCount { get { return s_Held || s_Up ? 1 : 0; } }

        public static Touch GetTouch(int index)
        {
            if (index != 0 || touchCount == 0) throw new ArgumentException("Index out of bounds.");
            Vector2 delta = s_Position - s_LastPosition;
            TouchPhase phase = s_Down ? TouchPhase.Began : s_Up ? TouchPhase.Ended : delta.sqrMagnitude > 0f ? TouchPhase.Moved : TouchPhase.Stationary;
            return new Touch { fingerId = 0, position = s_Position, deltaPosition = delta, deltaTime = Time.deltaTime, tapCount = 1, phase = phase };
        }

        public static Touch[] touches { get { return touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) }; } }

        public static bool GetKey(KeyCode key) { return s_Keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_KeysUp.Contains(key); }
        /// <summary>
        /// Names are parsed as KeyCode enum names, ignoring case, and an unknown name gives false,
        /// unlike Unity, which takes its own key names such as "left shift" and throws on an
        /// unknown one.
        /// </summary>
        public static bool GetKey(string name) { KeyCode k; return TryKey(name, out k) && GetKey(k); }
        public static bool GetKeyDown(string name) { KeyCode k; return TryKey(name, out k) && GetKeyDown(k); }
        public static bool GetKeyUp(string name) { KeyCode k; return TryKey(name, out k) && GetKeyUp(k); }

        static bool TryKey(string name, out KeyCode key) { return Enum.TryParse(name, true, out key); }

        /// <summary>
        /// Every name gives false or 0 here, unlike Unity, which throws an ArgumentException for an
        /// axis or button that is not set up in its Input Manager.
        /// </summary>
        public static bool GetButton(string buttonName) { return false; }
        public static bool GetButtonDown(string buttonName) { return false; }
        public static bool GetButtonUp(string buttonName) { return false; }
        public static float GetAxis(string axisName) { return 0f; }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Menu = 319,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }
}
