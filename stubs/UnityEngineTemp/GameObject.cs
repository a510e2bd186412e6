using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        public GameObject(string name)
        {
        }
        public bool activeInHierarchy { get; set; }
        public bool activeSelf { get; set; }
        public void SendMessage(string methodName)
        {
            throw new System.NotImplementedException();
        }
        public T AddComponent<T>() where T : Component
        {
            throw new System.NotImplementedException();
        }
        public GameObject gameObject { get; set; }
        public T GetComponent<T>()
        {
            throw new System.NotImplementedException();
        }
        public T GetComponentInChildren<T>()
        {
            throw new System.NotImplementedException();
        }
        public T[] GetComponentsInChildren<T>()
        {
            throw new System.NotImplementedException();
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            throw new System.NotImplementedException();
        }
        public int layer { get; set; }
        public void SetActive(bool value)
        {
            throw new System.NotImplementedException();
        }
        public Transform transform { get; set; }
    }
}
