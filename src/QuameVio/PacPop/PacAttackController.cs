using UnityEngine;

namespace QuameVio.PacPop
{
	/// <summary>
	/// The launcher's hold on the bonus round (run by the scene's BonusModeLauncher): whether the
	/// level has one, starting it with its screen wipe, and whether it is running or over. The round
	/// counts as over once its tally has been added to the score.
	/// </summary>
	public class PacAttackController
	{
		private FoodBubbleShooter m_foodBubbleShooter;
		private BonusModeLauncher m_bonusModeLauncher;

		private FoodBubbleShooter foodBubbleShooter
		{
			get
			{
				if (m_foodBubbleShooter == null)
				{
					m_foodBubbleShooter = Object.FindObjectOfType<FoodBubbleShooter>();
				}
				return m_foodBubbleShooter;
			}
		}

		private BonusModeLauncher bonusModeLauncher
		{
			get
			{
				if (m_bonusModeLauncher == null)
				{
					m_bonusModeLauncher = Object.FindObjectOfType<BonusModeLauncher>();
				}
				return m_bonusModeLauncher;
			}
		}

		public bool IsPacAttackEnabled
		{
			get { return foodBubbleShooter.IsBonusModeEnabled && bonusModeLauncher != null; }
		}

		public bool IsPacAttackStarted
		{
			get { return bonusModeLauncher != null && bonusModeLauncher.isBonusModeStarted; }
		}

		public bool IsPacAttackOver
		{
			get { return bonusModeLauncher != null && bonusModeLauncher.isBonusModeOver && bonusModeLauncher.BonusModeTallyEnd; }
		}

		public void InitializePacAttack(FoodBubbleShooter foodBubbleShooter)
		{
			m_foodBubbleShooter = foodBubbleShooter;
			// The screen wipe starts at the screenwipe trigger (999) of the hero's exit clip.
			Object.FindObjectOfType<PacManAnimController>().exitEventTrigger += HandleExitEventTrigger;
			bonusModeLauncher.Initialize(foodBubbleShooter.bubbleLauncher, foodBubbleShooter);
		}

		private void HandleExitEventTrigger(int trigger)
		{
			if (trigger == 999)
			{
				bonusModeLauncher.TriggerScreenWipe();
			}
		}
	}
}
