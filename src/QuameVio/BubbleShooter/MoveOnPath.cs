using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.BubbleShooter
{
    public class MoveOnPath : MonoBehaviour
    {
        public bool canMove { get; set; }
        public float counter { get; set; }
        public virtual void FixedUpdate()
        {
            throw new System.NotImplementedException();
        }
        public float maxCount { get; set; }
    }
}
