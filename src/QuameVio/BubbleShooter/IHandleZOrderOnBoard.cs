namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// A bubble that orders its own art when it is put on the board.
	/// </summary>
	public interface IHandleZOrderOnBoard
	{
		void HandleZOrderingOnBoard();
	}
}
