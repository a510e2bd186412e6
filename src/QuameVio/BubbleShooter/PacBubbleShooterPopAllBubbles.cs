/*
 * PlayMaker action that pops every bubble through FoodBubbleShooter.PopAllBubbles and finishes in
 * the same frame.
 */
using HutongGames.PlayMaker;

namespace QuameVio.BubbleShooter {
	[ActionCategory ("Bubble Shooter")]
	public class PacBubbleShooterPopAllBubbles : BubbleShooterAction {
	    
		public override void OnEnter ()
		{
			base.OnEnter ();

			(bubbleShooter as QuameVio.PacPop.FoodBubbleShooter).PopAllBubbles ();

			Finish ();
		}
	}
}
