// Stand-in for the Unity engine's event system: pointer events come only from the host's pointer (the drag and click commands).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
    public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }
    public interface IUpdateSelectedHandler : IEventSystemHandler { void OnUpdateSelected(BaseEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
    public interface IMoveHandler : IEventSystemHandler { void OnMove(AxisEventData eventData); }
    public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
    public interface ICancelHandler : IEventSystemHandler { void OnCancel(BaseEventData eventData); }

    public enum MoveDirection
    {
        Left,
        Up,
        Right,
        Down,
        None
    }

    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
        public bool IsDestroyed() { return !this; }
    }

    public abstract class AbstractEventData
    {
        protected bool m_Used;
        public virtual bool used { get { return m_Used; } }
        public virtual void Use() { m_Used = true; }
        public virtual void Reset() { m_Used = false; }
    }

    public class BaseEventData : AbstractEventData
    {
        readonly EventSystem m_EventSystem;

        public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }

        /// <summary>
        /// Always null in this stub; Unity returns the input module of the event system.
        /// </summary>
        public BaseInputModule currentInputModule { get { return null; } }
        public GameObject selectedObject
        {
            get { return m_EventSystem != null ? m_EventSystem.currentSelectedGameObject : null; }
            set { if (m_EventSystem != null) m_EventSystem.SetSelectedGameObject(value); }
        }
    }

    public class AxisEventData : BaseEventData
    {
        public AxisEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 moveVector { get; set; }
        public MoveDirection moveDir { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
        public BaseRaycaster module;
        public float distance;
        public float index;
        public int depth;
        public int sortingLayer;
        public int sortingOrder;
        public Vector3 worldPosition;
        public Vector3 worldNormal;
        public Vector2 screenPosition;
        public bool isValid { get { return gameObject != null; } }
        public void Clear() { this = new RaycastResult(); }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
            hovered = new List<GameObject>();
            eligibleForClick = false;
            pointerId = -1;
        }

        public GameObject pointerEnter { get; set; }
        public GameObject lastPress { get; set; }
        public GameObject rawPointerPress { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
        public RaycastResult pointerPressRaycast { get; set; }
        public List<GameObject> hovered;
        public bool eligibleForClick { get; set; }
        public int pointerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public float clickTime { get; set; }
        public int clickCount { get; set; }
        public Vector2 scrollDelta { get; set; }
        public bool useDragThreshold { get; set; }
        public bool dragging { get; set; }
        public InputButton button { get; set; }
        /// <summary>
        /// Both cameras are always Camera.main here; Unity takes them from the raycaster module of
        /// the current or press raycast, and gives null when there is none.
        /// </summary>
        public Camera enterEventCamera { get { return Camera.main; } }
        public Camera pressEventCamera { get { return Camera.main; } }
        public bool IsPointerMoving() { return delta.sqrMagnitude > 0f; }
        public bool IsScrolling() { return scrollDelta.sqrMagnitude > 0f; }
    }

    public abstract class BaseRaycaster : UIBehaviour
    {
        /// <summary>
        /// Both members are abstract in Unity; here every raycaster reports Camera.main and appends
        /// the single host pointer hit, whatever its own geometry, with itself as the module.
        /// </summary>
        public virtual Camera eventCamera { get { return Camera.main; } }
        public virtual void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            EventSystem.AppendPointerHit(eventData, resultAppendList, this);
        }
    }

    public abstract class BaseInputModule : UIBehaviour
    {
        /// <summary>
        /// Process is abstract in Unity, and StandaloneInputModule there reads mouse, touch and
        /// navigation input; here both do nothing, so no event ever comes from an input module.
        /// </summary>
        public virtual void Process() { }
    }

    public class StandaloneInputModule : BaseInputModule { }

    public class EventSystem : UIBehaviour
    {
        static EventSystem s_Current;
        GameObject m_Selected;

        /// <summary>
        /// Unity returns null when no event system exists; this stub searches the scene, then
        /// creates an EventSystem object, and caches the result until ResetCurrent.
        /// </summary>
        public static EventSystem current
        {
            get
            {
                if (s_Current != null) return s_Current;
                EventSystem found = Object.FindObjectOfType<EventSystem>();
                if (found == null) found = new GameObject("EventSystem").AddComponent<EventSystem>();
                s_Current = found;
                return s_Current;
            }
            set { s_Current = value; }
        }

        public GameObject firstSelectedGameObject { get; set; }
        public GameObject currentSelectedGameObject { get { return m_Selected; } }
        public GameObject lastSelectedGameObject { get { return m_Selected; } }
        public bool sendNavigationEvents { get; set; } = true;
        public int pixelDragThreshold { get; set; } = 10;

        public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, new BaseEventData(this)); }

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            // Unlike Unity, there is no guard against selecting during a selection (Unity logs an
            // error and returns). The new object is also stored before the deselect handlers run,
            // so they already see it as current, where Unity still shows them the old one.
            if (m_Selected == selected) return;
            GameObject old = m_Selected;
            m_Selected = selected;
            if (old != null) ExecuteEvents.Execute<IDeselectHandler>(old, pointer, ExecuteEvents.deselectHandler);
            if (selected != null) ExecuteEvents.Execute<ISelectHandler>(selected, pointer, ExecuteEvents.selectHandler);
        }

        // The host's pointer is over one object at most: that object is the only hit.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            // The hit carries no raycaster module here, and its distance, depth and sorting fields
            // stay zero; Unity fills them in from the raycaster that hit.
            AppendPointerHit(eventData, raycastResults, null);
        }

        internal static void AppendPointerHit(PointerEventData eventData, List<RaycastResult> list, BaseRaycaster module)
        {
            GameObject over = Input.s_Over;
            if (over == null || !over.activeInHierarchy) return;
            list.Add(new RaycastResult { gameObject = over, module = module, screenPosition = Input.s_Position, worldPosition = over.transform.position });
        }

        public bool IsPointerOverGameObject() { return IsPointerOverGameObject(-1); }
        /// <summary>
        /// The pointerId argument is ignored here; Unity asks the current input module about that
        /// pointer.
        /// </summary>
        public bool IsPointerOverGameObject(int pointerId) { return Input.s_Over != null && Input.s_Over.activeInHierarchy; }

        internal static void ResetCurrent() { s_Current = null; }
    }

    public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

    public static class ExecuteEvents
    {
        public static EventFunction<IPointerEnterHandler> pointerEnterHandler { get { return (h, e) => h.OnPointerEnter((PointerEventData)e); } }
        public static EventFunction<IPointerExitHandler> pointerExitHandler { get { return (h, e) => h.OnPointerExit((PointerEventData)e); } }
        public static EventFunction<IPointerDownHandler> pointerDownHandler { get { return (h, e) => h.OnPointerDown((PointerEventData)e); } }
        public static EventFunction<IPointerUpHandler> pointerUpHandler { get { return (h, e) => h.OnPointerUp((PointerEventData)e); } }
        public static EventFunction<IPointerClickHandler> pointerClickHandler { get { return (h, e) => h.OnPointerClick((PointerEventData)e); } }
        public static EventFunction<IInitializePotentialDragHandler> initializePotentialDrag { get { return (h, e) => h.OnInitializePotentialDrag((PointerEventData)e); } }
        public static EventFunction<IBeginDragHandler> beginDragHandler { get { return (h, e) => h.OnBeginDrag((PointerEventData)e); } }
        public static EventFunction<IDragHandler> dragHandler { get { return (h, e) => h.OnDrag((PointerEventData)e); } }
        public static EventFunction<IEndDragHandler> endDragHandler { get { return (h, e) => h.OnEndDrag((PointerEventData)e); } }
        public static EventFunction<IDropHandler> dropHandler { get { return (h, e) => h.OnDrop((PointerEventData)e); } }
        public static EventFunction<IScrollHandler> scrollHandler { get { return (h, e) => h.OnScroll((PointerEventData)e); } }
        public static EventFunction<IUpdateSelectedHandler> updateSelectedHandler { get { return (h, e) => h.OnUpdateSelected(e); } }
        public static EventFunction<ISelectHandler> selectHandler { get { return (h, e) => h.OnSelect(e); } }
        public static EventFunction<IDeselectHandler> deselectHandler { get { return (h, e) => h.OnDeselect(e); } }
        public static EventFunction<IMoveHandler> moveHandler { get { return (h, e) => h.OnMove((AxisEventData)e); } }
        public static EventFunction<ISubmitHandler> submitHandler { get { return (h, e) => h.OnSubmit(e); } }
        public static EventFunction<ICancelHandler> cancelHandler { get { return (h, e) => h.OnCancel(e); } }

        static bool Valid<T>(Component c) where T : IEventSystemHandler
        {
            if (!(c is T) || !c.IsAlive) return false;
            Behaviour b = c as Behaviour;
            return b == null || b.isActiveAndEnabled;
        }

        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            if (target == null || !target.activeInHierarchy) return false;
            bool any = false;
            foreach (Component c in target.m_Components.ToArray())
            {
                if (!Valid<T>(c)) continue;
                any = true;
                try { functor((T)(object)c, eventData); }
                catch (Exception e) { Debug.LogException(e); }
            }
            return any;
        }

        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
        {
            for (Transform t = root != null ? root.transform : null; t != null; t = t.m_Parent)
                if (Execute(t.m_GameObject, eventData, callbackFunction)) return t.m_GameObject;
            return null;
        }

        public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler
        {
            if (go == null || !go.activeInHierarchy) return false;
            foreach (Component c in go.m_Components)
                if (Valid<T>(c)) return true;
            return false;
        }

        public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            for (Transform t = root != null ? root.transform : null; t != null; t = t.m_Parent)
                if (CanHandleEvent<T>(t.m_GameObject)) return t.m_GameObject;
            return null;
        }
    }

    public enum EventTriggerType
    {
        PointerEnter = 0,
        PointerExit = 1,
        PointerDown = 2,
        PointerUp = 3,
        PointerClick = 4,
        Drag = 5,
        Drop = 6,
        Scroll = 7,
        UpdateSelected = 8,
        Select = 9,
        Deselect = 10,
        Move = 11,
        InitializePotentialDrag = 12,
        BeginDrag = 13,
        EndDrag = 14,
        Submit = 15,
        Cancel = 16
    }

    public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler,
        IPointerClickHandler, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler,
        IScrollHandler, IUpdateSelectedHandler, ISelectHandler, IDeselectHandler, IMoveHandler, ISubmitHandler, ICancelHandler
    {
        [Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        List<Entry> m_Delegates;

        public List<Entry> triggers
        {
            get { if (m_Delegates == null) m_Delegates = new List<Entry>(); return m_Delegates; }
            set { m_Delegates = value; }
        }

        [Obsolete("Please use triggers instead")]
        public List<Entry> delegates { get { return triggers; } set { triggers = value; } }

        void Run(EventTriggerType id, BaseEventData eventData)
        {
            foreach (Entry e in triggers.ToArray())
                if (e.eventID == id && e.callback != null) e.callback.Invoke(eventData);
        }

        public virtual void OnPointerEnter(PointerEventData eventData) { Run(EventTriggerType.PointerEnter, eventData); }
        public virtual void OnPointerExit(PointerEventData eventData) { Run(EventTriggerType.PointerExit, eventData); }
        public virtual void OnPointerDown(PointerEventData eventData) { Run(EventTriggerType.PointerDown, eventData); }
        public virtual void OnPointerUp(PointerEventData eventData) { Run(EventTriggerType.PointerUp, eventData); }
        public virtual void OnPointerClick(PointerEventData eventData) { Run(EventTriggerType.PointerClick, eventData); }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { Run(EventTriggerType.InitializePotentialDrag, eventData); }
        public virtual void OnBeginDrag(PointerEventData eventData) { Run(EventTriggerType.BeginDrag, eventData); }
        public virtual void OnDrag(PointerEventData eventData) { Run(EventTriggerType.Drag, eventData); }
        public virtual void OnEndDrag(PointerEventData eventData) { Run(EventTriggerType.EndDrag, eventData); }
        public virtual void OnDrop(PointerEventData eventData) { Run(EventTriggerType.Drop, eventData); }
        public virtual void OnScroll(PointerEventData eventData) { Run(EventTriggerType.Scroll, eventData); }
        public virtual void OnUpdateSelected(BaseEventData eventData) { Run(EventTriggerType.UpdateSelected, eventData); }
        public virtual void OnSelect(BaseEventData eventData) { Run(EventTriggerType.Select, eventData); }
        public virtual void OnDeselect(BaseEventData eventData) { Run(EventTriggerType.Deselect, eventData); }
        public virtual void OnMove(AxisEventData eventData) { Run(EventTriggerType.Move, eventData); }
        public virtual void OnSubmit(BaseEventData eventData) { Run(EventTriggerType.Submit, eventData); }
        public virtual void OnCancel(BaseEventData eventData) { Run(EventTriggerType.Cancel, eventData); }
    }
}
