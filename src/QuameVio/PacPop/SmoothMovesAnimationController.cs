/*
 * Base MonoBehaviour that owns one SmoothMoves bone-animation instance and repeats the current
 * clip a requested number of times before handing control to the subclass. Init creates the
 * instance once under m_boneAnimPlacement and starts the first clip. PlayAnimation starts clips at
 * once or, given a delay, through WaitThenPlay. Update counts finished plays and calls
 * AnimationDone when none remain. Nothing plays until Init has run.
 */
using UnityEngine;
using System.Collections;

namespace QuameVio.PacPop
{
	public abstract class SmoothMovesAnimationController : MonoBehaviour
	{
		[SerializeField]
		private SmoothMoves.BoneAnimation m_boneAnimPrefab;

		[SerializeField]
		private Transform m_boneAnimPlacement;

		private bool m_inited;
		private string m_currentAnimation = string.Empty;
		private int m_playTimes;
		
		private SmoothMoves.BoneAnimation m_boneAnimInstance;
		private bool m_startTimeDelayActive = false;
		
		protected virtual void AnimationDone(string whichAnimation)
		{ }
		
		protected virtual void AnimationStarted(string whichAnimation)
		{ }
		
		protected virtual void UpdateNow()
		{ }

		public void DestroyAnimGameObject()
		{
			if(m_boneAnimInstance != null)
			{
				// Inited is cleared first so Update and PlayAnimation stop using the instance
				// being destroyed.
				Inited = false;
				BoneAnimInstance.Stop();
				Destroy(m_boneAnimInstance.gameObject);
			}
		}
		
		protected void SwapMaterial(Material originalMatrial, Material newMaterial)
		{
			BoneAnimInstance.SwapMaterial(originalMatrial, newMaterial);
		}
		
		private void Update()
		{
			if (Inited && !BoneAnimInstance.isPlaying)
			{
				if (!StartTimeDelayActive)
				{
					// With PlayTimes 3 there are three plays before AnimationDone. Values 0 and 1
					// both give one play, since the first decrement already reaches 0 or below.
					PlayTimes -= 1;
					
					if (PlayTimes > 0)
					{
						BoneAnimInstance.Play(CurrentAnimation);
					}
					else
					{
						AnimationDone(CurrentAnimation);
					}
				}
			}
			UpdateNow();
		}

		protected void Init(string defaultAnimationName, float delayStartingAnimTimer)
		{
			Inited = true;
			
			if (m_boneAnimInstance == null)
			{
				m_boneAnimInstance = Instantiate(m_boneAnimPrefab);
				m_boneAnimInstance.transform.ParentToAndReset(m_boneAnimPlacement);
			}
			
			PlayAnimation(defaultAnimationName, 0, false, delayStartingAnimTimer);
		}

		protected bool Inited 
		{
			get { return m_inited; }
			private set { m_inited = value; }
		}
		
		protected void PlayAnimation(string animName, int playTimes = 0, bool crossFade = false, float startTimeDelay = 0f)
		{
			if (Inited)
			{
				CurrentAnimation = animName;
				// CurrentAnimation changes at once, before a delayed clip begins. If the component
				// is inactive or disabled, no coroutine starts and the delayed clip never plays.
				if (startTimeDelay > 0f)
				{
					if(isActiveAndEnabled)
					{
						StartCoroutine(WaitThenPlay(animName, playTimes, crossFade, startTimeDelay));
					}
				}
	            else
	            {
					StartTheNewAnimation(animName, playTimes, crossFade);
	            }
			}
		}

		protected int PlayTimes
		{
			get { return m_playTimes;}
			private set { m_playTimes = value; }
		}
		
		protected bool IsPlaying 
		{ 
			get 
			{ 
				if (Inited)
				{
					// Counts as playing between repeats while plays remain, even if the instance
					// has just stopped.
					return PlayTimes > 0 ? true : BoneAnimInstance.isPlaying; 
				}
				
				return false;
			} 
		}
		
		protected string CurrentAnimation 
		{
			get { return m_currentAnimation; }
			private set { m_currentAnimation = value; }
		}
		
		protected SmoothMoves.BoneAnimation BoneAnimInstance
		{
			get { return m_boneAnimInstance; }
		}

		protected bool StartTimeDelayActive
		{
			get { return m_startTimeDelayActive; }
			set { m_startTimeDelayActive = value; }
		}

		private void StartTheNewAnimation(string animName, int playTimes, bool crossFade)
		{
			if (crossFade)
			{
				BoneAnimInstance.CrossFade(animName);						
			}
			else
			{
				BoneAnimInstance.Stop();
				BoneAnimInstance.Play(animName);
			}		
			PlayTimes = playTimes;
			
			AnimationStarted(CurrentAnimation);
		}
		
		private IEnumerator WaitThenPlay(string animName, int playTimes, bool crossFade, float startTimeDelay)
		{
			WaitForEndOfFrame endOfFrameWait = new WaitForEndOfFrame();
			// This flag keeps Update from treating the stopped instance as finished. Without it,
			// Update would decrement PlayTimes and call AnimationDone during the wait.
			StartTimeDelayActive = true;
			BoneAnimInstance.Stop();
			PlayTimes = 0;
			
			yield return endOfFrameWait; // make sure the animation is inactive before we try playing the new one
			
			yield return new WaitForSeconds(startTimeDelay);
			
			StartTheNewAnimation(animName, playTimes, crossFade);
			
			yield return endOfFrameWait; //give the animation one frame to actually start
			
			StartTimeDelayActive = false;
		}
	}
}
