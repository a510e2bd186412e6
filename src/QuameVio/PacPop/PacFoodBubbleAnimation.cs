/*
 * Runs a food bubble's idle behaviour. Setup starts the default idle after a random delay of 0.01
 * to 1 s, and AnimationDone picks the next clip each time one finishes, returning to idle after
 * any other clip.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace QuameVio.PacPop
{
	public class PacFoodBubbleAnimation : SmoothMovesAnimationController
	{
		private const string DEFAULT_IDLE_ANIM = "Idle_default";
		private const string CRYING_ANIM       = "Idle_cry";
		private const string LOOK_AROUND_ANIM  = "Idle_lookaround";
		
		private bool m_initJustCalled;
		
		public void Setup()
		{
			Init(DEFAULT_IDLE_ANIM, Random.Range(0.01f, 1f));
			m_initJustCalled = true;
		}
		
		public void PlayCryAnimationForLose()
		{
			PlayAnimation(CRYING_ANIM, 99, false, Random.Range(0.01f, 1f));
		}
		
		public void SecondChancePetReset()
		{
			PlayIdleAnimation();
		}
		
		private void PlayIdleAnimation()
		{
			PlayAnimation(DEFAULT_IDLE_ANIM, Random.Range(2, 11));
		}		
		
		protected override void AnimationDone(string whichAnimation)
		{
			switch (whichAnimation)
			{
				case DEFAULT_IDLE_ANIM:
				{
					// Right after Setup, the single idle pass is followed by a full idle run of 2
					// to 10 plays. Later idle runs lead to look-around when the roll is 0 to 50
					// (51 in 100), otherwise to crying.
					if (m_initJustCalled)
					{
						m_initJustCalled = false;
						PlayIdleAnimation();
					}
					else if (Random.Range(0, 100) <= 50)
					{
						PlayAnimation(LOOK_AROUND_ANIM, Random.Range(0, 3));
					}
					else
					{
						PlayAnimation(CRYING_ANIM, Random.Range(0, 3));
					}
					break;
				}
				default:
				{
					PlayIdleAnimation();
					break;
				}
			}
		}
	}
}
