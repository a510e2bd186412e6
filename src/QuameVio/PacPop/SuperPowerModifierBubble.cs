using UnityEngine;
using QuameVio.BubbleShooter;

namespace QuameVio.PacPop
{
	/// <summary>
	/// A coloured lantern that pops in a colour match like any coloured bubble and then fills
	/// (SuperFillBubble) or drains (SuperDrainBubble) the super meter of its colour. One set to
	/// ignore its effect leaves the meter alone.
	/// </summary>
	public class SuperPowerModifierBubble : ColoredBubble
	{
		[SerializeField]
		private bool m_ignoreEffect;

		private SuperType m_mySuperType;

		public bool IgnoreEffect
		{
			get { return m_ignoreEffect; }
		}

		/// <summary>
		/// The level's super, set when the lantern is put on the board.
		/// </summary>
		public SuperType MySuperType
		{
			get { return m_mySuperType; }
			set { m_mySuperType = value; }
		}
	}
}
