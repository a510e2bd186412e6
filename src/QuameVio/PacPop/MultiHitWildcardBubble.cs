using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;

namespace QuameVio.PacPop
{
	/// <summary>
	/// Wildcard bubble that takes several hits; its lives come from the level data. Each pop takes
	/// a life, and only the pop on its last life really pops it.
	/// </summary>
	public class MultiHitWildcardBubble : BaseBubble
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

		/// <summary>
		/// A launched wildcard pops on its next hit.
		/// </summary>
		public override void Launch()
		{
			m_livesLeft = 1;
			base.Launch();
		}

		public override void Pop()
		{
			if (!isPopped && isPoppable && --m_livesLeft <= 0)
			{
				base.Pop();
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
