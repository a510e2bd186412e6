using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public Vector3(float x, float y, float z)
        {
        }
        public static float Distance(Vector3 a, Vector3 b)
        {
            throw new System.NotImplementedException();
        }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            throw new System.NotImplementedException();
        }
        public static Vector3 one { get; set; }
        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            throw new System.NotImplementedException();
        }
        public static Vector3 operator *(Vector3 a, float d)
        {
            throw new System.NotImplementedException();
        }
        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            throw new System.NotImplementedException();
        }
        public float x;
        public float y;
        public float z;
        public static Vector3 zero { get; set; }
    }
}
