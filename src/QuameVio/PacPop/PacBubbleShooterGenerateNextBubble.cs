/*
 * PlayMaker action that asks the bubble queue for its next bubble and finishes at once, logging a
 * message when generation fails.
 */
using HutongGames.PlayMaker;

namespace QuameVio.PacPop {

	[ActionCategory ("Bubble Shooter")]
	public class PacBubbleShooterGenerateNextBubble : PacBubbleShooterAction {
	    
		/// <summary>
		/// Passed to GenerateNextBubble; when it is false, a successful generation is followed by
		/// an immediate Reposition of the queue.
		/// </summary>
		public bool playAnimation = true;

		public override void OnEnter ()
		{
			base.OnEnter ();

			if (bubbleShooter.bubbleQueue.GenerateNextBubble (playAnimation)) {
				if (!playAnimation)
					bubbleShooter.bubbleQueue.Reposition ();
			} else {
				UnityEngine.Debug.Log ("BubbleQueue failed to generate next bubble.");
			}

			Finish ();
		}
	}
}
