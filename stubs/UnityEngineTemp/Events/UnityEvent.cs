using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        public void AddListener(UnityAction call)
        {
            throw new System.NotImplementedException();
        }
        public void RemoveListener(UnityAction call)
        {
            throw new System.NotImplementedException();
        }
    }
}
