using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;

namespace QuameVio.PacPop
{
	/// <summary>
	/// A lantern that fills (SuperFillBubble) or drains (SuperDrainBubble) the level's super meter
	/// when it pops; it pops when a shot lands next to it. A level may mark one with IgnoreEffect,
	/// so its pop leaves the meter alone.
	/// </summary>
	public class SuperPowerModifierBubble : BaseBubble, IHandleBubbleLanded
	{
		[SerializeField]
		private GameObject m_artPrefab;
		[SerializeField]
		private bool m_ignoreEffect;

		private SuperType m_mySuperType;

		public bool IgnoreEffect
		{
			get { return m_ignoreEffect; }
			set { m_ignoreEffect = value; }
		}

		/// <summary>
		/// The level's super, which this lantern fills or drains.
		/// </summary>
		public SuperType MySuperType
		{
			get { return m_mySuperType; }
			set { m_mySuperType = value; }
		}

		public override void OnSpawn()
		{
			base.OnSpawn();
			SetArt(m_artPrefab, artPlacement);
		}

		public void OnBubbleLanded(IBubble thrownBubble)
		{
			if (!isPopped && !isScheduledToPop && BubbleNeighbors.AreNextTo(this, thrownBubble))
			{
				SchedulePop();
			}
		}

		protected override Dictionary<string, string> KeyAndPropertyNameMapping()
		{
			Dictionary<string, string> mapping = base.KeyAndPropertyNameMapping();
			mapping.Add("ignoreEffect", PropertyHelper<SuperPowerModifierBubble>.GetProperty(x => x.IgnoreEffect).Name);
			return mapping;
		}
	}
}
