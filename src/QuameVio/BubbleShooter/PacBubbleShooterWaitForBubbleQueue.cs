/*
 * PlayMaker action that waits until the bubble queue holds at least one bubble, checking on entry
 * and again on each update.
 */
using HutongGames.PlayMaker;

namespace QuameVio.BubbleShooter {

	[ActionCategory ("Bubble Shooter")]
	public class PacBubbleShooterWaitForBubbleQueue : BubbleShooterAction {

		public FsmEvent finishEvent;

		public override void OnEnter ()
		{
			base.OnEnter ();

			if (bubbleShooter.bubbleQueue.bubbleCount > 0)
				Fin ();
		}

		public override void OnUpdate ()
		{
			base.OnUpdate ();

			if (bubbleShooter.bubbleQueue.bubbleCount > 0)
				Fin ();
		}

		/// <summary>
		/// Sends finishEvent when one is assigned; otherwise it only marks the action finished.
		/// </summary>
		private void Fin ()
		{
			if (finishEvent != null)
				Fsm.Event (finishEvent);
			else
				Finish ();
		}
	}
}
