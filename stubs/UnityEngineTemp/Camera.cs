using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main { get; set; }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            throw new System.NotImplementedException();
        }
    }
}
