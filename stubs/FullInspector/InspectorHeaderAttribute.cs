// Stand-in for FullInspector's inspector header attribute (no effect outside the editor).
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
