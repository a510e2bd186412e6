using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Input
    {
        public static bool GetMouseButton(int button)
        {
            throw new System.NotImplementedException();
        }
        public static bool GetMouseButtonDown(int button)
        {
            throw new System.NotImplementedException();
        }
        public static bool GetMouseButtonUp(int button)
        {
            throw new System.NotImplementedException();
        }
        public static bool GetKeyDown(KeyCode key)
        {
            throw new System.NotImplementedException();
        }
        public static Touch GetTouch(int index)
        {
            throw new System.NotImplementedException();
        }
        public static Vector3 mousePosition { get; set; }
        public static bool mousePresent { get; set; }
        public static int touchCount { get; set; }
    }
    public enum KeyCode
    {
        Escape,
    }
}
