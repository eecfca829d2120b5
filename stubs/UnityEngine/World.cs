// Stand-in for the Unity engine's scene graph: object registry, lifecycle calls, on-demand scene content, cloning, destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class World
    {
        internal const int MaxFillDepth = 3;
        const BindingFlags InstanceAll = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static readonly List<Transform> s_Roots = new List<Transform>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

        // While a scene is being built, new components wait: their fields are filled and Awake/OnEnable run once every
        // root object of the scene exists, as when the engine loads a scene.
        static List<Component> s_Deferred;

        internal static void Reset()
        {
            s_Roots.Clear();
            s_Behaviours.Clear();
            s_PendingDestroy.Clear();
            s_Deferred = null;
        }

        internal static void BuildScene(Action build)
        {
            bool outer = s_Deferred == null;
            if (outer) s_Deferred = new List<Component>();
            try
            {
                build();
            }
            finally
            {
                if (outer) FinishDeferred();
            }
        }

        static void FinishDeferred()
        {
            List<Component> all = new List<Component>();
            try
            {
                while (s_Deferred.Count > 0)
                {
                    List<Component> batch = new List<Component>(s_Deferred);
                    s_Deferred.Clear();
                    all.AddRange(batch);
                    foreach (Component c in batch)
                        if (c.IsAlive) Fill(c);
                }
            }
            finally
            {
                s_Deferred = null;
            }
            foreach (Component c in all)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || !mb.IsAlive || !mb.m_GameObject.m_InScene) continue;
                Register(mb);
                Refresh(mb);
            }
        }

        // ---- lifecycle ----

        static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            (Type, string, int) key = (type, name, paramCount);
            MethodInfo m;
            if (s_Methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(InstanceAll))
                {
                    if (mi.Name != name || mi.IsGenericMethodDefinition || mi.GetParameters().Length != paramCount) continue;
                    m = mi;
                    break;
                }
                if (m != null) break;
            }
            s_Methods[key] = m;
            return m;
        }

        static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e, mb);
            }
            catch (Exception e)
            {
                Debug.LogException(e, mb);
            }
            return null;
        }

        // Calls a message method (Awake, Start, Update...) if the script has one; an IEnumerator result runs as a coroutine.
        internal static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 0);
            if (m == null) return;
            IEnumerator r = Invoke(mb, m, null) as IEnumerator;
            if (r != null && mb.IsAlive && mb.gameObject.activeInHierarchy) mb.StartCoroutine(r);
        }

        internal static bool InvokeMessage(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = value != null ? FindMethod(mb.GetType(), name, 1) : null;
            if (m == null) m = FindMethod(mb.GetType(), name, 0);
            if (m == null && value == null) m = FindMethod(mb.GetType(), name, 1);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
            IEnumerator r = Invoke(mb, m, args) as IEnumerator;
            if (r != null && mb.IsAlive && mb.gameObject.activeInHierarchy) mb.StartCoroutine(r);
            return true;
        }

        internal static IEnumerator CallForEnumerator(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, value != null ? 1 : 0) ?? FindMethod(mb.GetType(), name, 1);
            if (m == null) return null;
            object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
            return m.Invoke(mb, args) as IEnumerator;
        }

        // Brings a script's Awake/OnEnable/OnDisable state in line with its object's activity.
        internal static void Refresh(MonoBehaviour mb)
        {
            if (!mb.m_Registered) return;
            bool active = mb.IsAlive && mb.m_GameObject.activeInHierarchy;
            if (active && !mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Call(mb, "Awake");
                active = mb.IsAlive && mb.m_GameObject.activeInHierarchy;
            }
            bool want = active && mb.m_Enabled;
            if (want && !mb.m_Live)
            {
                mb.m_Live = true;
                Call(mb, "OnEnable");
            }
            else if (!want && mb.m_Live)
            {
                mb.m_Live = false;
                Call(mb, "OnDisable");
            }
            if (!active) Coroutines.StopAll(mb);
        }

        internal static void RefreshHierarchy(GameObject go)
        {
            if (go.m_Destroyed) return;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null) Refresh(mb);
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray()) RefreshHierarchy(child.m_GameObject);
        }

        static void Register(MonoBehaviour mb)
        {
            if (mb.m_Registered) return;
            mb.m_Registered = true;
            s_Behaviours.Add(mb);
        }

        internal static void SetInScene(GameObject go, bool inScene)
        {
            go.m_InScene = inScene;
            if (inScene)
                foreach (Component c in go.m_Components)
                    if (c is MonoBehaviour) Register((MonoBehaviour)c);
            foreach (Transform child in go.m_Transform.m_Children) SetInScene(child.m_GameObject, inScene);
        }

        // ---- components ----

        internal static bool CanAdd(Type type)
        {
            return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface
                && !type.ContainsGenericParameters && !typeof(Transform).IsAssignableFrom(type);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return go.m_Transform;
            if (!CanAdd(type))
            {
                Debug.LogError("AddComponent: cannot add " + type);
                return null;
            }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && go.FindComponent(req) == null && CanAdd(req)) AddComponent(go, req);
            // This stub makes no [DisallowMultipleComponent] check, so a second such component is
            // always added, whereas Unity refuses it.
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (s_Deferred != null)
            {
                s_Deferred.Add(c);
                return c;
            }
            Fill(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && go.m_InScene && !go.m_Destroyed)
            {
                Register(mb);
                Refresh(mb);
            }
            return c;
        }

        // ---- filling serialized fields, as a scene or prefab would have set them ----

        static bool IsSerialized(FieldInfo f, bool engineType)
        {
            if (f.IsInitOnly || f.IsLiteral || f.IsStatic || f.Name.IndexOf('<') >= 0) return false;
            if (f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            bool marked = f.IsDefined(typeof(SerializeField), false);
            if (engineType) return marked;
            return (f.IsPublic || marked) && IsSerializableType(f.FieldType);
        }

        // The field types the engine's serializer keeps: primitives, enums, strings, engine structs and objects,
        // [Serializable] types, and arrays or lists of these.
        static bool IsSerializableType(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableElement(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableElement(t.GetGenericArguments()[0]);
            return IsSerializableElement(t);
        }

        static bool IsSerializableElement(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray || t.IsInterface || t.IsAbstract && !typeof(UnityEventBase).IsAssignableFrom(t) || t.IsGenericType && !typeof(UnityEventBase).IsAssignableFrom(t)) return false;
            if (t.IsValueType && IsEngineType(t)) return true;
            return t.IsDefined(typeof(SerializableAttribute), false) && (t.Namespace == null || IsEngineType(t));
        }

        static string ChildName(string fieldName)
        {
            if (fieldName.StartsWith("m_") && fieldName.Length > 2) return fieldName.Substring(2);
            return fieldName.TrimStart('_');
        }

        static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

        internal static void Fill(Component c)
        {
            int depth = c.m_GameObject.m_FillDepth;
            if (depth > MaxFillDepth) return;
            for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(InstanceAll))
                {
                    if (!IsSerialized(f, engine) || f.GetValue(c) != null) continue;
                    object v;
                    try
                    {
                        v = MakeValue(f.FieldType, ChildName(f.Name), c, depth, engine);
                    }
                    catch (Exception e)
                    {
                        Debug.LogWarning("could not fill " + t.Name + "." + f.Name + ": " + e.Message);
                        continue;
                    }
                    if (v != null) f.SetValue(c, v);
                }
            }
        }

        static object MakeValue(Type type, string name, Component owner, int depth, bool engine)
        {
            if (typeof(Object).IsAssignableFrom(type)) return MakeObject(type, name, owner, depth);
            if (type == typeof(string)) return engine ? null : "";
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            if (typeof(UnityEventBase).IsAssignableFrom(type)) return type.IsAbstract || type.ContainsGenericParameters ? null : Activator.CreateInstance(type);
            if (!engine && type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false)
                && type.Namespace == null && type.GetConstructor(Type.EmptyTypes) != null && depth <= MaxFillDepth)
            {
                object o = Activator.CreateInstance(type);
                FillPlain(o, depth + 1);
                return o;
            }
            return null;
        }

        static void FillPlain(object o, int depth)
        {
            if (depth > MaxFillDepth) return;
            foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!IsSerialized(f, false) || f.GetValue(o) != null || typeof(Object).IsAssignableFrom(f.FieldType) || f.FieldType == o.GetType()) continue;
                object v = MakeValue(f.FieldType, f.Name, null, depth, false);
                if (v != null) f.SetValue(o, v);
            }
        }

        static Object MakeObject(Type type, string name, Component owner, int depth)
        {
            if (owner == null || type == owner.GetType()) return null;
            bool prefab = name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0;
            if (type == typeof(GameObject)) return prefab ? NewTemplate(name, depth + 1) : FieldChild(owner, name, depth);
            if (typeof(Transform).IsAssignableFrom(type)) return FieldChild(owner, name, depth).m_Transform;
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (!CanAdd(type)) return null;
                Object single = SingletonOf(type);
                if (single != null) return single;
                // A game script's own panel or screen starts hidden, as the game shows it when needed.
                GameObject holder = prefab ? NewTemplate(name, depth + 1) : FieldChild(owner, name, depth, !IsEngineType(type));
                return holder.GetComponent(type);
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type))
                return type.IsAbstract ? null : ScriptableObject.CreateInstance(type);
            if (type.IsAbstract || type == typeof(Object)) return null;
            Object o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        // A script kept as a single instance in a static field of its own type (e.g. "instance") is shared, not
        // duplicated: the field gets that instance, or the one already in the scene.
        static Object SingletonOf(Type type)
        {
            if (IsEngineType(type)) return null;
            bool singleton = false;
            for (Type t = type; t != null && !IsEngineType(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.FieldType != type || t.ContainsGenericParameters) continue;
                    singleton = true;
                    Object o = f.GetValue(null) as Object;
                    if (o != null) return o;
                }
            }
            if (!singleton) return null;
            foreach (Object o in FindAll(type, true)) return o;
            return null;
        }

        static GameObject FieldChild(Component owner, string name, int depth) { return FieldChild(owner, name, depth, false); }

        static GameObject FieldChild(Component owner, string name, int depth, bool hidden)
        {
            Transform parent = owner.m_GameObject.m_Transform;
            foreach (Transform t in parent.m_Children)
                if (t.m_GameObject.name == name && !t.m_Destroyed) return t.m_GameObject;
            GameObject go = CreateObject(name, parent, owner.m_GameObject.m_InScene);
            go.m_FillDepth = depth + 1;
            if (hidden) go.m_ActiveSelf = false;
            return go;
        }

        internal static GameObject NewTemplate(string name, int depth)
        {
            GameObject go = CreateObject(name, null, false);
            go.m_FillDepth = depth;
            return go;
        }

        // ---- objects and paths ----

        internal static GameObject CreateObject(string name, Transform parent, bool inScene)
        {
            GameObject go = new GameObject(name, false);
            go.m_InScene = inScene;
            if (parent != null)
            {
                go.m_Transform.m_Parent = parent;
                parent.m_Children.Add(go.m_Transform);
                go.m_FillDepth = parent.m_GameObject.m_FillDepth;
            }
            else if (inScene)
            {
                s_Roots.Add(go.m_Transform);
            }
            return go;
        }

        internal static Transform CreateChild(Transform parent, string name)
        {
            return CreateObject(name, parent, parent.m_GameObject.m_InScene).m_Transform;
        }

        static string[] SplitPath(string path) { return path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries); }

        static Transform ChildNamed(Transform parent, string name, bool preferActive)
        {
            Transform first = null;
            foreach (Transform t in parent.m_Children)
            {
                if (t.m_Destroyed || t.m_GameObject.name != name) continue;
                if (!preferActive || t.m_GameObject.m_ActiveSelf) return t;
                if (first == null) first = t;
            }
            return first;
        }

        static Transform RootNamed(string name)
        {
            Transform first = null;
            foreach (Transform t in s_Roots)
            {
                if (t.m_Destroyed || t.m_GameObject.name != name) continue;
                if (t.m_GameObject.m_ActiveSelf) return t;
                if (first == null) first = t;
            }
            return first;
        }

        // Transform.Find: follows the path below 'from', making what is missing.
        internal static Transform FindOrCreate(Transform from, string path)
        {
            if (path == null) return null;
            // Unity's Transform.Find returns null when a name on the path is absent, but here each
            // absent segment is created, so a non-null path never yields null.
            Transform t = from;
            foreach (string part in SplitPath(path))
            {
                if (part == "..") { t = t.m_Parent ?? t; continue; }
                t = ChildNamed(t, part, false) ?? CreateChild(t, part);
            }
            return t;
        }

        // GameObject.Find: a name anywhere in the scene, or a path from a root; what is missing is made.
        internal static GameObject FindOrCreate(string path)
        {
            // Unity's GameObject.Find returns null for a name it cannot find, but this stub builds
            // the missing objects from a root, so a non-empty path always gives an object.
            if (string.IsNullOrEmpty(path)) return null;
            string[] parts = SplitPath(path);
            if (parts.Length == 0) return null;
            if (!path.StartsWith("/"))
            {
                GameObject found = Lookup(path, false);
                if (found != null) return found;
            }
            Transform root = RootNamed(parts[0]);
            if (root == null) root = CreateObject(parts[0], null, true).m_Transform;
            return FindOrCreate(root, string.Join("/", parts, 1, parts.Length - 1)).m_GameObject;
        }

        // Path lookup that makes nothing: a path from a root, else the first object whose path ends with it.
        internal static GameObject Lookup(string path, bool fromRootOnly)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string[] parts = SplitPath(path);
            if (parts.Length == 0) return null;
            Transform t = RootNamed(parts[0]);
            for (int i = 1; t != null && i < parts.Length; i++) t = ChildNamed(t, parts[i], true);
            if (t != null) return t.m_GameObject;
            if (fromRootOnly || path.StartsWith("/")) return null;
            // Unity's GameObject.Find never returns an inactive object, but this stub returns the
            // first inactive match when no active one exists.
            GameObject inactive = null;
            foreach (GameObject go in AllObjects(true))
            {
                if (!PathEndsWith(go, parts)) continue;
                if (go.activeInHierarchy) return go;
                if (inactive == null) inactive = go;
            }
            return inactive;
        }

        static bool PathEndsWith(GameObject go, string[] parts)
        {
            Transform t = go.m_Transform;
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if (t == null || t.m_GameObject.name != parts[i]) return false;
                t = t.m_Parent;
            }
            return true;
        }

        internal static string PathOf(GameObject go)
        {
            string p = go.name;
            for (Transform t = go.m_Transform.m_Parent; t != null; t = t.m_Parent) p = t.m_GameObject.name + "/" + p;
            return p;
        }

        internal static IEnumerable<GameObject> AllObjects(bool includeInactive)
        {
            foreach (Transform r in s_Roots.ToArray())
                foreach (GameObject go in Walk(r.m_GameObject, includeInactive))
                    yield return go;
        }

        static IEnumerable<GameObject> Walk(GameObject go, bool includeInactive)
        {
            if (go.m_Destroyed || (!includeInactive && !go.m_ActiveSelf)) yield break;
            yield return go;
            foreach (Transform c in go.m_Transform.m_Children.ToArray())
                foreach (GameObject g in Walk(c.m_GameObject, includeInactive))
                    yield return g;
        }

        internal static IEnumerable<Object> FindAll(Type type, bool includeInactive)
        {
            foreach (GameObject go in AllObjects(includeInactive))
            {
                if (type.IsInstanceOfType(go)) { yield return go; continue; }
                foreach (Component c in go.m_Components.ToArray())
                    if (c.IsAlive && type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static IEnumerable<Component> ComponentsInChildren(GameObject go, Type type, bool includeInactive)
        {
            if (!includeInactive)
                for (Transform t = go.m_Transform; t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf) yield break;
            foreach (GameObject g in Walk(go, includeInactive))
                foreach (Component c in g.m_Components.ToArray())
                    if (c.IsAlive && type.IsInstanceOfType(c)) yield return c;
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (ReferenceEquals(original, null) || !original.IsAlive)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject;
            if (src == null && original is Component) src = ((Component)original).m_GameObject;
            if (src == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            if (ReferenceEquals(parent, null) || parent.m_Destroyed) parent = null;
            bool inScene = parent == null || parent.m_GameObject.m_InScene;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
            GameObject clone = CloneTree(src, null, map);
            clone.name = src.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> kv in map)
                if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map);
            Transform ct = clone.m_Transform;
            if (parent != null)
            {
                ct.m_Parent = parent;
                parent.m_Children.Add(ct);
                if (worldPositionStays) ct.m_LocalPosition = src.m_Transform.position - parent.position;
            }
            else
            {
                if (inScene) s_Roots.Add(ct);
                ct.m_LocalPosition = src.m_Transform.position;
            }
            if (position.HasValue) ct.position = position.Value;
            if (rotation.HasValue) ct.rotation = rotation.Value;
            SetInScene(clone, inScene);
            if (inScene) RefreshHierarchy(clone);
            return original is Component ? map[original] : clone;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, false);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            go.m_FillDepth = src.m_FillDepth;
            map[src] = go;
            Transform st = src.m_Transform, t = go.m_Transform;
            CopyEngineFields(st, t, typeof(Transform));
            t.m_LocalPosition = st.m_LocalPosition;
            t.m_LocalRotation = st.m_LocalRotation;
            t.m_LocalScale = st.m_LocalScale;
            map[st] = t;
            if (parent != null)
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
            }
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || !c.IsAlive) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_GameObject = go;
                Behaviour sb = c as Behaviour;
                if (sb != null) ((Behaviour)n).m_Enabled = sb.m_Enabled;
                go.m_Components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in st.m_Children)
                if (!child.m_Destroyed) CloneTree(child.m_GameObject, t, map);
            return go;
        }

        static void CopyEngineFields(object src, object dst, Type stopAt)
        {
            for (Type t = src.GetType(); t != null && t != stopAt; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(InstanceAll))
                    if (!f.IsInitOnly) f.SetValue(dst, f.GetValue(src));
        }

        static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(InstanceAll))
                {
                    if (f.IsInitOnly || f.IsLiteral) continue;
                    if (!engine && !IsSerialized(f, false)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
                }
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            Object o = v as Object;
            if (o != null)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            // Unity copies an event's persistent listeners into the clone, but here the clone gets
            // a new event with no listeners.
            if (v is UnityEventBase) return Activator.CreateInstance(v.GetType());
            Type type = v.GetType();
            if (type.IsArray)
            {
                Array a = (Array)v;
                Array n = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return n;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(type);
                foreach (object e in (IList)v) n.Add(CopyValue(e, map, depth + 1));
                return n;
            }
            if (depth < 8 && type.IsClass && type.Namespace == null && type.IsDefined(typeof(SerializableAttribute), false)
                && type.GetConstructor(Type.EmptyTypes) != null)
            {
                object n = Activator.CreateInstance(type);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (IsSerialized(f, false)) f.SetValue(n, CopyValue(f.GetValue(v), map, depth + 1));
                return n;
            }
            return v;
        }

        sealed class ReferenceComparer : IEqualityComparer<Object>
        {
            internal static readonly ReferenceComparer Instance = new ReferenceComparer();
            public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
        }

        // ---- Destroy ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void ProcessDestroys()
        {
            if (s_PendingDestroy.Count == 0) return;
            List<KeyValuePair<Object, float>> due = s_PendingDestroy.FindAll(p => p.Value <= Time.time + 1e-5f);
            s_PendingDestroy.RemoveAll(p => p.Value <= Time.time + 1e-5f);
            foreach (KeyValuePair<Object, float> p in due)
                if (p.Key.IsAlive) DestroyNow(p.Key);
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                if (go.m_Destroyed) return;
                DisableTree(go);
                DestroyTree(go);
                Transform t = go.m_Transform;
                if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
                else s_Roots.Remove(t);
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                // Unity refuses to destroy a Transform component and logs an error, but this stub
                // destroys the whole GameObject instead.
                if (c is Transform) { DestroyNow(c.m_GameObject); return; }
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null) EndBehaviour(mb);
                c.m_GameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
                return;
            }
            obj.m_Destroyed = true;
        }

        static void DisableTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.m_Live)
                {
                    mb.m_Live = false;
                    Call(mb, "OnDisable");
                }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray()) DisableTree(child.m_GameObject);
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null) EndBehaviour(mb);
                c.m_Destroyed = true;
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray()) DestroyTree(child.m_GameObject);
            go.m_Destroyed = true;
        }

        static void EndBehaviour(MonoBehaviour mb)
        {
            if (mb.m_Destroyed) return;
            if (mb.m_Live)
            {
                mb.m_Live = false;
                Call(mb, "OnDisable");
            }
            if (mb.m_Awoken) Call(mb, "OnDestroy");
            Coroutines.OwnerDestroyed(mb);
            mb.m_Destroyed = true;
            if (mb.m_Registered)
            {
                mb.m_Registered = false;
                s_Behaviours.Remove(mb);
            }
        }
    }
}
