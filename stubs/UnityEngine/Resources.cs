// Stand-in for the Unity engine's Resources: text assets are the real files under Resources; prefabs are empty templates, other assets blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class ResourceRequest : AsyncOperation
    {
        readonly int m_StartFrame;
        readonly Object m_Asset;

        internal ResourceRequest(Object asset)
        {
            m_Asset = asset;
            m_StartFrame = Time.frameCount;
            Track();
        }

        /// <summary>
        /// The asset becomes readable only on a later frame, and reading it before then gives null,
        /// unlike Unity, where reading asset before isDone finishes the load at once.
        /// </summary>
        internal override bool Ready { get { return Time.frameCount > m_StartFrame; } }

        public Object asset { get { return isDone ? m_Asset : null; } }
    }

    public static class Resources
    {
        static readonly string[] s_TextExtensions = { ".txt", ".json", ".csv", ".bytes", ".xml", ".html", ".htm", ".yaml", ".md" };
        static readonly Dictionary<string, GameObject> s_Templates = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();
        static string s_Root;
        static string s_RootSetting;

        // The folder of the game's resources: GAME_RESOURCES_PATH, else the "Resources" folder found upward from the
        // current directory or from the program's directory.
        internal static string ResourcesRoot
        {
            get
            {
                string setting = Environment.GetEnvironmentVariable("GAME_RESOURCES_PATH");
                if (s_Root != null && setting == s_RootSetting) return s_Root;
                s_RootSetting = setting;
                s_Root = !string.IsNullOrEmpty(setting) ? setting : SearchUp(Directory.GetCurrentDirectory()) ?? SearchUp(AppContext.BaseDirectory);
                return s_Root;
            }
        }

        static string SearchUp(string dir)
        {
            for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
            {
                string candidate = Path.Combine(d.FullName, "Resources");
                if (Directory.Exists(candidate)) return candidate;
            }
            return null;
        }

        static string FindFile(string path)
        {
            string root = ResourcesRoot;
            if (root == null || string.IsNullOrEmpty(path)) return null;
            string basePath = Path.Combine(root, path.Replace('\\', '/').TrimStart('/'));
            foreach (string ext in s_TextExtensions)
                if (File.Exists(basePath + ext)) return basePath + ext;
            string dir = Path.GetDirectoryName(basePath);
            if (Directory.Exists(dir))
            {
                string name = Path.GetFileName(basePath);
                foreach (string f in Directory.GetFiles(dir, name + ".*"))
                    if (Path.GetFileNameWithoutExtension(f) == name) return f;
            }
            return null;
        }

        static string LastSegment(string path)
        {
            string p = (path ?? "").Replace('\\', '/').TrimEnd('/');
            int i = p.LastIndexOf('/');
            return i >= 0 ? p.Substring(i + 1) : p;
        }

        static GameObject Template(string path)
        {
            GameObject t;
            if (s_Templates.TryGetValue(path, out t) && t != null) return t;
            t = World.NewTemplate(LastSegment(path), 0);
            s_Templates[path] = t;
            return t;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            Type type = systemTypeInstance ?? typeof(Object);
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string file = FindFile(path);
                if (file != null) return new TextAsset(File.ReadAllBytes(file)) { name = LastSegment(path) };
                if (type == typeof(TextAsset)) return null;
            }
            // Loading as GameObject or Object with no matching text file gives an empty cached
            // template rather than null, unlike Unity, which returns null for a path with no
            // asset.
            if (type == typeof(GameObject) || type == typeof(Object)) return Template(path);
            if (typeof(Component).IsAssignableFrom(type))
                return World.CanAdd(type) ? Template(path).GetComponent(type) : Template(path).FindComponent(type);
            if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
            string key = type.FullName + ":" + path;
            Object asset;
            if (s_Assets.TryGetValue(key, out asset)) return asset;
            // Any other concrete Object type gets a blank instance, cached under type and path,
            // where Unity would return null for a missing asset.
            asset = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : (Object)Activator.CreateInstance(type, true);
            asset.name = LastSegment(path);
            s_Assets[key] = asset;
            return asset;
        }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in LoadAll(path, typeof(T))) list.Add((T)o);
            return list.ToArray();
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            List<Object> list = new List<Object>();
            string root = ResourcesRoot;
            // Only TextAsset or Object requests load anything, and every file in the folder
            // becomes a TextAsset, so other asset types always give an empty array, unlike Unity.
            if (root == null || (systemTypeInstance != typeof(TextAsset) && systemTypeInstance != typeof(Object))) return list.ToArray();
            string dir = Path.Combine(root, (path ?? "").Replace('\\', '/').TrimStart('/'));
            if (!Directory.Exists(dir)) return list.ToArray();
            string[] files = Directory.GetFiles(dir);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string f in files)
                list.Add(new TextAsset(File.ReadAllBytes(f)) { name = Path.GetFileNameWithoutExtension(f) });
            return list.ToArray();
        }

        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
        public static ResourceRequest LoadAsync(string path, Type type) { return new ResourceRequest(Load(path, type)); }

        /// <summary>
        /// Nothing is unloaded here, unlike Unity, where UnloadAsset frees the given asset from
        /// memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }

        /// <summary>
        /// Nothing is freed here, unlike Unity, where UnloadUnusedAssets frees loaded assets that
        /// nothing still references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            return op;
        }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in World.FindAll(typeof(T), true)) list.Add((T)o);
            return list.ToArray();
        }

        public static Object[] FindObjectsOfTypeAll(Type type) { return new List<Object>(World.FindAll(type, true)).ToArray(); }

        internal static void Reset()
        {
            s_Templates.Clear();
            s_Assets.Clear();
        }
    }
}
