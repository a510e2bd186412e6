using System.Collections.Generic;

namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// What a level holds: its board rows and bubbles, the queue's bubble count, starting bubbles
	/// and colour weights, the random colour slots and the star scores.
	/// </summary>
	public interface ILevelData
	{
		string version { get; }
		int rowCount { get; set; }
		List<BubbleTypeBubbleDataPair> bubbles { get; set; }
		ColorRandomizer[] colorRandomizers { get; set; }
		int bubbleCount { get; set; }
		ObservedList<BubbleColorMask> startingBubbles { get; }
		ColorWeightPair[] colorWeights { get; }
		int starScore1 { get; set; }
		int starScore2 { get; set; }
		int starScore3 { get; set; }
	}
}
