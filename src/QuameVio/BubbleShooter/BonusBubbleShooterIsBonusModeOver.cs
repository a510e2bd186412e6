/*
 * A PlayMaker action that, on entering its state, fires yesEvent when pac attack is disabled or
 * has both started and ended, and noEvent while it is enabled but not yet over. It assumes
 * bubbleShooter is a FoodBubbleShooter.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using QuameVio.PacPop;
using QuameVio;
namespace QuameVio.BubbleShooter
{
    [ActionCategory("Bubble Shooter")]
    public class BonusBubbleShooterIsBonusModeOver : BubbleShooterAction
    {
        public FsmEvent yesEvent;
        public FsmEvent noEvent;

        public override void OnEnter()
        {
            base.OnEnter();

            if ((bubbleShooter as FoodBubbleShooter).pacBubbleLauncher.PacAttackController.IsPacAttackEnabled)
            {
                if ((bubbleShooter as FoodBubbleShooter).pacBubbleLauncher.PacAttackController.IsPacAttackOver &&
                    (bubbleShooter as FoodBubbleShooter).pacBubbleLauncher.PacAttackController.IsPacAttackStarted)
                {
                    Fsm.Event(yesEvent);
                }
                else
                {
                    Fsm.Event(noEvent);
                }
            }
            else
            {
                // With pac attack disabled there is nothing to wait for, so the answer is yes at
                // once.
                Fsm.Event(yesEvent);
            }
        }
    }
}
