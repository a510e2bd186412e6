using UnityEngine;

namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// The super chomp (bubble type 46). Thrown while its super is active it eats its way up the
	/// board (the launcher pops what it touches, and pops it at the top). When it activates, or a
	/// board chomp set off by the ObstacleSwap booster pops, it chomps every bubble around it.
	/// PopWithoutActivating pops it with no chomp (clearing the board).
	/// </summary>
	public class SuperChompBubble : BaseBubble, IHandleBubbleTouchBeforeActivation
	{
		[SerializeField]
		private GameObject m_artPrefab;
		[SerializeField]
		private GameObject m_superArtPrefab;
		[SerializeField]
		private float m_chompDelay = 0.1f;

		private bool m_isMagicBubbleTriggered;
		private bool m_hasChomped;

		/// <summary>
		/// A board chomp that goes off when a shot touches it or it pops.
		/// </summary>
		public bool IsMagicBubbleTriggered
		{
			get { return m_isMagicBubbleTriggered; }
			set { m_isMagicBubbleTriggered = value; }
		}

		public override void OnSpawn()
		{
			base.OnSpawn();
			SetArt(m_artPrefab, artPlacement);
		}

		public override void OnDespawn()
		{
			m_isMagicBubbleTriggered = false;
			m_hasChomped = false;
			base.OnDespawn();
		}

		/// <summary>
		/// The queued chomp shows it is the active super.
		/// </summary>
		public void SwapArtForSuperActivation()
		{
			SetArt(m_superArtPrefab, artPlacement);
		}

		public override void Activate()
		{
			Chomp();
			SchedulePop();
			base.Activate();
		}

		public override void Pop()
		{
			bool chomp = m_isMagicBubbleTriggered && isPoppable && !isPopped;
			base.Pop();
			if (chomp)
			{
				Chomp();
			}
		}

		public void PopWithoutActivating()
		{
			m_hasChomped = true;
			Pop();
		}

		public void OnBubbleTouchBeforeActivation(IBubble bubble)
		{
			if (m_isMagicBubbleTriggered && isPoppable && !isScheduledToPop && !isPopped)
			{
				Activate();
			}
		}

		/// <summary>
		/// Pops (through locks) every bubble in the six cells around, once.
		/// </summary>
		private void Chomp()
		{
			if (m_hasChomped || board == null)
			{
				return;
			}
			m_hasChomped = true;
			foreach (IBubble bubble in BubbleNeighbors.Around(board, col, row))
			{
				if (BubbleNeighbors.CanBeHit(bubble))
				{
					bubble.SchedulePopBySuper(m_chompDelay);
				}
			}
		}
	}
}
