using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Color
    {
        public Color(float r, float g, float b)
        {
        }
        public float a;
        public static Color green { get; set; }
        public static Color Lerp(Color a, Color b, float t)
        {
            throw new System.NotImplementedException();
        }
        public static Color magenta { get; set; }
        public static Color red { get; set; }
        public static Color white { get; set; }
    }
}
