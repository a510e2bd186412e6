// Stand-in for FullInspector's ScriptableObject base (serialized data assets).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FullInspector
{
    public abstract class BaseScriptableObject : ScriptableObject
    {
    }
}
