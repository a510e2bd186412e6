using System.Collections.Generic;

namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// The bubbles around a cell, for special bubbles that react to their neighbours.
	/// </summary>
	public static class BubbleNeighbors
	{
		/// <summary>
		/// Bubbles parked under a super's power pellets sit on layers 666 to 776.
		/// </summary>
		private const int PARKED_LAYER = 666;
		private const int PELLET_LAYER = 777;

		/// <summary>
		/// True for a board bubble a super may pop: not already going, and not a bubble parked
		/// under a power pellet (its pellet stands for it).
		/// </summary>
		public static bool CanBeHit(IBubble bubble)
		{
			return !bubble.isPopped && !bubble.isScheduledToPop && !bubble.isDropped
				&& (bubble.layer < PARKED_LAYER || bubble.layer >= PELLET_LAYER);
		}

		/// <summary>
		/// Every bubble, on every layer, in the six cells around col,row.
		/// </summary>
		public static List<IBubble> Around(Board board, int col, int row)
		{
			List<IBubble> around = new List<IBubble>();
			for (int i = 0; i < 6; i++)
			{
				GridPosition cell = Board.GetNeighborIndex(col, row, (HexDirection)i, 1);
				around.AddRange(board.GetCells(cell));
			}
			return around;
		}

		/// <summary>
		/// True when the two bubbles sit in neighbouring cells.
		/// </summary>
		public static bool AreNextTo(IBubble a, IBubble b)
		{
			for (int i = 0; i < 6; i++)
			{
				GridPosition cell = Board.GetNeighborIndex(a.col, a.row, (HexDirection)i, 1);
				if (cell.col == b.col && cell.row == b.row)
				{
					return true;
				}
			}
			return false;
		}
	}
}
