// Stand-in for the Unity engine's scene management: scenes are built by code registered under their names.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        internal string m_Name;
        internal int m_Index;

        public string name { get { return m_Name ?? ""; } }
        /// <summary>
        /// The path is built from the name alone, not read from the project as in Unity.
        /// </summary>
        public string path { get { return "Assets/Scenes/" + name + ".unity"; } }
        public int buildIndex { get { return m_Index; } }
        public bool isLoaded { get { return m_Name != null; } }
        public bool IsValid() { return m_Name != null; }
        /// <summary>
        /// Every live root in the world counts, including objects kept across loads, which Unity
        /// places in a separate scene.
        /// </summary>
        public int rootCount { get { return World.s_Roots.Count; } }

        public GameObject[] GetRootGameObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (Transform t in World.s_Roots) if (!t.m_Destroyed) list.Add(t.m_GameObject);
            return list.ToArray();
        }

        public static bool operator ==(Scene a, Scene b) { return a.m_Name == b.m_Name; }
        public static bool operator !=(Scene a, Scene b) { return a.m_Name != b.m_Name; }
        public override bool Equals(object o) { return o is Scene && (Scene)o == this; }
        public override int GetHashCode() { return name.GetHashCode(); }
    }

    public static class SceneManager
    {
        sealed class SceneLoad : AsyncOperation
        {
            internal bool m_Loaded;
            internal override bool Ready { get { return m_Loaded; } }
        }

        static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
        static readonly List<string> s_Order = new List<string>();
        static Scene s_Active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        /// <summary>
        /// Additive loads never raise this above 1, unlike Unity, which counts each loaded scene.
        /// </summary>
        public static int sceneCount { get { return s_Active.IsValid() ? 1 : 0; } }
        public static int sceneCountInBuildSettings { get { return s_Order.Count; } }

        // Host API: the start registers each scene's builder, which creates the scene's root objects and their scripts.
        public static void RegisterScene(string name, Action build)
        {
            if (!s_Builders.ContainsKey(name)) s_Order.Add(name);
            s_Builders[name] = build;
        }

        public static Scene GetActiveScene() { return s_Active; }
        /// <summary>
        /// Any scene is accepted and true is always returned, where Unity returns false for a scene
        /// that is not loaded.
        /// </summary>
        public static bool SetActiveScene(Scene scene) { s_Active = scene; return true; }
        public static Scene GetSceneByName(string name) { return s_Active.name == name ? s_Active : new Scene(); }
        /// <summary>
        /// The index is ignored and the active scene is always returned.
        /// </summary>
        public static Scene GetSceneAt(int index) { return s_Active; }

        static string NameOf(int buildIndex)
        {
            return buildIndex >= 0 && buildIndex < s_Order.Count ? s_Order[buildIndex] : null;
        }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(NameOf(sceneBuildIndex), LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { LoadScene(NameOf(sceneBuildIndex), mode); }

        // As in the engine, the scene is swapped at the end of the current frame.
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Loop.s_EndOfFrameActions.Add(() => Build(sceneName, mode));
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(NameOf(sceneBuildIndex), LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { return LoadSceneAsync(NameOf(sceneBuildIndex), mode); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            SceneLoad op = new SceneLoad();
            op.Track();
            Action step = null;
            step = () =>
            {
                if (!op.allowSceneActivation)
                {
                    Loop.s_EndOfFrameActions.Add(step);
                    return;
                }
                Build(sceneName, mode);
                op.m_Loaded = true;
            };
            Loop.s_EndOfFrameActions.Add(step);
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            // No scene is unloaded: the operation is only marked finished.
            SceneLoad op = new SceneLoad { m_Loaded = true };
            return op;
        }

        // Loads a scene at once (the host's start, and the end-of-frame step of LoadScene).
        internal static void Build(string sceneName, LoadSceneMode mode)
        {
            Action build;
            if (sceneName == null || !s_Builders.TryGetValue(sceneName, out build))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            Scene old = s_Active;
            if (mode == LoadSceneMode.Single)
            {
                foreach (Transform root in World.s_Roots.ToArray())
                    if (!root.m_Destroyed && !root.m_GameObject.m_DontDestroy) World.DestroyNow(root.m_GameObject);
                if (old.IsValid() && sceneUnloaded != null) sceneUnloaded(old);
            }
            Scene scene = new Scene { m_Name = sceneName, m_Index = s_Order.IndexOf(sceneName) };
            if (mode == LoadSceneMode.Single)
            {
                s_Active = scene;
                Time.s_LevelLoadTime = Time.s_Time;
            }
            try
            {
                World.BuildScene(build);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            if (sceneLoaded != null) sceneLoaded(scene, mode);
            if (mode == LoadSceneMode.Single && activeSceneChanged != null) activeSceneChanged(old, scene);
        }

        internal static void Reset()
        {
            s_Active = new Scene();
            sceneLoaded = null;
            sceneUnloaded = null;
            activeSceneChanged = null;
        }
    }
}
