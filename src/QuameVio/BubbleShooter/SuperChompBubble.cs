using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.BubbleShooter
{
    public class SuperChompBubble : BaseBubble
    {
        public bool IsMagicBubbleTriggered { get; set; }
        public void PopWithoutActivating()
        {
            throw new System.NotImplementedException();
        }
        public void SwapArtForSuperActivation()
        {
            throw new System.NotImplementedException();
        }
    }
}
