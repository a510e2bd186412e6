using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.BubbleShooter
{
    public class BubbleCounterLabel : MonoBehaviour
    {
        public BubbleQueue bubbleQueue { get; set; }
        protected virtual void OnBubbleCountChanged(int bubbleCount)
        {
            throw new System.NotImplementedException();
        }
    }
}
