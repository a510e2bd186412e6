/*
 * Sets a low-bubble animator flag from the remaining count, then runs the base label update, and
 * skips both while bubbles are infinite.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuameVio.BubbleShooter
{
	public class PacBubbleCounterLabel : BubbleCounterLabel
	{
		[SerializeField]
		private Animator animator;
		[SerializeField]
		private int lowBubbleThreshold;


        protected override void OnBubbleCountChanged(int bubbleCount)
        {
           
            if (bubbleQueue.isBubbleInfinite)
                return;

            if (animator != null)
            {
                // With a threshold of 5, a count of 4 sets the flag and a count of 5 clears it.
                animator.SetBool("LowBubbles", bubbleCount < lowBubbleThreshold);
            }

            base.OnBubbleCountChanged(bubbleCount);

        }
    }
}
