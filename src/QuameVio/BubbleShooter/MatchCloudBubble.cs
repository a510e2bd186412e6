using System.Collections.Generic;
using UnityEngine;

namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// A cloud that cannot be matched; it clears (pops) when a bubble next to it pops during a
	/// turn. The ObstacleSwap booster never turns it into a super chomp.
	/// </summary>
	public class MatchCloudBubble : BaseBubble, IHandleTurnStart, IHandleTurnEnd
	{
		[SerializeField]
		private GameObject m_artPrefab;

		private List<IBubble> m_watched = new List<IBubble>();

		public override void OnSpawn()
		{
			base.OnSpawn();
			SetArt(m_artPrefab, artPlacement);
		}

		public override void OnDespawn()
		{
			StopWatching();
			base.OnDespawn();
		}

		public void OnTurnStart()
		{
			StopWatching();
			foreach (IBubble neighbor in BubbleNeighbors.Around(board, col, row))
			{
				neighbor.PopEvent += OnNeighborPopped;
				m_watched.Add(neighbor);
			}
		}

		public void OnTurnEnd()
		{
			StopWatching();
		}

		private void OnNeighborPopped(IBubble neighbor)
		{
			StopWatching();
			if (!isPopped && !isScheduledToPop && !isDropped)
			{
				SchedulePop();
			}
		}

		private void StopWatching()
		{
			foreach (IBubble neighbor in m_watched)
			{
				neighbor.PopEvent -= OnNeighborPopped;
			}
			m_watched.Clear();
		}
	}
}
