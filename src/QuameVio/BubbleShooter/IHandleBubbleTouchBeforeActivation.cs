namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// A board bubble told when a shot bubble touches it, before the shot activates.
	/// </summary>
	public interface IHandleBubbleTouchBeforeActivation
	{
		void OnBubbleTouchBeforeActivation(IBubble bubble);
	}
}
