// Stand-in for the Unity engine's InputField and Dropdown: plain state and events (the type command sets the text).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        public enum InputType { Standard, AutoCorrect, Password }
        public enum CharacterValidation { None, Integer, Decimal, Alphanumeric, Name, EmailAddress }
        public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }

        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        string m_Text = "";
        int m_CharacterLimit;
        bool m_Focused;

        [SerializeField] Text m_TextComponent;

        public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; } }
        public Graphic placeholder { get; set; }
        public ContentType contentType { get; set; }
        public InputType inputType { get; set; }
        public CharacterValidation characterValidation { get; set; }
        public LineType lineType { get; set; }
        public bool readOnly { get; set; }
        public bool multiLine { get { return lineType != LineType.SingleLine; } }
        public bool shouldHideMobileInput { get; set; }
        public char asteriskChar { get; set; } = '*';
        public int caretPosition { get; set; }
        public bool isFocused { get { return m_Focused; } }
        /// <summary>
        /// This is always false here, while Unity reports true after editing is cancelled.
        /// </summary>
        public bool wasCanceled { get { return false; } }
        public OnValidateInput onValidateInput { get; set; }

        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        [Obsolete] public OnChangeEvent onValueChange { get { return onValueChanged; } set { onValueChanged = value; } }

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

        /// <summary>
        /// Unlike Unity, only the character limit is applied here. characterValidation,
        /// onValidateInput and the single-line removal of newlines are not, so text set from code
        /// is stored as given.
        /// </summary>
        void SetText(string value, bool sendCallback)
        {
            string v = value ?? "";
            if (m_CharacterLimit > 0 && v.Length > m_CharacterLimit) v = v.Substring(0, m_CharacterLimit);
            if (v == m_Text) return;
            m_Text = v;
            if (m_TextComponent != null) m_TextComponent.text = contentType == ContentType.Password ? new string(asteriskChar, v.Length) : v;
            if (sendCallback) onValueChanged.Invoke(v);
        }

        // What the type command does: the text as typed (each character through onValidateInput), then the end of editing.
        internal void TypeText(string typed)
        {
            m_Focused = true;
            SetText(Validate(typed, onValidateInput), true);
            m_Focused = false;
            onEndEdit.Invoke(m_Text);
        }

        internal static string Validate(string typed, OnValidateInput validate)
        {
            string result = typed ?? "";
            if (validate == null) return result;
            string acc = "";
            foreach (char c in result)
            {
                char added = validate(acc, acc.Length, c);
                if (added != '\0') acc += added;
            }
            return acc;
        }

        public void ActivateInputField() { m_Focused = true; }
        public void DeactivateInputField() { m_Focused = false; }
        public void MoveTextEnd(bool shift) { caretPosition = m_Text.Length; }

        public virtual void OnPointerClick(PointerEventData eventData) { ActivateInputField(); }
        /// <summary>
        /// Unity's OnSubmit activates the field for editing when it is not focused. Here it raises
        /// onEndEdit with the current text instead.
        /// </summary>
        public virtual void OnSubmit(BaseEventData eventData) { onEndEdit.Invoke(m_Text); }
    }

    public class Dropdown : Selectable, IPointerClickHandler, ISubmitHandler, ICancelHandler
    {
        [Serializable]
        public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(Sprite image) { this.image = image; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }

            public string text { get; set; }
            public Sprite image { get; set; }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int> { }

        List<OptionData> m_Options = new List<OptionData>();
        int m_Value;

        public RectTransform template { get; set; }
        public Text captionText { get; set; }
        public Image captionImage { get; set; }
        public Text itemText { get; set; }
        public Image itemImage { get; set; }
        public DropdownEvent onValueChanged = new DropdownEvent();

        public List<OptionData> options
        {
            get { return m_Options; }
            set { m_Options = value ?? new List<OptionData>(); RefreshShownValue(); }
        }

        public int value
        {
            get { return m_Value; }
            set { Set(value, true); }
        }

        public void SetValueWithoutNotify(int input) { Set(input, false); }

        void Set(int input, bool sendCallback)
        {
            int v = Mathf.Clamp(input, 0, Math.Max(0, m_Options.Count - 1));
            if (v == m_Value) return;
            m_Value = v;
            RefreshShownValue();
            if (sendCallback) onValueChanged.Invoke(v);
        }

        public void RefreshShownValue()
        {
            OptionData d = m_Value < m_Options.Count ? m_Options[m_Value] : null;
            if (captionText != null) captionText.text = d != null ? d.text ?? "" : "";
            if (captionImage != null) captionImage.sprite = d != null ? d.image : null;
        }

        public void AddOptions(List<OptionData> options) { m_Options.AddRange(options); RefreshShownValue(); }

        public void AddOptions(List<string> options)
        {
            foreach (string s in options) m_Options.Add(new OptionData(s));
            RefreshShownValue();
        }

        public void AddOptions(List<Sprite> options)
        {
            foreach (Sprite s in options) m_Options.Add(new OptionData(s));
            RefreshShownValue();
        }

        public void ClearOptions()
        {
            m_Options.Clear();
            m_Value = 0;
            RefreshShownValue();
        }

        /// <summary>
        /// Show and Hide do nothing here, so no option list is ever built or opened, and a click,
        /// submit or cancel leaves the value as it is.
        /// </summary>
        public void Show() { }
        public void Hide() { }

        public virtual void OnPointerClick(PointerEventData eventData) { Show(); }
        public virtual void OnSubmit(BaseEventData eventData) { Show(); }
        public virtual void OnCancel(BaseEventData eventData) { Hide(); }
    }
}
