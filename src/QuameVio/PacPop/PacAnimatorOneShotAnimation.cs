/*
 * One-shot animation component tagged with a TriggerID and marked hidden when it wakes.
 */
using UnityEngine;
using QuameVio.BubbleShooter;

namespace QuameVio.PacPop
{
	public class PacAnimatorOneShotAnimation : AnimatorOneShotAnimation
	{
		public string TriggerID;
		
		private void Awake()
		{
			this.hidden = true;
		}
	}
}
