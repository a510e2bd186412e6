using UnityEngine;
using QuameVio.BubbleShooter;

namespace QuameVio.PacPop
{
	/// <summary>
	/// The bounce chomp super (bubble type 64): where it activates it bounces up the board
	/// between the side walls, popping (through locks) every bubble on its zig-zag path.
	/// </summary>
	public class PacPopFireballBubble : BaseBubble
	{
		[SerializeField]
		private GameObject m_artPrefab;
		[SerializeField]
		private float m_intervalDelay = 0.05f;

		public override void OnSpawn()
		{
			base.OnSpawn();
			SetArt(m_artPrefab, artPlacement);
		}

		public override void Activate()
		{
			BounceUp(board, col, row, m_intervalDelay);
			SchedulePop();
			base.Activate();
		}

		/// <summary>
		/// From the cell, steps up-right (up-left from the right half) to the top row, turning at a
		/// side wall, and pops what lies on each cell of the path, one step later each.
		/// </summary>
		public static void BounceUp(Board board, int col, int row, float intervalDelay)
		{
			HexDirection direction = col < board.colCount / 2 ? HexDirection.topRight : HexDirection.topLeft;
			int step = 0;
			while (row > 0)
			{
				GridPosition next = Board.GetNeighborIndex(col, row, direction, 1);
				if (!board.IsOnBoard(next.col, next.row))
				{
					direction = direction == HexDirection.topRight ? HexDirection.topLeft : HexDirection.topRight;
					next = Board.GetNeighborIndex(col, row, direction, 1);
				}
				col = next.col;
				row = next.row;
				step++;
				foreach (IBubble bubble in board.GetCells(col, row))
				{
					if (BubbleNeighbors.CanBeHit(bubble))
					{
						bubble.SchedulePopBySuper(step * intervalDelay);
					}
				}
			}
		}
	}
}
