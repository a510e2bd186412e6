using QuameVio.BubbleShooter;
using UnityEngine;

namespace QuameVio.PacPop
{
	/// <summary>
	/// The launcher's hold on the bonus round: whether the level has one, starting it (bonus mode
	/// launcher and its screen wipe), and its end. The round's play is over when its waves are
	/// done or its last pellet is thrown; once that pellet has popped, the tally is shown and the
	/// round counts as over.
	/// </summary>
	public class PacAttackController : MonoBehaviour
	{
		[SerializeField]
		private FoodBubbleShooter m_foodBubbleShooter;
		[SerializeField]
		private BonusModeLauncher m_bonusModeLauncher;

		private IBubble m_lastShot;
		private bool m_isTallyShown;

		public bool IsPacAttackEnabled
		{
			get { return m_foodBubbleShooter.IsBonusModeEnabled; }
		}

		public bool IsPacAttackStarted
		{
			get { return m_bonusModeLauncher.isBonusModeStarted; }
		}

		public bool IsPacAttackOver
		{
			get { return m_bonusModeLauncher.isBonusModeOver && m_bonusModeLauncher.BonusModeTallyEnd; }
		}

		public void InitializePacAttack(FoodBubbleShooter foodBubbleShooter)
		{
			foodBubbleShooter.bubbleLauncher.BubbleThrownEvent += HandleBubbleThrown;
			m_bonusModeLauncher.Initialize(foodBubbleShooter.bubbleLauncher, foodBubbleShooter);
			m_bonusModeLauncher.TriggerScreenWipe();
		}

		private void HandleBubbleThrown(IBubble bubble)
		{
			BonusModePellet pellet = bubble as BonusModePellet;
			if (pellet != null)
			{
				m_lastShot = pellet;
				pellet.PopEvent += HandlePelletPopped;
			}
		}

		/// <summary>
		/// A pellet that pops with points fell short of every ghost: it is a miss.
		/// </summary>
		private void HandlePelletPopped(IBubble bubble)
		{
			bubble.PopEvent -= HandlePelletPopped;
			if (bubble == m_lastShot)
			{
				m_lastShot = null;
			}
			BonusModePellet pellet = (BonusModePellet)bubble;
			if (bubble.popScore > 0 && pellet.MissedEvent != null)
			{
				pellet.MissedEvent();
			}
			pellet.MissedEvent = null;
		}

		private void Update()
		{
			if (m_isTallyShown || !m_bonusModeLauncher.isBonusModeStarted || !m_bonusModeLauncher.isBonusModeOver)
			{
				return;
			}

			// the results wait for the last shot to pop
			if (m_lastShot != null)
			{
				return;
			}

			m_isTallyShown = true;
			if (!m_bonusModeLauncher.isWaveOver)
			{
				m_bonusModeLauncher.EndBonusMode();
			}
			m_bonusModeLauncher.ReportPacAttackEndAnalytics();
			Debug.Log("Bonus round over: " + m_bonusModeLauncher.shotBubbles + " shot, " + m_bonusModeLauncher.ghostHitBubbles + " ghosts hit, "
				+ m_bonusModeLauncher.missedBubbles + " missed, " + m_bonusModeLauncher.bubblesRemaining + " left; tally "
				+ (m_bonusModeLauncher.GetGhostHitBubblesScore + m_bonusModeLauncher.GetBubblesRemainingScore));
			m_bonusModeLauncher.ShowTally();
		}
	}
}
