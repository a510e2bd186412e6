using UnityEngine;
using QuameVio.PacPop;

/// <summary>
/// MultiHitWildBubblePaintable. Hovers over grid position to hint where
/// placement will occur.
/// </summary>

namespace QuameVio.BubbleShooter.LevelEditor
{
	/// <summary>
	/// Editor tool that places a wildcard bubble needing several hits; an existing one in the
	/// target cell is reused rather than replaced.
	/// </summary>
	public class MultiHitWildBubblePaintable : BubblePaintable
	{
		/// <summary>
		/// Lives given to every bubble this tool places or updates.
		/// </summary>
		public int liveStates;

		/// <summary>
		/// On click place bubble at mouse position.
		/// </summary>
		public override void OnClick(LevelEditor levelEditor, GridPosition gridPosition)
		{
			MultiHitWildcardBubble bubbleObj = this.GetBubble(levelEditor) as MultiHitWildcardBubble;
			// The lookup uses the new bubble's layer, so only a bubble on that same layer counts
			// as existing.
			IBubble bubble = levelEditor.board.GetCell(gridPosition, bubbleObj.layer);
			
			if ( bubble == null ||
			     (bubble is MultiHitWildcardBubble) == false)
			{
				(bubbleObj as MultiHitWildcardBubble).LivesLeft = liveStates;
				SetCell(levelEditor.board, gridPosition, bubbleObj);
			}
			else
			{

				MultiHitWildcardBubble wildBubble = (bubble as MultiHitWildcardBubble);
				wildBubble.LivesLeft = liveStates;

				// The fresh bubble from GetBubble is not placed here, so it is destroyed to avoid
				// leaving a stray object in the scene.
				GameObject.Destroy(bubbleObj.gameObject);
			}
		}

		public override void OnHoverEnter(LevelEditor levelEditor, GridPosition gridPosition)
		{
			base.OnHoverEnter(levelEditor, gridPosition);
		}

		public override void OnHoverStay(LevelEditor levelEditor, GridPosition gridPosition)
		{
			
		}

		public override void OnHoverExit(LevelEditor levelEditor)
		{
			base.OnHoverExit(levelEditor);
		}
	}
}
