// Stand-in for the Unity engine's 2D physics queries: no simulation; a raycast hits only the object the host's pointer is over.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        /// <summary>
        /// The point is ignored: this is true only while the host's pointer is over this object.
        /// </summary>
        public bool OverlapPoint(Vector2 point) { return Input.s_Over == gameObject; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }

    public struct RaycastHit2D
    {
        internal Collider2D m_Collider;

        public Vector2 point { get; set; }
        public Vector2 normal { get; set; }
        public float distance { get; set; }
        public Collider2D collider { get { return m_Collider; } }
        public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }

        public static implicit operator bool(RaycastHit2D hit) { return hit.m_Collider != null; }
    }

    public static class Physics2D
    {
        // The hit is the object under the host's pointer, through its 2D collider (one is added if it has none).
        static RaycastHit2D PointerHit()
        {
            GameObject over = Input.s_Over;
            if (over == null || !over.activeInHierarchy) return new RaycastHit2D();
            Collider2D c = (Collider2D)over.FindComponent(typeof(Collider2D)) ?? over.AddComponent<BoxCollider2D>();
            return new RaycastHit2D { m_Collider = c, point = over.transform.position, normal = Vector2.up };
        }

        static RaycastHit2D[] PointerHits()
        {
            RaycastHit2D h = PointerHit();
            return h ? new[] { h } : new RaycastHit2D[0];
        }

        /// <summary>
        /// Every query here ignores origin, direction, distance and layer mask, whereas Unity casts
        /// along the ray and reports the real contact point, not the object's position.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return PointerHit(); }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return PointerHit(); }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) { return PointerHit(); }
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) { return PointerHits(); }
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance) { return PointerHits(); }
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask) { return PointerHits(); }
        public static RaycastHit2D GetRayIntersection(Ray ray) { return PointerHit(); }
        public static RaycastHit2D GetRayIntersection(Ray ray, float distance) { return PointerHit(); }
        public static RaycastHit2D[] GetRayIntersectionAll(Ray ray) { return PointerHits(); }
        public static RaycastHit2D[] GetRayIntersectionAll(Ray ray, float distance) { return PointerHits(); }
        public static RaycastHit2D[] GetRayIntersectionAll(Ray ray, float distance, int layerMask) { return PointerHits(); }
        public static Collider2D OverlapPoint(Vector2 point) { return PointerHit().collider; }
    }
}
