using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.PacPop
{
    public class SuperPowerModifierBubble : BaseBubble
    {
        public bool IgnoreEffect { get; set; }
        public SuperType MySuperType { get; set; }
    }
}
