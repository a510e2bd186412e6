using System;
using UnityEngine;
using QuameVio.PacPop;

namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// A bubble that fires a fireball when a shot touches it: the fireball bounces up the board
	/// like the bounce chomp, popping what is on its path, and the magic bubble pops.
	/// FireballBubbleFiredCallback is told first, so the shooter can make blinky bubbles hittable.
	/// </summary>
	public class MagicBubble : BaseBubble, IHandleBubbleTouchBeforeActivation
	{
		[SerializeField]
		private GameObject m_artPrefab;
		[SerializeField]
		private float m_intervalDelay = 0.05f;

		private Action m_fireballBubbleFiredCallback;

		public Action FireballBubbleFiredCallback
		{
			get { return m_fireballBubbleFiredCallback; }
			set { m_fireballBubbleFiredCallback = value; }
		}

		public override void OnSpawn()
		{
			base.OnSpawn();
			SetArt(m_artPrefab, artPlacement);
		}

		public void OnBubbleTouchBeforeActivation(IBubble bubble)
		{
			if (isPopped || isScheduledToPop || !isPoppable)
			{
				return;
			}
			if (m_fireballBubbleFiredCallback != null)
			{
				m_fireballBubbleFiredCallback();
			}
			PacPopFireballBubble.BounceUp(board, col, row, m_intervalDelay);
			SchedulePop();
		}
	}
}
