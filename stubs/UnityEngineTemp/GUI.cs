using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUI
    {
        public static bool Button(Rect position, string text)
        {
            throw new System.NotImplementedException();
        }
        public static void Label(Rect position, string text)
        {
            throw new System.NotImplementedException();
        }
    }
}
