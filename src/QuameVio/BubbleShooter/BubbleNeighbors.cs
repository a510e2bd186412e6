using System;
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
			GridPosition[] cells = new GridPosition[6];
			board.GetNeighborIndices(col, row, cells);
			List<IBubble> around = new List<IBubble>();
			foreach (GridPosition cell in cells)
			{
				around.AddRange(board.GetCells(cell));
			}
			return around;
		}

		/// <summary>
		/// True when the two bubbles sit in neighbouring cells.
		/// </summary>
		public static bool AreNextTo(BaseBubble bubble, IBubble other)
		{
			GridPosition[] cells = new GridPosition[6];
			bubble.board.GetNeighborIndices(bubble.col, bubble.row, cells);
			return Array.Exists(cells, cell => cell.col == other.col && cell.row == other.row);
		}

		/// <summary>
		/// The start and the poppable bubbles of its colour a super may hit, joined to it through
		/// neighbouring cells, nearest first.
		/// </summary>
		public static List<IBubble> ColorGroup(Board board, IBubble start)
		{
			List<IBubble> group = new List<IBubble> { start };
			HashSet<IBubble> visited = new HashSet<IBubble> { start };
			for (int i = 0; i < group.Count; i++)
			{
				foreach (IBubble next in Around(board, group[i].col, group[i].row))
				{
					if (next is ColoredBubbleBase && next.bubbleColorMask == start.bubbleColorMask
						&& next.isPoppable && CanBeHit(next) && visited.Add(next))
					{
						group.Add(next);
					}
				}
			}
			return group;
		}
	}
}
