using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FullInspector
{
    public sealed class InspectorHeaderAttribute : System.Attribute
    {
        public InspectorHeaderAttribute(string header)
        {
        }
    }
}
