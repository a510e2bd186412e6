using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.PacPop
{
    public class TouchInfo
    {
        public TouchInfo(Vector2 position)
        {
        }
        public Vector2 currentPosition { get; set; }
        public bool isDrag { get; set; }
    }
}
