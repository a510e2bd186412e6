using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.BubbleShooter
{
    public class BubbleQueue : MonoBehaviour
    {
        public IBubble activeBubble { get; set; }
        public int bubbleCount { get; set; }
        public BubbleDatabase bubbleDatabase { get; set; }
        public List<IBubble> bubbles { get; set; }
        public int bubblesGenerated { get; set; }
        public bool GenerateNextBubble(bool playAnimation)
        {
            throw new System.NotImplementedException();
        }
        public void InsertBubbleInQueue(int bubbleType)
        {
            throw new System.NotImplementedException();
        }
        public bool isBubbleInfinite { get; set; }
        public void ReplaceActiveBubble(int bubbleType)
        {
            throw new System.NotImplementedException();
        }
        public void ReplaceBubbleInQueue(IBubble bubble, int index)
        {
            throw new System.NotImplementedException();
        }
        public void Reposition()
        {
            throw new System.NotImplementedException();
        }
    }
}
