using System.Collections.Generic;
using UnityEngine;

namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// The rainbow (bubble type 68, the Rainbow booster and the RainbowPellet pre-game booster):
	/// where it lands it matches every colour touching it. Each colour group joined to it that
	/// makes 3 with the rainbow pops, and the rainbow pops with them.
	/// </summary>
	public class RainbowBubble : BaseBubble
	{
		private const int MINIMUM_MATCH = 3;

		[SerializeField]
		private GameObject m_artPrefab;
		[SerializeField]
		private float m_matchPopInterval = 0.05f;

		public override void OnSpawn()
		{
			base.OnSpawn();
			SetArt(m_artPrefab, artPlacement);
		}

		public override void Activate()
		{
			HashSet<IBubble> matched = new HashSet<IBubble>();
			foreach (IBubble neighbor in BubbleNeighbors.Around(board, col, row))
			{
				if (neighbor is ColoredBubbleBase && !matched.Contains(neighbor) && neighbor.isPoppable && BubbleNeighbors.CanBeHit(neighbor))
				{
					List<IBubble> group = ColorGroup(neighbor);
					if (group.Count + 1 >= MINIMUM_MATCH)
					{
						for (int i = 0; i < group.Count; i++)
						{
							matched.Add(group[i]);
							group[i].SchedulePop((i + 1) * m_matchPopInterval);
						}
					}
				}
			}
			if (matched.Count > 0)
			{
				SchedulePop();
			}
			base.Activate();
		}

		/// <summary>
		/// The poppable bubbles of the start's colour joined to it through neighbouring cells.
		/// </summary>
		private List<IBubble> ColorGroup(IBubble start)
		{
			List<IBubble> group = new List<IBubble> { start };
			HashSet<IBubble> visited = new HashSet<IBubble> { start };
			for (int i = 0; i < group.Count; i++)
			{
				foreach (IBubble next in BubbleNeighbors.Around(board, group[i].col, group[i].row))
				{
					if (next is ColoredBubbleBase && next.bubbleColorMask == start.bubbleColorMask
						&& next.isPoppable && BubbleNeighbors.CanBeHit(next) && visited.Add(next))
					{
						group.Add(next);
					}
				}
			}
			return group;
		}
	}
}
