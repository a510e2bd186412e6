// Stands in for the game's analytics service: prints what it is asked.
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
            Debug.Log("analytics: InGameLoadingEnd");
        }
        public void LevelWin(int levelIndex, int score, int bubblesThrown, int bubblesRemaining, int boostersUsed, int supersUsed)
        {
            Debug.Log(string.Format("analytics: LevelWin level={0} score={1} thrown={2} remaining={3} boosters={4} supers={5}",
                levelIndex, score, bubblesThrown, bubblesRemaining, boostersUsed, supersUsed));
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
