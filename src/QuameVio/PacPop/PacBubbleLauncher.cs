using System;
using UnityEngine;
using QuameVio.BubbleShooter;

namespace QuameVio.PacPop
{
	/// <summary>
	/// The hero's launcher: throwing waits for BubblesCanBeThrown (set once the hero's intro or
	/// super animation is done), aiming reads through the game camera. While a super is active a
	/// thrown super chomp eats the bubbles it touches and pops at the top instead of landing; the
	/// other supers land and go off where they land.
	/// </summary>
	public class PacBubbleLauncher : BubbleLauncher
	{
		/// <summary>
		/// Points and zone of a wall bounce off a pachinko zone.
		/// </summary>
		public event Action<int, IPachinko> bounceActionFromShooter;

		[SerializeField]
		private PacManAnimController m_pacManAnimController;
		[SerializeField]
		private SpriteRenderer[] m_tintedArt = new SpriteRenderer[0];
		[SerializeField]
		private Color m_superTint = new Color(0.3f, 0.5f, 1f);
		[SerializeField]
		private PachinkoZone m_leftWallZone;
		[SerializeField]
		private PachinkoZone m_rightWallZone;

		private PacAttackController m_pacAttackController = new PacAttackController();
		private bool m_isPachinkoComplete;

		public bool BubblesCanBeThrown { get; set; }
		public bool popSuperThrownBubbleAtTop { get; set; }
		public Camera GameCamera { get; set; }

		public PacAttackController PacAttackController
		{
			get { return m_pacAttackController; }
		}

		protected override Camera aimCamera
		{
			get { return GameCamera != null ? GameCamera : Camera.main; }
		}

		protected override bool canShoot
		{
			get { return BubblesCanBeThrown && base.canShoot; }
		}

		protected override bool passesThrough
		{
			get { return popSuperThrownBubbleAtTop; }
		}

		/// <summary>
		/// Callback of the hero's intro or super animation: throwing may start (the intro popup
		/// turned input off until then).
		/// </summary>
		public void AllowBubblesToBeThrown(PacManAnimStates state)
		{
			BubblesCanBeThrown = true;
			inputEnabled = true;
		}

		/// <summary>
		/// The queue's bubbles come in to the hero.
		/// </summary>
		public void PlayIntro()
		{
			bubbleQueue.PlayIntro();
		}

		public void PlayPacManAnimation(PacManAnimStates state, Action<PacManAnimStates> callbackOnDone)
		{
			m_pacManAnimController.SetAnimationState(state, callbackOnDone);
		}

		/// <summary>
		/// Tints the launcher's art while a super is active.
		/// </summary>
		public void ForceTurnBlue(bool turnBlue)
		{
			foreach (SpriteRenderer art in m_tintedArt)
			{
				art.color = turnBlue ? m_superTint : Color.white;
			}
		}

		/// <summary>
		/// The level is won: wall bounces score no more.
		/// </summary>
		public void TriggerPachinkoComplete()
		{
			m_isPachinkoComplete = true;
		}

		protected override void OnWallBounce(bool leftWall)
		{
			PachinkoZone zone = leftWall ? m_leftWallZone : m_rightWallZone;
			if (zone != null && !m_isPachinkoComplete && bounceActionFromShooter != null)
			{
				bounceActionFromShooter(zone.Points, zone);
			}
		}

		protected override void OnHit(IBubble bubble, GridPosition hit, Vector2 position)
		{
			if (!popSuperThrownBubbleAtTop || !(bubble is SuperChompBubble))
			{
				base.OnHit(bubble, hit, position);
				return;
			}
			if (hit != null)
			{
				foreach (IBubble eaten in board.GetCells(hit))
				{
					if (eaten.isPoppable && !eaten.isPopped && !eaten.isScheduledToPop)
					{
						eaten.Pop();
					}
				}
				return;
			}
			Stop();
			bubble.Pop();
		}
	}
}
