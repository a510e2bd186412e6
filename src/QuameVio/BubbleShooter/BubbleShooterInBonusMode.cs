/*
 * PlayMaker action that casts the shooter to FoodBubbleShooter and sends yesEvent only when bonus
 * mode is enabled and its pac attack has started; in every other case it sends noEvent, then
 * finishes.
 */
using HutongGames.PlayMaker;

namespace QuameVio.BubbleShooter {

	[ActionCategory ("Bubble Shooter")]
	public class BubbleShooterInBonusMode : BubbleShooterAction {

		public FsmEvent yesEvent;
		public FsmEvent noEvent;

		public override void OnEnter ()
		{
			base.OnEnter ();

			if ((bubbleShooter as QuameVio.PacPop.FoodBubbleShooter).IsBonusModeEnabled) {
				if ((bubbleShooter as QuameVio.PacPop.FoodBubbleShooter).pacBubbleLauncher.PacAttackController.IsPacAttackStarted) {
					Fsm.Event (yesEvent);
				} else {
					Fsm.Event (noEvent);
				}
			} else {
				Fsm.Event (noEvent);
			}

			Finish ();
		}
	}
}
