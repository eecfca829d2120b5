// Stand-in for the Unity engine's UI graphics (Text, Image, RawImage, effects): plain state, nothing is drawn.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }

    public enum FontStyle
    {
        Normal,
        Bold,
        Italic,
        BoldAndItalic
    }

    public enum HorizontalWrapMode
    {
        Wrap,
        Overflow
    }

    public enum VerticalWrapMode
    {
        Truncate,
        Overflow
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        Color m_Color = Color.white;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public virtual Material material { get; set; }
        public virtual Texture mainTexture { get { return null; } }
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }

        public virtual void SetAllDirty() { }
        public virtual void SetLayoutDirty() { }
        public virtual void SetVerticesDirty() { }
        public virtual void SetMaterialDirty() { }
        public virtual void SetNativeSize() { }

        /// <summary>
        /// Unity fades the CanvasRenderer's color over the duration and leaves color unchanged.
        /// This stub writes the target straight into color, keeping the old alpha when useAlpha is
        /// false, and CrossFadeAlpha does nothing.
        /// </summary>
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) { m_Color = useAlpha ? targetColor : new Color(targetColor.r, targetColor.g, targetColor.b, m_Color.a); }
        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { }
    }

    public class MaskableGraphic : Graphic
    {
        public bool maskable { get; set; } = true;
    }

    public class Text : MaskableGraphic
    {
        string m_Text = "";

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public bool supportRichText { get; set; } = true;
        public bool resizeTextForBestFit { get; set; }
        public int resizeTextMinSize { get; set; } = 10;
        public int resizeTextMaxSize { get; set; } = 40;
        public float lineSpacing { get; set; } = 1f;
        public HorizontalWrapMode horizontalOverflow { get; set; }
        public VerticalWrapMode verticalOverflow { get; set; }

        // An estimate, as no font is measured: half the font size per character, one line per newline.
        public float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (string line in m_Text.Split('\n')) longest = Math.Max(longest, line.Length);
                return longest * fontSize * 0.5f;
            }
        }

        public float preferredHeight { get { return m_Text.Split('\n').Length * fontSize * lineSpacing * 1.2f; } }
    }

    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple = 0,
            Sliced = 1,
            Tiled = 2,
            Filled = 3
        }

        public enum FillMethod
        {
            Horizontal = 0,
            Vertical = 1,
            Radial90 = 2,
            Radial180 = 3,
            Radial360 = 4
        }

        float m_FillAmount = 1f;

        public Sprite sprite { get; set; }
        Sprite m_Override;
        public Sprite overrideSprite { get { return m_Override ?? sprite; } set { m_Override = value; } }
        public Type type { get; set; }
        public bool preserveAspect { get; set; }
        public bool fillCenter { get; set; } = true;
        public FillMethod fillMethod { get; set; } = FillMethod.Radial360;
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
        public bool fillClockwise { get; set; } = true;
        public int fillOrigin { get; set; }
        public override Texture mainTexture { get { return overrideSprite != null ? overrideSprite.texture : null; } }

        /// <summary>
        /// Unity also sets anchorMax to anchorMin and scales the sprite size by its pixels per
        /// unit. Here sizeDelta takes the sprite's rect size as it is, and RawImage likewise
        /// ignores uvRect.
        /// </summary>
        public override void SetNativeSize()
        {
            if (overrideSprite != null) rectTransform.sizeDelta = overrideSprite.rect.size;
        }
    }

    public class RawImage : MaskableGraphic
    {
        Texture m_Texture;

        public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
        public override Texture mainTexture { get { return m_Texture; } }
        public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public override void SetNativeSize()
        {
            if (m_Texture != null) rectTransform.sizeDelta = new Vector2(m_Texture.width, m_Texture.height);
        }
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        public Graphic graphic { get { return GetComponent<Graphic>(); } }
    }

    public class Shadow : BaseMeshEffect
    {
        public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
        public Vector2 effectDistance { get; set; } = new Vector2(1f, -1f);
        public bool useGraphicAlpha { get; set; } = true;
    }

    public class Outline : Shadow
    {
    }
}
