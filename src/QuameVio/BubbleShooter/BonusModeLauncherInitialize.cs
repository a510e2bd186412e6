/*
 * A PlayMaker action that initializes the pac attack with the FoodBubbleShooter only when it is
 * enabled and not yet started, then finishes the state at once so the machine moves on either way.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using QuameVio.PacPop;
using QuameVio;
namespace QuameVio.BubbleShooter
{
    [ActionCategory("Bubble Shooter")]
    public class BonusModeLauncherInitialize : BubbleShooterAction
    {
        public override void OnEnter()
        {
            base.OnEnter();

            // The started check keeps a second entry from initializing an attack already running.
            if ((bubbleShooter as FoodBubbleShooter).pacBubbleLauncher.PacAttackController.IsPacAttackEnabled &&
                !(bubbleShooter as FoodBubbleShooter).pacBubbleLauncher.PacAttackController.IsPacAttackStarted)
            {
                (bubbleShooter as FoodBubbleShooter).pacBubbleLauncher.PacAttackController.InitializePacAttack(bubbleShooter as FoodBubbleShooter);
            }

            //otherwise its super bubble triggering this, skip.
            Finish();
        }
    }
}
