// Stand-in for the game's analytics service: prints each event it is asked to track.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.ServerService;

namespace QuameVio.PacPop
{
	public class PacManAnalyticsService : MonoBehaviour, IService
	{
		public void InGameLoadingEnd()
		{
			Debug.Log("Analytics stand-in: in-game loading end");
		}

		public void InGameLoadingStart()
		{
			Debug.Log("Analytics stand-in: in-game loading start");
		}

		public void LevelWin(int levelIndex, int score, int bubblesThrown, int bubblesRemaining, int boostersUsed, int supersUsed)
		{
			Debug.Log("Analytics stand-in: level win, level " + levelIndex + ", score " + score + ", thrown " + bubblesThrown
				+ ", remaining " + bubblesRemaining + ", boosters " + boostersUsed + ", supers " + supersUsed);
		}

		public void MapLoadingEnd()
		{
			Debug.Log("Analytics stand-in: map loading end");
		}

		public void MapLoadingStart()
		{
			Debug.Log("Analytics stand-in: map loading start");
		}

		public void PacAttackEnd(int bubblesRemaining, bool wave1Cleared, bool wave2Cleared, bool wave3Cleared, bool wave4Cleared, int missedBubbles, int shotBubbles, int ghostHitBubbles, int scoreEnd, string waveSetName)
		{
			Debug.Log("Analytics stand-in: bonus round end, wave set " + waveSetName + ", bubbles remaining " + bubblesRemaining
				+ ", waves cleared " + wave1Cleared + "/" + wave2Cleared + "/" + wave3Cleared + "/" + wave4Cleared
				+ ", missed " + missedBubbles + ", shot " + shotBubbles + ", ghost hits " + ghostHitBubbles + ", score " + scoreEnd);
		}

		public void PacAttackStart(int bubblesStartedWith, string waveSetName)
		{
			Debug.Log("Analytics stand-in: bonus round start, wave set " + waveSetName + ", bubbles " + bubblesStartedWith);
		}
	}
}
