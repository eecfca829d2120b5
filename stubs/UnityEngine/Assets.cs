// Stand-in for the Unity engine's asset types (sprites, textures, materials, clips, fonts, text assets): blank placeholders.
using System;
using System.Text;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; } = 2;
        public virtual int height { get; set; } = 2;
    }

    public class Texture2D : Texture
    {
        Color[] m_Pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            m_Pixels = new Color[Math.Max(0, width * height)];
        }

        internal Texture2D() : this(2, 2) { }

        public Color GetPixel(int x, int y)
        {
            int i = y * width + x;
            return i >= 0 && i < m_Pixels.Length ? m_Pixels[i] : Color.clear;
        }

        public void SetPixel(int x, int y, Color color)
        {
            int i = y * width + x;
            if (i >= 0 && i < m_Pixels.Length) m_Pixels[i] = color;
        }

        public void Apply() { }

        // No image is decoded: the texture keeps its size, and any data counts as loaded.
        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }

        /// <summary>
        /// This returns an empty array, not PNG data as Unity does.
        /// </summary>
        public byte[] EncodeToPNG() { return new byte[0]; }
    }

    public sealed class Sprite : Object
    {
        internal Texture2D m_Texture;
        internal Rect m_Rect = new Rect(0f, 0f, 2f, 2f);

        internal Sprite() { }

        public Texture2D texture { get { if (m_Texture == null) m_Texture = new Texture2D(2, 2); return m_Texture; } }
        public Rect rect { get { return m_Rect; } }
        /// <summary>
        /// The pivot passed to Create is ignored, so this always reports the centre of the rect,
        /// while Unity returns the pivot it was given.
        /// </summary>
        public Vector2 pivot { get { return m_Rect.size / 2f; } }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { m_Texture = texture, m_Rect = rect, name = texture != null ? texture.name : "" }; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot); }
    }

    public class Material : Object
    {
        public Material(Material source) { if (source != null) color = source.color; }
        internal Material() { }

        public Color color { get; set; } = Color.white;
        /// <summary>
        /// The property name is ignored, so all color properties share one value.
        /// </summary>
        public void SetColor(string propertyName, Color c) { color = c; }
        public Color GetColor(string propertyName) { return color; }
        public void SetFloat(string propertyName, float value) { }
    }

    public class Font : Object
    {
    }

    public sealed class AudioClip : Object
    {
        internal AudioClip() { }
        public float length { get { return 1f; } }
    }

    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;

        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes ?? new byte[0]; }

        public string text { get { return Web.DecodeText(m_Bytes); } }
        public byte[] bytes { get { return m_Bytes; } }
        public override string ToString() { return text; }
    }
}
