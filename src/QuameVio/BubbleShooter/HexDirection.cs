namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// The six neighbours of a hex cell, clockwise on screen from the right. The value is the index
	/// Board.GetNeighborIndices fills, so index 0 steps outward and 2,3,4,5,0,1 walk a ring.
	/// </summary>
	public enum HexDirection
	{
		right,
		bottomRight,
		bottomLeft,
		left,
		topLeft,
		topRight,
	}
}
