// Stand-in for the Unity engine's GameObject (headless; scene content is made on demand).
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_InScene;
        internal bool m_DontDestroy;
        internal int m_FillDepth;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            m_InScene = inScene;
            // Every object gets a RectTransform here; in Unity a new GameObject has a plain
            // Transform.
            m_Transform = new RectTransform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (inScene) World.s_Roots.Add(m_Transform);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_Transform; } }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public bool isStatic { get; set; }
        /// <summary>
        /// Any value is kept here; Unity accepts only layers 0 to 31 and logs an error otherwise.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Always the active scene here; Unity returns the scene the object belongs to.
        /// </summary>
        public Scene scene { get { return SceneManager.GetActiveScene(); } }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_InScene || m_Destroyed) return false;
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                return true;
            }
        }

        public string tag
        {
            get { return m_Tag; }
            // Any tag is accepted here, while Unity throws a UnityException for a tag that is not
            // defined.
            set { m_Tag = value ?? "Untagged"; }
        }

        public bool CompareTag(string tag) { return m_Tag == tag; }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            World.RefreshHierarchy(this);
        }

        /// <summary>
        /// Only this object changes here; Unity also sets the active state of every descendant.
        /// </summary>
        public void SetActiveRecursively(bool state) { SetActive(state); }

        // Components

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType) { return World.AddComponent(this, componentType); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            Component c = FindComponent(type);
            // Unity returns null when no such component exists; this stub adds one whenever
            // World.CanAdd allows the type.
            if (c == null && World.CanAdd(type)) c = AddComponent(type);
            return c;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components)
                if (c.IsAlive && c.GetType().Name == type) return c;
            return null;
        }

        internal Component FindComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (c.IsAlive && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = (T)(object)FindComponent(typeof(T));
            return component != null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_Components)
                if (c.IsAlive && c is T) list.Add((T)(object)c);
            return list.ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> list = new List<Component>();
            foreach (Component c in m_Components)
                if (c.IsAlive && type.IsInstanceOfType(c)) list.Add(c);
            return list.ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponents<T>());
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            foreach (Component c in World.ComponentsInChildren(this, type, includeInactive)) return c;
            // Scene content made on demand: a component the hidden hierarchy already holds is the
            // one the scene would have, so it is found rather than added a second time.
            foreach (Component c in World.ComponentsInChildren(this, type, true)) return c;
            // Falling back to inactive objects and then adding the component differs from Unity,
            // which returns null.
            if (World.CanAdd(type)) return AddComponent(type);
            return null;
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            foreach (Component c in World.ComponentsInChildren(this, typeof(T), includeInactive)) list.Add((T)(object)c);
            return list.ToArray();
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
        {
            result.Clear();
            result.AddRange(GetComponentsInChildren<T>(includeInactive));
        }

        public void GetComponentsInChildren<T>(List<T> result) { GetComponentsInChildren(false, result); }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                Component c = t.m_GameObject.FindComponent(type);
                if (c != null) return c;
            }
            // Inactive objects are searched and a missing component is added here; by default
            // Unity skips inactive objects and returns null.
            if (World.CanAdd(type)) return AddComponent(type);
            return null;
        }

        public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
                if (includeInactive || t.m_GameObject.activeInHierarchy)
                    list.AddRange(t.m_GameObject.GetComponents<T>());
            return list.ToArray();
        }

        // Messages

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool found = false;
            foreach (Component c in m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.IsAlive && World.InvokeMessage(mb, methodName, value)) found = true;
            }
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
            foreach (Transform child in m_Transform.m_Children.ToArray())
                child.m_GameObject.BroadcastMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
        }

        public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
                t.m_GameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
        }

        // Finding

        public static GameObject Find(string name) { return World.FindOrCreate(name); }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        /// <summary>
        /// A tag that is not defined gives null here, and FindGameObjectsWithTag gives an empty
        /// array; Unity throws a UnityException.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in World.AllObjects(false))
                if (go.m_Tag == tag) return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in World.AllObjects(false))
                if (go.m_Tag == tag) list.Add(go);
            return list.ToArray();
        }
    }
}
