using UnityEngine;

namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// A steel cover on layer 3 over a bubble: the bubble under it is locked. At the end of every
	/// turn the cover slides one cell sideways onto the next covered-free bubble (turning back at a
	/// wall or a gap), freeing the one it leaves. It pops or drops with the bubble under it.
	/// </summary>
	public class MovingSteelBubble : BaseBubble, IHandleTurnStart, IHandleTurnEnd
	{
		private const int STEEL_LAYER = 3;

		[SerializeField]
		private GameObject m_artPrefab;

		private IBubble m_affectedBubble;
		private HexDirection m_direction = HexDirection.right;

		/// <summary>
		/// The layer the board set it on (a super parks it higher), STEEL_LAYER before that.
		/// </summary>
		public override int layer { get { return base.layer > 0 ? base.layer : STEEL_LAYER; } }

		/// <summary>
		/// The bubble it locks.
		/// </summary>
		public IBubble affectedBubble
		{
			get { return m_affectedBubble; }
		}

		public override void OnSpawn()
		{
			base.OnSpawn();
			SetArt(m_artPrefab, artPlacement);
		}

		public override void OnDespawn()
		{
			Release();
			m_direction = HexDirection.right;
			base.OnDespawn();
		}

		public void OnTurnStart()
		{
			if (m_affectedBubble == null)
			{
				Cover(board.GetCell(col, row));
			}
		}

		public void OnTurnEnd()
		{
			if (isPopped || isDropped || isScheduledToPop || m_affectedBubble == null)
			{
				return;
			}
			for (int tries = 0; tries < 2; tries++)
			{
				GridPosition next = Board.GetNeighborIndex(col, row, m_direction, 1);
				IBubble target = board.GetCell(next);
				if (target != null && board.GetCell(next, STEEL_LAYER) == null && BubbleNeighbors.CanBeHit(target))
				{
					Release();
					board.RemoveCell(col, row, STEEL_LAYER);
					board.SetCell(next, this, STEEL_LAYER);
					Cover(target);
					return;
				}
				m_direction = m_direction == HexDirection.right ? HexDirection.left : HexDirection.right;
			}
		}

		public override void Pop()
		{
			Release();
			base.Pop();
		}

		private void Cover(IBubble bubble)
		{
			m_affectedBubble = bubble;
			if (bubble != null)
			{
				bubble.AddLock();
				bubble.PopEvent += OnAffectedBubbleGone;
				bubble.DropEvent += OnAffectedBubbleDropped;
			}
		}

		/// <summary>
		/// Unlocks the covered bubble and stops following it.
		/// </summary>
		private void Release()
		{
			if (m_affectedBubble != null)
			{
				m_affectedBubble.PopEvent -= OnAffectedBubbleGone;
				m_affectedBubble.DropEvent -= OnAffectedBubbleDropped;
				m_affectedBubble.RemoveLock();
				m_affectedBubble = null;
			}
		}

		private void OnAffectedBubbleGone(IBubble bubble)
		{
			m_affectedBubble = null;
			Pop();
		}

		private void OnAffectedBubbleDropped(IBubble bubble)
		{
			m_affectedBubble = null;
			Drop();
		}
	}
}
