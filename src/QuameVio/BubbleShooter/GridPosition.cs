namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// A hex cell of the board. A class, so neighbour buffers are filled in place and copies are
	/// made with the copy constructor.
	/// </summary>
	public class GridPosition
	{
		public int col { get; set; }
		public int row { get; set; }

		public GridPosition()
		{
		}

		public GridPosition(GridPosition other)
		{
			col = other.col;
			row = other.row;
		}

		public GridPosition(int col, int row)
		{
			this.col = col;
			this.row = row;
		}

		public override string ToString()
		{
			return "(" + col + ", " + row + ")";
		}
	}
}
