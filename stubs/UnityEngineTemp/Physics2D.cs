using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Physics2D
    {
        public static int CircleCastNonAlloc(Vector2 origin, float radius, Vector2 direction, RaycastHit2D[] results, float distance, int layerMask)
        {
            throw new System.NotImplementedException();
        }
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            throw new System.NotImplementedException();
        }
    }
}
