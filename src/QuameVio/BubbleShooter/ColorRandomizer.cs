namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// How the bubbles of one random colour slot of a level get their colour.
	/// </summary>
	public class ColorRandomizer
	{
		public RandomType randomType { get; set; }
		public RandomMethod randomMethod { get; set; }

		public ColorRandomizer(RandomType randomType, RandomMethod randomMethod)
		{
			this.randomType = randomType;
			this.randomMethod = randomMethod;
		}
	}
}
