using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Button : UI.Selectable
    {
        public class ButtonClickedEvent : UnityEngine.Events.UnityEvent {}
        public Button.ButtonClickedEvent onClick { get; set; }
    }
}
