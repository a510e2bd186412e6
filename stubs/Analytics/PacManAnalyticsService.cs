using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.PacPop
{
    public class PacManAnalyticsService : MonoBehaviour
    {
        public void InGameLoadingEnd()
        {
            throw new System.NotImplementedException();
        }
        public void InGameLoadingStart()
        {
            throw new System.NotImplementedException();
        }
        public void MapLoadingEnd()
        {
            throw new System.NotImplementedException();
        }
        public void MapLoadingStart()
        {
            throw new System.NotImplementedException();
        }
        public void PacAttackEnd(int bubblesRemaining, bool wave1Cleared, bool wave2Cleared, bool wave3Cleared, bool wave4Cleared, int missedBubbles, int shotBubbles, int ghostHitBubbles, int scoreEnd, string waveSetName)
        {
            throw new System.NotImplementedException();
        }
        public void PacAttackStart(int bubblesStartedWith, string waveSetName)
        {
            throw new System.NotImplementedException();
        }
    }
}
