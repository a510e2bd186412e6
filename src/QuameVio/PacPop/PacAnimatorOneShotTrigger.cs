/*
 * Forwards an Animator state's enter and exit to the one-shot animation components on the
 * animator's own GameObject. Only components whose TriggerID equals this behaviour's TriggerID are
 * told: start events on enter, end events on exit.
 */
using UnityEngine;

namespace QuameVio.PacPop
{
	public class PacAnimatorOneShotTrigger : StateMachineBehaviour
	{
		public string TriggerID;
		
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
			PacAnimatorOneShotAnimation[] oneShotAnimations = animator.GetComponents<PacAnimatorOneShotAnimation>();
			foreach (PacAnimatorOneShotAnimation shotAnimation in oneShotAnimations)
			{
				// Unity's bool conversion skips destroyed components.
				if (shotAnimation && TriggerID.Equals(shotAnimation.TriggerID))
				{
					shotAnimation.DispatchStartEvent();
				}
			}
		}

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
			PacAnimatorOneShotAnimation[] oneShotAnimations = animator.GetComponents<PacAnimatorOneShotAnimation>();
			foreach (PacAnimatorOneShotAnimation shotAnimation in oneShotAnimations)
			{
				if (shotAnimation && TriggerID.Equals(shotAnimation.TriggerID))
				{
					shotAnimation.DispatchEndEvent();
				}
			}
		}
	}
}
