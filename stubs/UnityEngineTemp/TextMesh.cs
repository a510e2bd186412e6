using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class TextMesh : Component
    {
        public string text { get; set; }
    }
}
