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
					List<IBubble> group = BubbleNeighbors.ColorGroup(board, neighbor);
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
	}
}
