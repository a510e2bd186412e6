namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// A board bubble told about every bubble that lands on the board.
	/// </summary>
	public interface IHandleBubbleLanded
	{
		void OnBubbleLanded(IBubble thrownBubble);
	}
}
