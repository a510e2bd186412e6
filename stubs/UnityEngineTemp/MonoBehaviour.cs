using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            throw new System.NotImplementedException();
        }
        public void StopCoroutine(IEnumerator routine)
        {
            throw new System.NotImplementedException();
        }
    }
}
