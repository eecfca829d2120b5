// Stand-in for the Unity engine's Transform and RectTransform (stored values, parent offsets only).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World,
        Self
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;

        internal Transform() { }

        public bool hasChanged { get; set; }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == this) return;
            for (Transform t = p; t != null; t = t.m_Parent) if (t == this) return;
            if (ReferenceEquals(p, null) || p.m_Destroyed) p = null;
            Vector3 world = position;
            Quaternion worldRot = rotation;
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            else World.s_Roots.Remove(this);
            m_Parent = p;
            bool inScene = p != null ? p.m_GameObject.m_InScene : m_GameObject.m_InScene;
            if (p != null) p.m_Children.Add(this);
            else if (inScene) World.s_Roots.Add(this);
            if (worldPositionStays)
            {
                position = world;
                rotation = worldRot;
            }
            World.SetInScene(m_GameObject, inScene);
            World.RefreshHierarchy(m_GameObject);
            hasChanged = true;
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.m_Parent != null) t = t.m_Parent;
                return t;
            }
        }

        public int childCount { get { return m_Children.Count; } }

        public Transform GetChild(int index)
        {
            if (index < 0) throw new UnityException("Transform child out of bounds");
            // Unity throws for any index at or past childCount. This stub instead keeps creating
            // children through World.CreateChild, named "Child" plus the current count, until the
            // index exists, so a non-negative index never fails.
            while (m_Children.Count <= index)
                World.CreateChild(this, "Child" + m_Children.Count);
            return m_Children[index];
        }

        public Transform Find(string n) { return World.FindOrCreate(this, n); }
        public Transform FindChild(string n) { return Find(n); }

        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.m_Parent) if (t == p) return true;
            return false;
        }

        public void DetachChildren()
        {
            foreach (Transform c in m_Children.ToArray()) c.SetParent(null);
        }

        public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }

        public int GetSiblingIndex()
        {
            return m_Parent != null ? m_Parent.m_Children.IndexOf(this) : World.s_Roots.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            List<Transform> list = m_Parent != null ? m_Parent.m_Children : World.s_Roots;
            if (!list.Remove(this)) return;
            if (index < 0) index = 0;
            if (index > list.Count) index = list.Count;
            list.Insert(index, this);
        }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        // Positions: a child's world position is its parent's plus its own (no rotation or scale applied).

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; hasChanged = true; }
        }

        public Vector3 position
        {
            get { return m_Parent != null ? m_Parent.position + m_LocalPosition : m_LocalPosition; }
            set { localPosition = m_Parent != null ? value - m_Parent.position : value; }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value; hasChanged = true; }
        }

        public Quaternion rotation
        {
            get { return m_Parent != null ? m_Parent.rotation * m_LocalRotation : m_LocalRotation; }
            set { localRotation = m_Parent != null ? Quaternion.Inverse(m_Parent.rotation) * value : value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return m_LocalRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; hasChanged = true; }
        }

        public Vector3 lossyScale
        {
            get { return m_Parent != null ? Vector3.Scale(m_Parent.lossyScale, m_LocalScale) : m_LocalScale; }
        }

        public Vector3 right { get { return rotation * Vector3.right; } }
        /// <summary>
        /// Unity turns the transform so its up axis points along the value. This stub looks along
        /// (value.y, -value.x, 0), so value.z is dropped.
        /// </summary>
        public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.LookRotation(new Vector3(value.y, -value.x, 0f)); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

        public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.Euler(eulers);
            else rotation = Quaternion.Euler(eulers) * rotation;
        }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }

        public void LookAt(Transform target) { if (target != null) LookAt(target.position); }
        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }

        /// <summary>
        /// Unity also applies the transform's rotation and scale to points and vectors. Here points
        /// only have the world position added or subtracted, and TransformVector and
        /// InverseTransformVector return their argument unchanged.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) { return position + p; }
        public Vector3 InverseTransformPoint(Vector3 p) { return p - position; }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }
        public Vector3 TransformVector(Vector3 v) { return v; }
        public Vector3 InverseTransformVector(Vector3 v) { return v; }
    }

    public sealed class RectTransform : Transform
    {
        public enum Edge
        {
            Left,
            Right,
            Top,
            Bottom
        }

        public enum Axis
        {
            Horizontal,
            Vertical
        }

        Vector2 m_SizeDelta = new Vector2(100f, 100f);
        Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get { return new Vector2(m_LocalPosition.x, m_LocalPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, m_LocalPosition.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { return m_LocalPosition; }
            set { localPosition = value; }
        }

        public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
        public Vector2 anchorMin { get { return m_AnchorMin; } set { m_AnchorMin = value; } }
        public Vector2 anchorMax { get { return m_AnchorMax; } set { m_AnchorMax = value; } }
        public Vector2 pivot { get { return m_Pivot; } set { m_Pivot = value; } }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot); }
            set
            {
                Vector2 d = value - offsetMin;
                m_SizeDelta -= d;
                anchoredPosition += Vector2.Scale(d, Vector2.one - m_Pivot);
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot); }
            set
            {
                Vector2 d = value - offsetMax;
                m_SizeDelta += d;
                anchoredPosition += Vector2.Scale(d, m_Pivot);
            }
        }

        public Rect rect
        {
            // Unity's rect also grows with the parent's size times the anchor spread. Here the
            // size is always sizeDelta, centred on the pivot, so pivot (0.5, 0.5) and size (100,
            // 100) give (-50, -50, 100, 100).
            get { return new Rect(-m_Pivot.x * m_SizeDelta.x, -m_Pivot.y * m_SizeDelta.y, m_SizeDelta.x, m_SizeDelta.y); }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal) m_SizeDelta.x = size;
            else m_SizeDelta.y = size;
        }

        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            // Unity also moves the anchors to the given edge and places the rect at the inset.
            // Here inset is ignored and only the size on that edge's axis changes.
            SetSizeWithCurrentAnchors(edge == Edge.Left || edge == Edge.Right ? Axis.Horizontal : Axis.Vertical, size);
        }

        public void GetLocalCorners(Vector3[] fourCornersArray)
        {
            Rect r = rect;
            fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
            fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
            fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
            fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
        }

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            GetLocalCorners(fourCornersArray);
            // The corners are shifted by the world position only, while Unity applies the
            // hierarchy's full rotation and scale.
            Vector3 p = position;
            for (int i = 0; i < 4; i++) fourCornersArray[i] += p;
        }

        public void ForceUpdateRectTransforms() { }
    }
}
