namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// A board bubble told when an activated shot bubble touches it.
	/// </summary>
	public interface IHandleBubbleTouchAfterActivation
	{
		void OnBubbleTouchAfterActivation(IBubble bubble);
	}
}
