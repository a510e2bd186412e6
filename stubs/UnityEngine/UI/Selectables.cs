// Stand-in for the Unity engine: UI controls Selectable, Button, Slider and Scrollbar.
using System;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
    }

    /// <summary>A click (the host invokes onClick) runs the listeners wired to it.</summary>
    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
    }

    public class Slider : Selectable
    {
        [SerializeField] private float m_MinValue = 0f;
        [SerializeField] private float m_MaxValue = 1f;
        [SerializeField] private float m_Value = 0f;

        /// <summary>Clamped to the slider's range (0 to 1).</summary>
        public float value { get => m_Value; set => m_Value = Mathf.Clamp(value, m_MinValue, m_MaxValue); }
    }

    public class Scrollbar : Selectable
    {
        [SerializeField] private float m_Value = 0f;

        /// <summary>Clamped to [0, 1].</summary>
        public float value { get => m_Value; set => m_Value = Mathf.Clamp01(value); }
    }
}
