namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// A coloured bubble that glitches to another colour at the start of every turn. Supers never
	/// swap it for a power pellet.
	/// </summary>
	public class GlitchBubble : ColoredBubble, IHandleTurnStart
	{
		public void OnTurnStart()
		{
			if (!isPopped && !isScheduledToPop && !isDropped)
			{
				Randomize();
			}
		}
	}
}
