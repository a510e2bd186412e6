namespace QuameVio.ServerService
{
	/// <summary>
	/// The server's values for one level. A value of zero (a negative fill rate, an empty super
	/// type) leaves the level file's value in place.
	/// </summary>
	public class DynamicLevelData
	{
		public int BubbleCount;
		public int BubbleSegmentAddition;
		public int Star1Value;
		public int Star2Value;
		public int Star3Value;
		public string SuperType = string.Empty;
		public float SuperFillRate = -1f;
	}
}
