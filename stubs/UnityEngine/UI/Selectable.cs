// Stand-in for the Unity engine's UI controls (Selectable, Button, Toggle, ToggleGroup, Slider, Scrollbar): plain state and events.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        bool m_Interactable = true;
        Graphic m_TargetGraphic;

        public bool interactable
        {
            get { return m_Interactable; }
            // Only the flag is stored here, while Unity's setter also clears the EventSystem
            // selection when the control stops being interactable and refreshes its transition
            // visuals.
            set { m_Interactable = value; }
        }

        public Graphic targetGraphic
        {
            // If no graphic was assigned, this getter falls back to a Graphic on the same object,
            // unlike Unity, whose getter returns only the assigned one.
            get { return m_TargetGraphic ?? (Graphic)gameObject.FindComponent(typeof(Graphic)); }
            set { m_TargetGraphic = value; }
        }

        public Image image
        {
            get { return targetGraphic as Image; }
            set { m_TargetGraphic = value; }
        }


        // As in the engine, a control is interactable only if every CanvasGroup above it allows interaction.
        public virtual bool IsInteractable()
        {
            if (!m_Interactable) return false;
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup g = (CanvasGroup)t.gameObject.FindComponent(typeof(CanvasGroup));
                if (g == null || !g.enabled) continue;
                if (!g.interactable) return false;
                if (g.ignoreParentGroups) break;
            }
            return true;
        }

        public virtual void Select()
        {
            if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject);
        }

        /// <summary>
        /// These handlers are empty in this stub, so pressing a control neither selects it nor
        /// changes its pressed or highlighted visuals, as Unity's handlers do.
        /// </summary>
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnDeselect(BaseEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }

        void Press()
        {
            if (!IsActive() || !IsInteractable()) return;
            m_OnClick.Invoke();
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left) Press();
        }

        public virtual void OnSubmit(BaseEventData eventData) { Press(); }
    }

    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        bool m_IsOn;
        ToggleGroup m_Group;

        public Graphic graphic { get; set; }
        public ToggleEvent onValueChanged = new ToggleEvent();

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                m_Group = value;
                if (m_Group != null && m_IsOn && isActiveAndEnabled) m_Group.NotifyToggleOn(this);
            }
        }

        public bool isOn
        {
            get { return m_IsOn; }
            set { Set(value, true); }
        }

        public void SetIsOnWithoutNotify(bool value) { Set(value, false); }

        void Set(bool value, bool sendCallback)
        {
            if (m_IsOn == value) return;
            // Unity keeps the toggle on in this case and still invokes onValueChanged with true,
            // while this stub returns before any callback.
            if (!value && m_Group != null && m_Group.isActiveAndEnabled && !m_Group.allowSwitchOff && !m_Group.AnyOtherOn(this)) return;
            m_IsOn = value;
            if (value && m_Group != null && m_Group.isActiveAndEnabled) m_Group.NotifyToggleOn(this, sendCallback);
            // Unity fades the graphic's alpha instead of enabling or disabling the component.
            if (graphic != null) graphic.enabled = value;
            if (sendCallback) onValueChanged.Invoke(value);
        }

        void InternalToggle()
        {
            if (!IsActive() || !IsInteractable()) return;
            isOn = !isOn;
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left) InternalToggle();
        }

        public virtual void OnSubmit(BaseEventData eventData) { InternalToggle(); }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff { get; set; }

        // The members are the active toggles whose group is this one, as the engine registers them on enable.
        List<Toggle> Members
        {
            get
            {
                List<Toggle> list = new List<Toggle>();
                foreach (Object o in World.FindAll(typeof(Toggle), false))
                {
                    Toggle t = (Toggle)o;
                    if (t.group == this) list.Add(t);
                }
                return list;
            }
        }

        /// <summary>
        /// These are empty in this stub, and membership comes from scanning the scene in Members
        /// rather than from registration.
        /// </summary>
        public void RegisterToggle(Toggle toggle) { }
        public void UnregisterToggle(Toggle toggle) { }

        internal bool AnyOtherOn(Toggle toggle)
        {
            foreach (Toggle t in Members) if (t != toggle && t.isOn) return true;
            return false;
        }

        public void NotifyToggleOn(Toggle toggle) { NotifyToggleOn(toggle, true); }

        /// <summary>
        /// Unity throws an ArgumentException when the toggle is not part of this group, but this
        /// stub makes no such check.
        /// </summary>
        public void NotifyToggleOn(Toggle toggle, bool sendCallback)
        {
            bool allow = allowSwitchOff;
            allowSwitchOff = true;
            foreach (Toggle t in Members)
            {
                if (t == toggle || !t.isOn) continue;
                if (sendCallback) t.isOn = false;
                else t.SetIsOnWithoutNotify(false);
            }
            allowSwitchOff = allow;
        }

        public bool AnyTogglesOn()
        {
            foreach (Toggle t in Members) if (t.isOn) return true;
            return false;
        }

        public IEnumerable<Toggle> ActiveToggles()
        {
            List<Toggle> on = new List<Toggle>();
            foreach (Toggle t in Members) if (t.isOn) on.Add(t);
            return on;
        }

        public void SetAllTogglesOff() { SetAllTogglesOff(true); }

        public void SetAllTogglesOff(bool sendCallback)
        {
            bool allow = allowSwitchOff;
            allowSwitchOff = true;
            foreach (Toggle t in Members)
            {
                if (sendCallback) t.isOn = false;
                else t.SetIsOnWithoutNotify(false);
            }
            allowSwitchOff = allow;
        }
    }

    public class Slider : Selectable, IDragHandler, IInitializePotentialDragHandler
    {
        public enum Direction
        {
            LeftToRight,
            RightToLeft,
            BottomToTop,
            TopToBottom
        }

        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        float m_Value;
        float m_MinValue;
        float m_MaxValue = 1f;
        bool m_WholeNumbers;

        public RectTransform fillRect { get; set; }
        public RectTransform handleRect { get; set; }
        public Direction direction { get; set; }
        public SliderEvent onValueChanged = new SliderEvent();

        public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value, true); } }
        public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value, true); } }
        public bool wholeNumbers { get { return m_WholeNumbers; } set { m_WholeNumbers = value; Set(m_Value, true); } }

        public virtual float value
        {
            get { return m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; }
            set { Set(value, true); }
        }

        public float normalizedValue
        {
            get { return Mathf.Approximately(m_MinValue, m_MaxValue) ? 0f : Mathf.InverseLerp(m_MinValue, m_MaxValue, value); }
            set { this.value = Mathf.Lerp(m_MinValue, m_MaxValue, value); }
        }

        public void SetValueWithoutNotify(float input) { Set(input, false); }

        void Set(float input, bool sendCallback)
        {
            float v = Mathf.Clamp(input, Math.Min(m_MinValue, m_MaxValue), Math.Max(m_MinValue, m_MaxValue));
            if (m_WholeNumbers) v = Mathf.Round(v);
            if (m_Value == v) return;
            m_Value = v;
            if (sendCallback) onValueChanged.Invoke(v);
        }

        /// <summary>
        /// Dragging does nothing in this stub, unlike Unity, where it moves the value to the
        /// pointer. Only the value setters change the value, and the fill and handle visuals are
        /// never updated.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { }
    }

    public class Scrollbar : Selectable, IDragHandler, IBeginDragHandler, IInitializePotentialDragHandler
    {
        public enum Direction
        {
            LeftToRight,
            RightToLeft,
            BottomToTop,
            TopToBottom
        }

        [Serializable]
        public class ScrollEvent : UnityEvent<float> { }

        float m_Value;

        public RectTransform handleRect { get; set; }
        public Direction direction { get; set; }
        /// <summary>
        /// Unity clamps size to the range 0 to 1 in its setter, but this stub stores any value.
        /// </summary>
        public float size { get; set; } = 0.2f;
        public int numberOfSteps { get; set; }
        public ScrollEvent onValueChanged = new ScrollEvent();

        public float value
        {
            // numberOfSteps has no effect here, unlike Unity, whose getter rounds the value to the
            // nearest step when numberOfSteps is above 1.
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp01(value);
                if (m_Value == v) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }

        public void SetValueWithoutNotify(float input) { m_Value = Mathf.Clamp01(input); }

        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { }
    }
}
