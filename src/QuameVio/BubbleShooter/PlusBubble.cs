using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.BubbleShooter
{
    public class PlusBubble : BaseBubble
    {
        public GameObject GetTrailEffect()
        {
            throw new System.NotImplementedException();
        }
    }
}
