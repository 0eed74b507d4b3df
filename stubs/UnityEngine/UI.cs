// Stand-in for the Unity engine (not Unity): UnityEngine.Events, UnityEngine.UI and
// UnityEngine.EventSystems, with only the members the game's scripts call. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> m_Calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { m_Calls.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in m_Calls.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { m_Calls.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in m_Calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text = string.Empty;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    /// <summary>Setting the value to a new one calls onValueChanged, as in the engine.</summary>
    public class Slider : Behaviour
    {
        public class SliderEvent : UnityEvent<float> { }

        [SerializeField] float m_Value;
        public SliderEvent onValueChanged = new SliderEvent();

        public float value
        {
            get { return m_Value; }
            set
            {
                // The value is clamped to 0 to 1 only; Unity clamps to the slider's minValue and
                // maxValue, which default to 0 and 1, and rounds when wholeNumbers is set, neither
                // of which this stub has.
                value = Mathf.Clamp01(value);
                if (m_Value != value)
                {
                    m_Value = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    /// <summary>Holds a value and reports changes the same way a slider does.</summary>
    public class Scrollbar : Slider { }

    public class Toggle : Behaviour
    {
        public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] bool m_IsOn = true;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn != value)
                {
                    m_IsOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    using UnityEngine.Events;

    /// <summary>
    /// PointerDown and PointerUp have the underlying values 0 and 1 here, unlike Unity, where they
    /// are 2 and 3 among many more event types.
    /// </summary>
    public enum EventTriggerType { PointerDown, PointerUp }

    public class BaseEventData { }

    /// <summary>Pointer downs and ups from the host reach the entries of every active trigger.</summary>
    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();
    }
}
