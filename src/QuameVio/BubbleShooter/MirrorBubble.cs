namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// A coloured bubble that mirrors the colour of every shot landing next to it, after that
	/// shot's own match. A super hides it under a power pellet; RestoreColorAfterSuper shows its
	/// colour again when it comes back.
	/// </summary>
	public class MirrorBubble : ColoredBubble, IHandleBubbleLanded
	{
		public void OnBubbleLanded(IBubble thrownBubble)
		{
			if (thrownBubble is ColoredBubbleBase && !thrownBubble.isPopped && !isPopped && !isScheduledToPop
				&& BubbleNeighbors.AreNextTo(this, thrownBubble))
			{
				bubbleColorMask = thrownBubble.bubbleColorMask;
			}
		}

		public void RestoreColorAfterSuper()
		{
			Normalize();
		}
	}
}
