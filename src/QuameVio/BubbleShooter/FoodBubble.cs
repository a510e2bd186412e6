namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// A coloured bubble that counts as food: the level is won when none is left.
	/// </summary>
	public class FoodBubble : ColoredBubble
	{
	}
}
