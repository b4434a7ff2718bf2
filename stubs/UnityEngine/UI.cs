// Stand-in for Unity's UI (UnityEngine.UI): the state a screen would show, and the events a click
// or an edit raises. Nothing is drawn; the host prints this state. Also for the editor's tool that
// sets a prefab's listeners (UnityEditor.Events.UnityEventTools).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform { get { return transform as RectTransform; } }

    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;
        public TextAnchor alignment;
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        float fill = 1f;

        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }

    }

    public class Selectable : UIBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public bool interactable = true;

        public Image image { get { return GetComponent<Image>(); } }

        /// <summary>
        /// Only the flag and isActiveAndEnabled count in this stub, while Unity's Selectable also
        /// respects enclosing CanvasGroups that block interaction.
        /// </summary>
        public bool IsInteractable() { return interactable && isActiveAndEnabled; }

        /// <summary>
        /// Pointer enter and exit do nothing in this stub, unlike Unity's Selectable, which updates
        /// its highlighted state and transition.
        /// </summary>
        public virtual void OnPointerEnter(PointerEventData eventData) { }

        public virtual void OnPointerExit(PointerEventData eventData) { }

        /// <summary>
        /// All four navigation lookups return null in this stub, whereas Unity finds the neighbour
        /// from the selectable's navigation settings.
        /// </summary>
        public Selectable FindSelectableOnUp() { return null; }

        public Selectable FindSelectableOnDown() { return null; }

        public Selectable FindSelectableOnLeft() { return null; }

        public Selectable FindSelectableOnRight() { return null; }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsInteractable()) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged = new ToggleEvent();
        bool isOnValue;

        public bool isOn
        {
            get { return isOnValue; }
            set
            {
                if (isOnValue == value) return;
                isOnValue = value;
                onValueChanged.Invoke(value);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsInteractable()) isOn = !isOn;
        }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }

        public class SubmitEvent : UnityEvent<string> { }

        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();
        string textValue = "";

        public string text
        {
            get { return textValue; }
            set
            {
                string v = value ?? "";
                if (textValue == v) return;
                textValue = v;
                onValueChanged.Invoke(v);
            }
        }

        /// <summary>What typing into the field does: the text changes, then editing ends.</summary>
        public void Type(string value)
        {
            if (!IsInteractable()) return;
            text = value;
            onEndEdit.Invoke(textValue);
        }

    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue;
        public float maxValue = 1f;
        float valueField;

        public float value
        {
            get { return valueField; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == valueField) return;
                valueField = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Shadow : UIBehaviour
    {
        public Color effectColor = Color.black;
    }

    public class Outline : Shadow { }

}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public interface IEventSystemHandler { }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system passed in is dropped in this stub, whereas Unity's BaseEventData keeps
        /// it for its input module and selection.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public InputButton button { get; set; }

        public GameObject pointerPress { get; set; }

    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        /// <summary>
        /// Nothing in this stub sets the selected object, so it stays null, whereas Unity's event
        /// system tracks the current selection.
        /// </summary>
        public GameObject currentSelectedGameObject { get; private set; }

    }

    public static class ExecuteEvents
    {
        /// <summary>Sends a pointer event to every handler on the object, as the event system does.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, Action<T, BaseEventData> functor) where T : IEventSystemHandler
        {
            bool handled = false;
            foreach (T handler in target.GetComponents<T>())
            {
                if (handler is Behaviour b && !b.isActiveAndEnabled) continue;
                try
                {
                    functor(handler, eventData);
                }
                catch (Exception e)
                {
                    Engine.Log(e);
                }
                handled = true;
            }
            return handled;
        }

        public static readonly Action<IPointerClickHandler, BaseEventData> pointerClickHandler = (h, d) => h.OnPointerClick((PointerEventData)d);

        public static readonly Action<IPointerEnterHandler, BaseEventData> pointerEnterHandler = (h, d) => h.OnPointerEnter((PointerEventData)d);

        public static readonly Action<IPointerExitHandler, BaseEventData> pointerExitHandler = (h, d) => h.OnPointerExit((PointerEventData)d);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        /// <summary>Listener exceptions are logged as Unity does, and the rest still run.</summary>
        protected static void Run(Delegate listeners, params object[] args)
        {
            if (listeners == null) return;
            foreach (Delegate d in listeners.GetInvocationList())
            {
                try
                {
                    d.DynamicInvoke(args);
                }
                catch (System.Reflection.TargetInvocationException e)
                {
                    Engine.Log(e.InnerException);
                }
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        UnityAction listeners;
        /// <summary>Set on the prefab (persistent): they run first, and RemoveAllListeners keeps them.</summary>
        internal UnityAction persistentListeners;

        public void AddListener(UnityAction call) { listeners += call; }

        public void RemoveAllListeners() { listeners = null; }

        public void Invoke() { Run(persistentListeners + listeners); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        UnityAction<T0> listeners;
        internal UnityAction<T0> persistentListeners;

        public void AddListener(UnityAction<T0> call) { listeners += call; }

        public void RemoveAllListeners() { listeners = null; }

        public void Invoke(T0 arg0) { Run(persistentListeners + listeners, arg0); }
    }
}

namespace UnityEditor.Events
{
    using UnityEngine.Events;

    /// <summary>Wires a prefab's listeners, as the inspector does; the scene builders use it.</summary>
    public static class UnityEventTools
    {
        public static void AddPersistentListener(UnityEvent unityEvent, UnityAction call) { unityEvent.persistentListeners += call; }

        public static void AddPersistentListener<T0>(UnityEvent<T0> unityEvent, UnityAction<T0> call) { unityEvent.persistentListeners += call; }
    }
}
