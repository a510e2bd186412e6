using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.BubbleShooter
{
    public class ColoredBubble : ColoredBubbleBase
    {
        public virtual void Normalize()
        {
            throw new System.NotImplementedException();
        }
        public virtual void Randomize()
        {
            throw new System.NotImplementedException();
        }
        public void SetBubbleArtForColorBlindMode()
        {
            throw new System.NotImplementedException();
        }
    }
}
