// Stand-in for the Unity engine's Debug log (everything goes to standard error).
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
        public UnityException(string message, Exception inner) : base(message, inner) { }
    }

    public static class Debug
    {
        /// <summary>
        /// Always false here; Unity gives true in the Editor and in development builds.
        /// </summary>
        public static bool isDebugBuild { get { return false; } }

        static readonly object s_Lock = new object();

        [ThreadStatic] static bool s_InCallback;

        // Writes the message to standard error and hands it to Application.logMessageReceived, as the engine does.
        static void Write(LogType type, string kind, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            lock (s_Lock) Console.Error.WriteLine(kind + text);
            if (s_InCallback) return;
            s_InCallback = true;
            try
            {
                Exception e = message as Exception;
                Application.RaiseLog(e != null ? e.GetType().Name + ": " + e.Message : text, e != null ? e.StackTrace ?? "" : "", type);
            }
            catch (Exception e)
            {
                lock (s_Lock) Console.Error.WriteLine("Exception: " + e);
            }
            finally
            {
                s_InCallback = false;
            }
        }

        public static void Log(object message) { Write(LogType.Log, "", message); }
        /// <summary>
        /// The context argument is ignored here and in the other context overloads; Unity uses it
        /// to link the console entry to that object.
        /// </summary>
        public static void Log(object message, Object context) { Write(LogType.Log, "", message); }
        public static void LogWarning(object message) { Write(LogType.Warning, "Warning: ", message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, "Warning: ", message); }
        public static void LogError(object message) { Write(LogType.Error, "Error: ", message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, "Error: ", message); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, "", string.Format(format, args)); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, "Warning: ", string.Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, "Error: ", string.Format(format, args)); }
        public static void LogException(Exception exception) { Write(LogType.Exception, "Exception: ", exception); }
        public static void LogException(Exception exception, Object context) { Write(LogType.Exception, "Exception: ", exception); }
        public static void LogAssertion(object message) { Write(LogType.Assert, "Assertion failed: ", message); }

        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed", ""); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, "Assertion failed: ", message); }

        /// <summary>
        /// These draw nothing and Break does not pause, unlike Unity, which draws in the Scene view
        /// and pauses the Editor.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void Break() { }
    }
}
