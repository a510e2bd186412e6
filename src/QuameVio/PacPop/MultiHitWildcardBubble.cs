using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;

namespace QuameVio.PacPop
{
	/// <summary>
	/// Wildcard bubble that takes several hits; its lives come from the level data. Every shot
	/// landing next to it takes a life, and it pops when none is left.
	/// </summary>
	public class MultiHitWildcardBubble : BaseBubble, IHandleBubbleLanded
	{
		[SerializeField]
		private int m_livesLeft = 1;

		/// <summary>
		/// Hits still needed to pop it.
		/// </summary>
		public int LivesLeft
		{
			get { return m_livesLeft; }
			set { m_livesLeft = value; }
		}

		/// <summary>
		/// Pops at once, whatever lives are left (clearing the board).
		/// </summary>
		public void ForcePop()
		{
			m_livesLeft = 0;
			base.Pop();
		}

		public void OnBubbleLanded(IBubble thrownBubble)
		{
			if (!isPopped && !isScheduledToPop && BubbleNeighbors.AreNextTo(this, thrownBubble))
			{
				m_livesLeft--;
				if (m_livesLeft <= 0)
				{
					SchedulePop();
				}
			}
		}

		/// <summary>
		/// Level data keeps the lives under the property's own name.
		/// </summary>
		protected override Dictionary<string, string> KeyAndPropertyNameMapping()
		{
			Dictionary<string, string> mapping = base.KeyAndPropertyNameMapping();
			mapping.Add("LivesLeft", PropertyHelper<MultiHitWildcardBubble>.GetProperty(x => x.LivesLeft).Name);
			return mapping;
		}
	}
}
