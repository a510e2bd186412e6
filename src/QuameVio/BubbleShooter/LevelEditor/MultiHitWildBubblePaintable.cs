/*
 * Paint tool for the level editor: a click places a new multi-hit wildcard bubble with liveStates
 * lives, or, if one already sits in that cell and layer, only resets its lives.
 */
using UnityEngine;
using QuameVio.PacPop;

/// <summary>
/// MultiHitWildBubblePaintable. Hovers over grid position to hint where
/// placement will occur.
/// </summary>

namespace QuameVio.BubbleShooter.LevelEditor
{
	public class MultiHitWildBubblePaintable : BubblePaintable
	{
		/// <summary>
		/// Lives given to each bubble this tool places or repaints.
		/// </summary>
		public int liveStates;

		/// <summary>
		/// On click place bubble at mouse position.
		/// </summary>
		public override void OnClick(LevelEditor levelEditor, GridPosition gridPosition)
		{
			MultiHitWildcardBubble newBubble = this.GetBubble(levelEditor) as MultiHitWildcardBubble;
			IBubble existingBubble = levelEditor.board.GetCell(gridPosition, newBubble.layer);
			
			if ( existingBubble == null ||
			     (existingBubble is MultiHitWildcardBubble) == false)
			{
				newBubble.LivesLeft = liveStates;
				SetCell(levelEditor.board, gridPosition, newBubble);
			}
			else
			{

				(existingBubble as MultiHitWildcardBubble).LivesLeft = liveStates;

				// The bubble from GetBubble goes unused here, so it is destroyed and repainting
				// leaves no stray object.
				GameObject.Destroy(newBubble.gameObject);
			}
		}

		public override void OnHoverEnter(LevelEditor levelEditor, GridPosition gridPosition)
		{
			base.OnHoverEnter(levelEditor, gridPosition);
		}

		/// <summary>
		/// Left empty; unlike enter and exit, the base handling is not called.
		/// </summary>
		public override void OnHoverStay(LevelEditor levelEditor, GridPosition gridPosition)
		{
			
		}

		public override void OnHoverExit(LevelEditor levelEditor)
		{
			base.OnHoverExit(levelEditor);
		}
	}
}
