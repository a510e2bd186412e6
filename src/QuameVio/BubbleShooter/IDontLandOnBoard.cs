namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// A shot bubble that is never put on the board: the launcher ends its flight where it hits.
	/// </summary>
	public interface IDontLandOnBoard
	{
	}
}
