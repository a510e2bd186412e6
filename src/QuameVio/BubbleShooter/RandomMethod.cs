namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// How a random colour slot picks its colours.
	/// </summary>
	public enum RandomMethod
	{
		each,
	}
}
