/*
 * Animates a freed pet through a chain of clips that AnimationDone advances. BreakOut leads into a
 * long BreakOut_loop, and idle alternates between Idle_Default and Idle_Alternate. The happy and
 * sad intros settle into long Happy or Sad loops, and SadtoIdle returns to idle. Setup starts
 * BreakOut at once, while the win, lose and sad-to-idle calls begin after a random delay of 0.01
 * to 1 s. The material swaps need Setup to have created the bone animation first.
 */
using UnityEngine;
using System.Collections;

namespace QuameVio.PacPop
{
	public class PacPetFreeAnimation : SmoothMovesAnimationController
	{
		[SerializeField]
		private Material m_normalMaterial;

		[SerializeField]
		private Material m_darkMaterial;

		[SerializeField]
		private Material m_lightMaterial;

		private const string HAPPY_ANIM          = "Happy";
		private const string DEFAULT_IDLE_ANIM   = "Idle_Default";
		private const string CRYING_ANIM         = "Sad";
		private const string ALTERNATE_IDLE      = "Idle_Alternate";
		private const string IDLE_TO_HAPPY       = "IdletoHappy";
		private const string IDLE_TO_SAD         = "IdletoSad";
		private const string BREAKOUT_ANIM       = "BreakOut";
		private const string BREAKOUT_LOOP_ANIM  = "BreakOut_loop";
		private const string BREAKOUT_SHRINK_ANIM= "BreakOut_shrink";
		private const string SAD_TO_IDLE         = "SadtoIdle";
		
		public void Setup()
		{
			Init(BREAKOUT_ANIM, 0f);
		}
		
		public void PlayCryAnimationForLose()
		{
			PlayAnimation(IDLE_TO_SAD, 0, false, Random.Range(0.01f, 1f));
		}

		public void PlayHappyAnimationForWin(bool forced = false)
		{
			// Unless forced, a win only interrupts the two idle clips; during any other clip the
			// call does nothing.
			if (forced)
			{
				float delay = Random.Range(0.01f, 1f);
				// The scale reset waits for the same delay as the clip start, so both happen
				// together.
				StartCoroutine(RestoreScaleAfterDelay(delay));
				PlayAnimation(IDLE_TO_HAPPY, 0, false, delay);
			}
			else if (CurrentAnimation == DEFAULT_IDLE_ANIM || CurrentAnimation == ALTERNATE_IDLE)
			{
				float delay = Random.Range(0.01f, 1f);
				StartCoroutine(RestoreScaleAfterDelay(delay));
				PlayAnimation(IDLE_TO_HAPPY, 0, false, delay);
			}
		}
		private IEnumerator RestoreScaleAfterDelay(float delay)
		{
			yield return new WaitForSeconds(delay);
			transform.localScale = Vector3.one;
		}
		public void PlayIdleAnimation()
		{
			transform.localScale = Vector3.one;
			// Integer Random.Range excludes its upper bound, so idle repeats 5 to 19 times.
			PlayAnimation(DEFAULT_IDLE_ANIM, Random.Range(5, 20));
		}
		
		public void SetDarkTexture()
		{
			SwapMaterial(m_normalMaterial, m_darkMaterial);
		}
		
		public void SetLightTexture()
		{
			SwapMaterial(m_normalMaterial, m_lightMaterial);
		}
		
		public void PlaySadToIdleAnimation()
		{
			PlayAnimation(SAD_TO_IDLE, 0, false, Random.Range(0.01f, 1f));
		}

		protected override void AnimationDone(string whichAnimation)
		{
			switch (whichAnimation)
			{
				case IDLE_TO_HAPPY:
				case HAPPY_ANIM:
				{
					// the first time we play parent animation it has a start animation and 
					// needs to play the longer version.
					PlayAnimation(HAPPY_ANIM, 99);
					break;
				}
				case ALTERNATE_IDLE:
				{
					PlayIdleAnimation();
					break;	
				}
				case DEFAULT_IDLE_ANIM:
				{
					// Range(0, 2) yields 0 or 1, and both mean a single play.
					PlayAnimation(ALTERNATE_IDLE, Random.Range(0, 2));
					break;	
				}
				case IDLE_TO_SAD:
				{
					PlayAnimation(CRYING_ANIM, 99);
					break;
				}
				case CRYING_ANIM:
				{
					// Sad restarts with another 99 plays each time they run out, so it loops until
					// another call replaces it.
					PlayAnimation(CRYING_ANIM, 99);
					break;
				}
				case BREAKOUT_ANIM:
				{
					// the first time we play parent animation it has a start animation and 
					// needs to play the longer version.
					PlayAnimation(BREAKOUT_LOOP_ANIM, 99);
					break;
				}
				case BREAKOUT_SHRINK_ANIM:
				{
					PlayAnimation(BREAKOUT_LOOP_ANIM, 99);
					break;
				}
				case SAD_TO_IDLE:
				{
					PlayIdleAnimation();
					break;	
				}
			}
		}
	}
}
