/*
 * PlayMaker action that forces the FoodBubbleShooter win sequence only when IsGameWon reports a
 * win, then finishes either way.
 */
using HutongGames.PlayMaker;

namespace QuameVio.BubbleShooter {
	[ActionCategory ("Bubble Shooter")]
	public class PacBubbleShooterTriggerWinSequence : BubbleShooterAction {
	    
		public override void OnEnter ()
		{
			base.OnEnter ();

			if (bubbleShooter.IsGameWon ())
				(this.bubbleShooter as QuameVio.PacPop.FoodBubbleShooter).ForceTriggerWinSequence ();
			
			Finish ();
		}
	}
}
