using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.PacPop
{
    public class PachinkoGhost : BaseBubble
    {
        public static void RemoveBubbleInfo(int bubbleId, IPachinko pachinko)
        {
            throw new System.NotImplementedException();
        }
    }
}
