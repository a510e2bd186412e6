/*
 * PlayMaker action that waits for the pac attack to end. While the attack is enabled, it checks
 * IsPacAttackOver on entry and on every update, and sends yesEvent once the attack is over.
 */
using HutongGames.PlayMaker;

namespace QuameVio.BubbleShooter {

	[ActionCategory ("Bubble Shooter")]
	public class PacAttackBubbleShooterCheckWin : BubbleShooterAction {

		public FsmEvent yesEvent;

		public override void OnEnter ()
		{
			base.OnEnter ();

			// With the attack disabled there is nothing to wait for, so yesEvent fires at once.
			// The action never calls Finish; it leaves only through yesEvent.
			if ((bubbleShooter as QuameVio.PacPop.FoodBubbleShooter).pacBubbleLauncher.PacAttackController.IsPacAttackEnabled) {
				CheckWin ();
			} else {
				Fsm.Event (yesEvent);
			}
		}

		public override void OnUpdate ()
		{
			base.OnUpdate ();

			if ((bubbleShooter as QuameVio.PacPop.FoodBubbleShooter).pacBubbleLauncher.PacAttackController.IsPacAttackEnabled) {
				CheckWin ();
			}
		}

		private void CheckWin ()
		{
			if ((bubbleShooter as QuameVio.PacPop.FoodBubbleShooter).pacBubbleLauncher.PacAttackController.IsPacAttackOver) {
				Fsm.Event (yesEvent);
			}
		}
	}

}
