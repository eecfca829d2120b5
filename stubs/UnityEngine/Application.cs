// Stand-in for the Unity engine's Application: a mobile (Android) player with settings from the environment.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        OSXWebPlayer = 3,
        OSXDashboardPlayer = 4,
        WindowsWebPlayer = 5,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        XBOX360 = 10,
        PS3 = 9,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17,
        WSAPlayerX86 = 18,
        WSAPlayerX64 = 19,
        WSAPlayerARM = 20,
        PS4 = 25,
        XboxOne = 27,
        tvOS = 31,
        Switch = 32
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
        Hungarian = 18
    }

    public enum ThreadPriority
    {
        Low = 0,
        BelowNormal = 1,
        Normal = 2,
        High = 4
    }

    public delegate void LogCallback(string condition, string stackTrace, LogType type);

    public static class Application
    {
        static string s_Identifier = "";

        // The start sets the identifier (the game's application id); the data folder follows it unless GAME_DATA_PATH is set.
        public static string identifier
        {
            get { return s_Identifier; }
            set { s_Identifier = value ?? ""; }
        }

        public static string bundleIdentifier { get { return identifier; } }
        public static string version { get; set; } = "1.0";
        public static string productName { get; set; } = "Game";
        public static string companyName { get; set; } = "";
        public static string unityVersion { get { return "2017.4.0f1"; } }
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
        public static bool isConsolePlatform { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isFocused { get { return true; } }
        public static bool genuine { get { return true; } }
        public static bool genuineCheckAvailable { get { return false; } }
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;
        public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }
        public static int loadedLevel { get { return SceneManagement.SceneManager.GetActiveScene().buildIndex; } }

        public static NetworkReachability internetReachability
        {
            // Reachability comes from whether Web.ServerBase is set, not from a real network
            // check, and it never reports carrier data.
            get { return Web.ServerBase != null ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        static string s_MadeDataPath;

        public static string persistentDataPath
        {
            get
            {
                // Unity uses a fixed folder for each platform. Here, with no variable set, the
                // folder sits under the user's home in .local/share and is named 'game' while the
                // identifier is empty. It is created whenever the resolved path differs from the
                // last one made.
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                    path = Path.Combine(home, ".local", "share", s_Identifier.Length > 0 ? s_Identifier : "game");
                }
                if (path != s_MadeDataPath)
                {
                    Directory.CreateDirectory(path);
                    s_MadeDataPath = path;
                }
                return path;
            }
        }

        public static string temporaryCachePath
        {
            get
            {
                string path = Path.Combine(persistentDataPath, "cache");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string dataPath { get { return Resources.ResourcesRoot ?? AppContext.BaseDirectory; } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }

        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;

        public static void RegisterLogCallback(LogCallback handler) { logMessageReceived += handler; }
        public static void RegisterLogCallbackThreaded(LogCallback handler) { logMessageReceivedThreaded += handler; }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback h = logMessageReceived;
            if (h != null) h(condition, stackTrace, type);
            h = logMessageReceivedThreaded;
            if (h != null) h(condition, stackTrace, type);
        }

        internal static void ResetEvents()
        {
            logMessageReceived = null;
            logMessageReceivedThreaded = null;
        }

        /// <summary>
        /// This only logs the address, while Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        public static void Quit() { EngineHost.RequestQuit(); }

        /// <summary>
        /// No file is written, unlike Unity, which saves a PNG screenshot.
        /// </summary>
        public static void CaptureScreenshot(string filename) { }
        public static void CaptureScreenshot(string filename, int superSize) { }

        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return SceneManagement.SceneManager.LoadSceneAsync(name); }
    }
}
