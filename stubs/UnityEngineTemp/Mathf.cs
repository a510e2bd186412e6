using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Mathf
    {
        public static float Abs(float f)
        {
            throw new System.NotImplementedException();
        }
        public static int Abs(int value)
        {
            throw new System.NotImplementedException();
        }
        public static int CeilToInt(float f)
        {
            throw new System.NotImplementedException();
        }
        public static float Clamp(float value, float min, float max)
        {
            throw new System.NotImplementedException();
        }
        public static int Clamp(int value, int min, int max)
        {
            throw new System.NotImplementedException();
        }
        public static float Clamp01(float value)
        {
            throw new System.NotImplementedException();
        }
        public const float Infinity = float.PositiveInfinity;
        public static float InverseLerp(float a, float b, float value)
        {
            throw new System.NotImplementedException();
        }
        public static int RoundToInt(float f)
        {
            throw new System.NotImplementedException();
        }
        public static float Sqrt(float f)
        {
            throw new System.NotImplementedException();
        }
        public static int Min(int a, int b) { throw new System.NotImplementedException(); }
    }
}
