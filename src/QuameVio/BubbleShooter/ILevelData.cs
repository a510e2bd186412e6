namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// A level as the game loads it; the shooter and the queue read it as PlaceholderLevelData.
	/// </summary>
	public interface ILevelData
	{
	}
}
