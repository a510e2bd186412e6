using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public static void Destroy(Object obj)
        {
            throw new System.NotImplementedException();
        }
        public static void DontDestroyOnLoad(Object target)
        {
            throw new System.NotImplementedException();
        }
        public static T FindObjectOfType<T>() where T : Object
        {
            throw new System.NotImplementedException();
        }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            throw new System.NotImplementedException();
        }
        public static T Instantiate<T>(T original) where T : Object
        {
            throw new System.NotImplementedException();
        }
        public string name { get; set; }
        public static implicit operator bool(Object exists)
        {
            throw new System.NotImplementedException();
        }
    }
}
