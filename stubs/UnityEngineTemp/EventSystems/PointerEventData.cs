using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public PointerEventData.InputButton button { get; set; }
        public enum InputButton
        {
            Left = 0,
            Right = 1,
        }
    }
}
