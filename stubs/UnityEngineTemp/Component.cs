using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; set; }
        public T GetComponent<T>()
        {
            throw new System.NotImplementedException();
        }
        public T GetComponentInChildren<T>()
        {
            throw new System.NotImplementedException();
        }
        public T[] GetComponents<T>()
        {
            throw new System.NotImplementedException();
        }
        public void SendMessage(string methodName, SendMessageOptions options)
        {
            throw new System.NotImplementedException();
        }
        public Transform transform { get; set; }
    }
}
