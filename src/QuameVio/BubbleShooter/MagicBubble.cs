using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.BubbleShooter
{
    public class MagicBubble : BaseBubble
    {
        public Action FireballBubbleFiredCallback { get; set; }
    }
}
