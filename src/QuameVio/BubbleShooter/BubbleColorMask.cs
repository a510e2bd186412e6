namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// Bubble colours; random marks a slot whose colour is drawn when the bubble is made. No colour
	/// is zero, so an unset mask is none of them (StartingBubbleButton's first blue is a change).
	/// </summary>
	public enum BubbleColorMask
	{
		blue = 1,
		green,
		orange,
		purple,
		random,
		red,
		teal,
		yellow,
	}
}
