/*
 * Covers the bubble sharing its cell and, every turn, alternately hides and reveals it. While
 * hidden, the covered bubble loses its collider, is drawn at half alpha and holds a lock, and the
 * shrink animator's "Scan" flag is on. The covered bubble is found lazily with board.GetCell(col,
 * row) and its pop and drop events are subscribed, so popping or dropping it pops this bubble, and
 * popping this bubble pops it. A thrown bubble landing on this cell is popped and passes its
 * colour to the covered bubble. OnSpawn must run before hasShrunk is set on a found bubble, since
 * it fetches the animator.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace QuameVio.BubbleShooter
{
	public class BlinkyBubble : BaseBubble, IHandleBubbleLanded, IHandleTurnStart, IHandleZOrderOnBoard, IHandlePacSuperSpecialCase
	{
		#region KEY_VALUE_PROPERTIES

		[SerializeField]
		private TextMesh m_editorLabel;

		#endregion

		/// <summary>
		/// The bubble covered by this one; null until GetBubbleReference finds it, and cleared on
		/// despawn.
		/// </summary>
		private IBubble m_affectedBubble;

		[SerializeField]
		private GameObject m_shrinkArt;
		private Animator m_shrinkAnimator;

		private bool m_hasShrunk;
		/// <summary>
		/// Guards TryAgainAtEndOfFrame so that at most one retry waits at a time.
		/// </summary>
		private bool m_isRunning = false;
		/// <summary>
		/// Makes CleanUpAffectedBubble run once per spawn; OnDespawn resets it for pooled reuse.
		/// </summary>
		private bool m_isCleanedUp = false;

		#region IBubble

		public override int layer { get { return 2; } }

		#endregion

		#region PUBLIC_METHODS

		public void EditorSetAffectedBubble(IBubble bubble)
		{
			affectedBubble = bubble;
		}

		public void EditorShowLabel(bool IsOn)
		{
			if(!m_editorLabel.gameObject.activeSelf)
			{
				m_editorLabel.gameObject.SetActive(true);
			}

			if(IsOn)
			{
				m_editorLabel.text = "On";
			}
			else
			{
				m_editorLabel.text = "Off";
				// Only "Off" touches the covered bubble, dimming it to half alpha; "On" leaves its
				// alpha as it is.
				ChangeAlphaOnBubble(affectedBubble, .5f);
			}
		}

		public bool EditorSetHasShrunk
		{
			get { return hasShrunk; }
			set { hasShrunk = value; }
		}

		#endregion

		#region PRIVATE_METHODS

		private IBubble affectedBubble
		{
			get { return m_affectedBubble; }
			set { m_affectedBubble = value; }
		}

		public bool hasShrunk
		{
			get { return m_hasShrunk; }
			// Each set reapplies the full hidden or shown state, even when the value is unchanged.
			// If no covered bubble can be found yet, the value is reapplied at end of frame, and
			// again every frame until a bubble turns up.
			set
			{
				m_hasShrunk = value;

				GetBubbleReference();

				if(affectedBubble != null)
				{
					// Reveal/Hide shrunk bubble
					if (m_hasShrunk)
					{
						// hide the bubble
						affectedBubble.collider2d.enabled = false;
						ChangeAlphaOnBubble(affectedBubble, .5f);
						affectedBubble.AddLock();
						m_shrinkAnimator.SetBool("Scan", true);
					}
					else
					{
						// show the bubble
						affectedBubble.collider2d.enabled = true;
						ChangeAlphaOnBubble(affectedBubble, 1f);
						affectedBubble.RemoveLock();
						m_shrinkAnimator.SetBool("Scan", false);
					}
				}
				else
				{
					// This blinky was trying to reference the bubble its checkerboarded with but the board
					// was still in its clearing phase. As such,
					// we'll take a cheap method and try to execute this again after we know everything is settled.
					StartCoroutine(TryAgainAtEndOfFrame(m_hasShrunk));
				}
			}
		}

		/// <summary>
		/// Used by the pacman boss to hide the visuals when changing the state of the board.
		/// </summary>
		public void SuperBoardChangeStart()
		{
			if(bubbleArt != null)
			{
				bubbleArt.gameObject.SetActive(false);
			}
		}

		public void SuperRestoreVisuals()
		{
			if (bubbleArt != null)
			{
				bubbleArt.gameObject.SetActive(true);
			}
		}

		#endregion

		#region COROUTINES

		private IEnumerator TryAgainAtEndOfFrame(bool hasShrunkValue)
		{
			if(!m_isRunning)
			{
				m_isRunning = true;
				yield return new WaitForEndOfFrame();
				// Cleared before reapplying, so the setter can queue another retry if the cell is
				// still empty.
				m_isRunning = false;
				hasShrunk = hasShrunkValue;
			}
		}

		#endregion

		#region IPoolable

		public override void OnSpawn()
		{
			base.OnSpawn();

			// Setup shrink bubble
			SetArt(m_shrinkArt, artPlacement);
			m_shrinkAnimator = bubbleArt.GetComponent<Animator>();

			m_editorLabel.gameObject.SetActive(false);
		}

		public override void OnDespawn()
		{
			affectedBubble = null;
			m_isCleanedUp = false;
			disableAnimatorOnHide = false;
			base.OnDespawn();
		}

		#endregion	
		
		#region JSON_SERIALIZATION

		protected override Dictionary<string, string> KeyAndPropertyNameMapping()
		{
			Dictionary<string, string> mapping = base.KeyAndPropertyNameMapping();
			// Adds a hasShrunk key mapped to the name of the hasShrunk property, read from a
			// lambda rather than written as text.
			mapping.Add("hasShrunk",PropertyHelper<BlinkyBubble>.GetProperty(x=>x.hasShrunk).Name);
			return mapping;
		}

		#endregion

		#region Overrides

		public override void Drop()
		{
			// Cleanup unsubscribes from the covered bubble first, so popping it here does not call
			// back into this bubble's Pop or Drop. A dropped blinky pops instead of falling, and
			// takes the covered bubble with it.
			CleanUpAffectedBubble();

			if (affectedBubble != null && !affectedBubble.isPopped && !affectedBubble.isScheduledToPop && !affectedBubble.isDropped)
			{
				affectedBubble.Pop();
			}

			if (!isPopped && !isScheduledToPop && !isDropped)
			{
				Pop();
			}
		}

		public override void Pop()
		{
			CleanUpAffectedBubble();
            
			// Unlike Drop, this also leaves alone a covered bubble whose GameObject is inactive.
			if (affectedBubble != null && !affectedBubble.isPopped && !affectedBubble.isScheduledToPop && !affectedBubble.isDropped && affectedBubble.gameObject.activeSelf)
			{
				affectedBubble.Pop();
			}

			base.Pop();
		}

		#endregion

		/// <summary>
		/// Restores the covered bubble to visible, unlocked and full alpha, and removes both
		/// handlers. The reference itself is kept, so Pop and Drop can still pop the bubble
		/// afterwards.
		/// </summary>
		private void CleanUpAffectedBubble()
		{
			if (affectedBubble != null && !m_isCleanedUp) {
				m_isCleanedUp = true;

				affectedBubble.collider2d.enabled = true;
				affectedBubble.RemoveLock();
				ChangeAlphaOnBubble(affectedBubble, 1);
				affectedBubble.PopEvent -= OnAffectedBubblePopped;
				affectedBubble.DropEvent -= OnAffectedBubbleDropped;
			}
		}

		private void OnAffectedBubblePopped(IBubble bubble)
		{
			Pop();
		}

		private void OnAffectedBubbleDropped(IBubble bubble) 
		{
			Drop();
		}

		/// <summary>
		/// Changes only the alpha of the first SpriteRenderer under the bubble's art and keeps its
		/// colour; a null bubble, art or renderer is ignored.
		/// </summary>
		private void ChangeAlphaOnBubble(IBubble bubble, float alpha)
		{
			if(bubble != null && bubble.bubbleArt != null)
			{
				SpriteRenderer sr = bubble.bubbleArt.GetComponentInChildren<SpriteRenderer>();

				if(sr != null)
				{
					Color color = sr.color;
					color.a = alpha;
					sr.color = color;
				}
			}
		}

		#region IHandleBubbleLanded

		/// <summary>
		/// Only a thrown bubble landing on this bubble's own cell counts, and it is popped and
		/// activated either way. If it was already scheduled to pop, the covered bubble is unlocked
		/// and popped too. Otherwise the covered bubble is set back into its cell at its own layer
		/// and takes the thrown bubble's colour.
		/// </summary>
		public virtual void OnBubbleLanded(IBubble thrownBubble)
		{
			// Check if we landed on this bubble
			if (thrownBubble.col == col &&
				thrownBubble.row == row)
			{
				bool shouldReColor = false;
				BubbleColorMask normalBubbleMask = BubbleColorMask.blue;
				normalBubbleMask = thrownBubble.bubbleColorMask;
				shouldReColor = true;

				bool isThrownBubbleScheduledToPop = false;
				// re-color the thrown bubble to be lit
				if(thrownBubble.isScheduledToPop)
				{
					// remove the lock on the bubble below
					if(affectedBubble != null)
					{
						affectedBubble.RemoveLock();
						affectedBubble.Pop();
					}

					isThrownBubbleScheduledToPop = true;
				}

				thrownBubble.Pop();
				thrownBubble.Activate();

				if (shouldReColor && !isThrownBubbleScheduledToPop && affectedBubble != null)
				{
					board.SetCell(affectedBubble.col, affectedBubble.row, affectedBubble, affectedBubble.layer);
					affectedBubble.bubbleColorMask = normalBubbleMask;
				}
			}
		}

		#endregion

		#region IHandleTurnStart

		public void OnTurnStart()
		{
			GetBubbleReference();
			// This bubble's own collider is switched off every turn;
			// ForceCollisionOnForMagicBubble turns it back on. The hidden state flips only while a
			// covered bubble exists and is not popped.
			collider2d.enabled = false;

			// Need to block collider on affectedBubble
			if(affectedBubble != null && !affectedBubble.isPopped)
			{
				hasShrunk = !hasShrunk;
			}
		}

		#endregion

	    public void ForceCollisionOnForMagicBubble()
	    {
			collider2d.enabled = true;
	    }

		#region IHandleZOrderOnBoard

		public void HandleZOrderingOnBoard()
		{
		}

		#endregion

		#region IHandleColorBindHandling

		public void SetBubbleArtForColorBlindMode()
		{
			StartCoroutine(RefreshAffectedBubble());
		}

		/// <summary>
		/// Waits a frame before re-reading the cell, so the handlers move to whatever bubble holds
		/// it then. The old subscription is dropped first so no handler stays on a replaced bubble.
		/// </summary>
		private IEnumerator RefreshAffectedBubble()
		{
			if(affectedBubble != null)
			{
				affectedBubble.PopEvent -= OnAffectedBubblePopped;
				affectedBubble.DropEvent -= OnAffectedBubbleDropped;
			}

			yield return new WaitForEndOfFrame();

			affectedBubble = board.GetCell(col, row);

			if (affectedBubble != null)
			{
				affectedBubble.PopEvent += OnAffectedBubblePopped;
				affectedBubble.DropEvent += OnAffectedBubbleDropped;
			}
		}

		#endregion

		#region Helper

		/// <summary>
		/// Looks up the cell only while no bubble is held, so each bubble found gets both handlers
		/// exactly once.
		/// </summary>
		private void GetBubbleReference()
		{
			if(affectedBubble == null)
			{
				affectedBubble = board.GetCell(col, row);

				if(affectedBubble != null)
				{
					affectedBubble.PopEvent += OnAffectedBubblePopped;
					affectedBubble.DropEvent += OnAffectedBubbleDropped;
				}
			}
		}

		#endregion
	}
}
