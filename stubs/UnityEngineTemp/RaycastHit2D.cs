using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Vector2 centroid { get; set; }
        public Collider2D collider { get; set; }
        public Vector2 normal { get; set; }
    }
}
