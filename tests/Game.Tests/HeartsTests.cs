/*
 * Runs the hearts example with a refill interval, a life count and a time since the last refill,
 * then checks the heart state it reports after three frames.
 */
using Xunit;

namespace Game.Tests
{
	public class HeartsTests
	{
		/// <summary>
		/// One life 1300 s ago with a 600 s refill gains two hearts (1200 s), leaving 100 s since
		/// the last refill and 500 s to the next. An unset or missing interval falls back to 1800
		/// s.
		/// </summary>
		[Theory]
		[InlineData("refill=600", "life=1", "ago=1300", "hearts 3 of 5, last refill 100 s ago, refill every 600 s, next heart in 500 s")]
		[InlineData("refill=600", "life=1", "ago=100000", "hearts 5 of 5, last refill 0 s ago, refill every 600 s")]
		[InlineData("refill=600", "life=2", "ago=500", "hearts 2 of 5, last refill 500 s ago, refill every 600 s, next heart in 100 s")]
		[InlineData("refill=unset", "life=1", "ago=2000", "hearts 2 of 5, last refill 200 s ago, refill every 1800 s, next heart in 1600 s")]
		[InlineData("refill=none", "life=1", "ago=2000", "hearts 2 of 5, last refill 200 s ago, refill every 1800 s, next heart in 1600 s")]
		public void LivesComeBackOncePerInterval(string refill, string life, string ago, string after)
		{
			// A program of its own: the interval is kept once read from the server.
			string text = HostRun.RunProgram("HeartsExample", refill, life, ago, "frames:3");

			Assert.Contains("After: " + after, text);
		}
	}
}
