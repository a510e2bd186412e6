using UnityEngine;

namespace QuameVio.BubbleShooter.LevelEditor
{
	/// <summary>
	/// Level editor paint tool: a new bubble of its prefab for the clicked cell, and one shown
	/// while the pointer hovers.
	/// </summary>
	[System.Serializable]
	public class BubblePaintable
	{
		public GameObject bubblePrefab;

		private IBubble m_hoverBubble;

		/// <summary>
		/// A new bubble of this tool, under the editor board's bubbles; the caller places it or
		/// destroys it.
		/// </summary>
		protected IBubble GetBubble(LevelEditor levelEditor)
		{
			GameObject bubbleObj = GameObject.Instantiate(bubblePrefab);
			bubbleObj.transform.SetParent(levelEditor.board.bubbleContainer);
			return bubbleObj.GetComponent<IBubble>();
		}

		/// <summary>
		/// Puts the bubble in the cell on its layer, destroying the bubble it replaces there.
		/// </summary>
		protected void SetCell(Board board, GridPosition gridPosition, IBubble bubble)
		{
			IBubble replaced = board.GetCell(gridPosition, bubble.layer);
			if (replaced != null)
			{
				GameObject.Destroy(replaced.gameObject);
			}

			board.SetCell(gridPosition, bubble, bubble.layer);
		}

		public virtual void OnClick(LevelEditor levelEditor, GridPosition gridPosition)
		{
		}

		/// <summary>
		/// Shows a bubble of this tool over the hovered cell, without placing it on the board.
		/// </summary>
		public virtual void OnHoverEnter(LevelEditor levelEditor, GridPosition gridPosition)
		{
			if (m_hoverBubble == null)
			{
				m_hoverBubble = GetBubble(levelEditor);
			}
			OnHoverStay(levelEditor, gridPosition);
		}

		public virtual void OnHoverStay(LevelEditor levelEditor, GridPosition gridPosition)
		{
		}

		public virtual void OnHoverExit(LevelEditor levelEditor)
		{
			if (m_hoverBubble != null)
			{
				GameObject.Destroy(m_hoverBubble.gameObject);
				m_hoverBubble = null;
			}
		}
	}
}
