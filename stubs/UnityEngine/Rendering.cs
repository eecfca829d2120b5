// Stand-in for the Unity engine's renderers (sprites, 3D text): plain state, nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        public Material material { get; set; }
        public Material sharedMaterial { get { return material; } set { material = value; } }

        // A renderer made on demand has two blank material slots, so that code replacing one of them finds it.
        Material[] m_Materials = { new Material(), new Material() };

        public Material[] materials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value != null ? (Material[])value.Clone() : new Material[0]; }
        }

        public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class TextMesh : Component
    {
        string m_Text = "";

        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public Font font { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public TextAnchor anchor { get; set; }
        public float characterSize { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
    }
}
