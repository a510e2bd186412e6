using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.PacPop
{
    public class ColorlessFoodBubble : BaseBubble
    {
        public Action FlyToCallback { get; set; }
        public Vector3 FlyToPosition { get; set; }
        public event Action<ColorlessFoodBubble> RequestFlyToPosition;
    }
}
