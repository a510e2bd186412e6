using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public Vector2()
        {
        }
        public Vector2(float x, float y)
        {
        }
        public static float Angle(Vector2 from, Vector2 to)
        {
            throw new System.NotImplementedException();
        }
        public static Vector2 ClampMagnitude(Vector2 vector, float maxLength)
        {
            throw new System.NotImplementedException();
        }
        public static float Distance(Vector2 a, Vector2 b)
        {
            throw new System.NotImplementedException();
        }
        public static Vector2 down { get; set; }
        public float magnitude { get; set; }
        public Vector2 normalized { get { return this; } }
        public static bool operator !=(Vector2 a, Vector2 b) { return false; }
        public override bool Equals(object o) { return false; }
        public override int GetHashCode() { return 0; }
        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            throw new System.NotImplementedException();
        }
        public static bool operator ==(Vector2 a, Vector2 b)
        {
            throw new System.NotImplementedException();
        }
        public static implicit operator Vector2(Vector3 v)
        {
            throw new System.NotImplementedException();
        }
        public static implicit operator Vector3(Vector2 v)
        {
            throw new System.NotImplementedException();
        }
        public static Vector2 operator *(Vector2 a, float d)
        {
            throw new System.NotImplementedException();
        }
        public static Vector2 operator *(float d, Vector2 a)
        {
            throw new System.NotImplementedException();
        }
        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            throw new System.NotImplementedException();
        }
        public static Vector2 Reflect(Vector2 inDirection, Vector2 inNormal)
        {
            throw new System.NotImplementedException();
        }
        public static Vector2 right { get; set; }
        public float x;
        public float y;
        public static Vector2 zero { get; set; }
    }
}
