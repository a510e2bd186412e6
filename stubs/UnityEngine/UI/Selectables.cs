// Stand-in for the Unity engine: UI controls Selectable, Button, Slider and Scrollbar.
using System;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] private bool m_Interactable = true;
        public virtual bool IsInteractable() => m_Interactable;
    }

    /// <summary>A click (OnPointerClick with the left button, on an active and interactable button) invokes onClick.</summary>
    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && isActiveAndEnabled && IsInteractable())
            {
                m_OnClick.Invoke();
            }
        }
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
