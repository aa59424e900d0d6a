// Stand-in for Unity's UI controls (Selectable, Button, Scrollbar, ScrollRect, InputField): state holders with no input
// handling (the host fires Button.onClick); an InputField is focused while it is the EventSystem's selection.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        [System.NonSerialized] public ButtonClickedEvent onClick = new ButtonClickedEvent();   // a clone gets its own
    }

    public class Scrollbar : Selectable
    {
        float m_Value;
        public float value { get { return m_Value; } set { m_Value = Mathf.Clamp01(value); } }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
        public bool horizontal = true, inertia = true;
        public float elasticity = 0.1f;
    }

    public class InputField : Selectable
    {
        public bool isFocused
        {
            get { return EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject; }
        }
    }
}
