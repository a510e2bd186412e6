using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FullInspector
{
    public abstract class BaseBehavior : MonoBehaviour
    {
        protected virtual void Awake()
        {
            throw new System.NotImplementedException();
        }
    }
}
