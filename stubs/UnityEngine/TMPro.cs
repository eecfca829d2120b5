// Stand-in for the TextMesh Pro text components: plain text state, nothing is drawn.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        TopLeft = 257, Top = 258, TopRight = 260,
        Left = 513, Center = 514, Right = 516, Justified = 520,
        BottomLeft = 1025, Bottom = 1026, BottomRight = 1028,
        MidlineLeft = 4097, Midline = 4098, MidlineRight = 4100
    }

    [Flags]
    public enum FontStyles
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        Underline = 4,
        LowerCase = 8,
        UpperCase = 16,
        SmallCaps = 32,
        Strikethrough = 64
    }

    public class TMP_FontAsset : ScriptableObject { }

    public class TMP_Text : MaskableGraphic
    {
        string m_Text = "";

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public void SetText(string sourceText) { text = sourceText; }
        public void SetText(string sourceText, float arg0) { text = Format(sourceText, arg0); }
        public void SetText(string sourceText, float arg0, float arg1) { text = Format(sourceText, arg0, arg1); }
        public void SetText(string sourceText, float arg0, float arg1, float arg2) { text = Format(sourceText, arg0, arg1, arg2); }

        // The engine's SetText formats {0}, {0:2} (two decimals) and so on with the given numbers.
        static string Format(string format, params float[] args)
        {
            if (format == null) return "";
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < format.Length; i++)
            {
                int close = format[i] == '{' ? format.IndexOf('}', i) : -1;
                if (close < 0) { sb.Append(format[i]); continue; }
                string[] spec = format.Substring(i + 1, close - i - 1).Split(':');
                int index, decimals = 0;
                if (!int.TryParse(spec[0], out index) || index < 0 || index >= args.Length) { sb.Append(format[i]); continue; }
                if (spec.Length > 1) int.TryParse(spec[1], out decimals);
                sb.Append(args[index].ToString("F" + decimals, CultureInfo.InvariantCulture));
                i = close;
            }
            return sb.ToString();
        }

        public TMP_FontAsset font { get; set; }
        public float fontSize { get; set; } = 36f;
        public bool enableAutoSizing { get; set; }
        public FontStyles fontStyle { get; set; }
        public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;
        public bool richText { get; set; } = true;
        public bool enableWordWrapping { get; set; } = true;
        public float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
        /// <summary>
        /// These sizes are rough estimates from character and line counts, unlike TextMesh Pro,
        /// which measures the laid-out glyphs.
        /// </summary>
        public float preferredWidth { get { return m_Text.Length * fontSize * 0.5f; } }
        public float preferredHeight { get { return m_Text.Split('\n').Length * fontSize * 1.2f; } }
        /// <summary>
        /// Nothing happens here, since no mesh is built.
        /// </summary>
        public void ForceMeshUpdate() { }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text
    {
        public int sortingOrder { get; set; }
    }

    public class TMP_InputField : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }

        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SelectionEvent : UnityEvent<string> { }

        string m_Text = "";
        int m_CharacterLimit;
        bool m_Focused;

        [SerializeField] TMP_Text m_TextComponent;

        public TMP_Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; } }
        public Graphic placeholder { get; set; }
        public ContentType contentType { get; set; }
        public LineType lineType { get; set; }
        public bool readOnly { get; set; }
        public char asteriskChar { get; set; } = '*';
        public int caretPosition { get; set; }
        public bool isFocused { get { return m_Focused; } }
        public OnValidateInput onValidateInput { get; set; }

        public SubmitEvent onEndEdit = new SubmitEvent();
        public SubmitEvent onSubmit = new SubmitEvent();
        public SelectionEvent onSelect = new SelectionEvent();
        public SelectionEvent onDeselect = new SelectionEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();

        public int characterLimit
        {
            get { return m_CharacterLimit; }
            set { m_CharacterLimit = Math.Max(0, value); SetText(m_Text, true); }
        }

        public string text
        {
            get { return m_Text; }
            set { SetText(value, true); }
        }

        public void SetTextWithoutNotify(string input) { SetText(input, false); }

        void SetText(string value, bool sendCallback)
        {
            string v = value ?? "";
            if (m_CharacterLimit > 0 && v.Length > m_CharacterLimit) v = v.Substring(0, m_CharacterLimit);
            if (v == m_Text) return;
            m_Text = v;
            if (m_TextComponent != null) m_TextComponent.text = contentType == ContentType.Password ? new string(asteriskChar, v.Length) : v;
            if (sendCallback) onValueChanged.Invoke(v);
        }

        // What the type command does: select, the text as typed (each character through onValidateInput), end the edit.
        internal void TypeText(string typed)
        {
            m_Focused = true;
            onSelect.Invoke(m_Text);
            SetText(InputField.Validate(typed, onValidateInput == null ? null : new InputField.OnValidateInput(onValidateInput)), true);
            m_Focused = false;
            onEndEdit.Invoke(m_Text);
            onDeselect.Invoke(m_Text);
        }

        public void ActivateInputField() { m_Focused = true; }
        public void DeactivateInputField() { m_Focused = false; }

        public virtual void OnPointerClick(PointerEventData eventData) { ActivateInputField(); }
        public virtual void OnSubmit(BaseEventData eventData) { onSubmit.Invoke(m_Text); }
    }
}
