namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// Bubble colours; random marks a slot whose colour is drawn when the bubble is made.
	/// </summary>
	public enum BubbleColorMask
	{
		blue,
		green,
		orange,
		purple,
		random,
		red,
		teal,
		yellow,
	}
}
