using System.Text.RegularExpressions;

using Xunit;

namespace Game.Tests
{
	public class PachinkoTests
	{
		[Fact]
		public void DroppedBubbleFallsIntoAZoneThatPlaysItsSoundAndEffect()
		{
			// Popping the three reds (a shot at -2,6: the screen point 348,1536) drops the yellow
			// hanging under them onto zone 3 (past ghost 1); the zone acts once for it.
			string output = HostRun.Run("Pachinko", "levelFile=level_test_pachinko_1", "seconds:4", "button:YesButton", "seconds:2",
				"press:348,1536", "release:348,1536", "seconds:2", "print", "seconds:2");

			Assert.Matches(@"pachinko: bubble \d+ fell into zone 3\nsound: zone3", output.Replace("\r", ""));
			Assert.Single(Regex.Matches(output, "sound: zone3"));
			Assert.Single(Regex.Matches(output, @"\[effect\] ZoneEffect3 under PachinkoZone3"));
			Assert.DoesNotContain("zone4", output);
		}

		[Fact]
		public void WallBouncesAddUpOnOneScoreTextPerZoneUntilItEnds()
		{
			// Left, right, left, right: two bounces a wall, 50 points each.
			string output = HostRun.Run("Pachinko", "levelFile=level_test_pachinko_1", "seconds:4", "button:YesButton", "seconds:2", "shoot:-9,-4", "seconds:2.5", "print");

			string shot = output.Substring(output.IndexOf("> shoot"), output.IndexOf("> seconds:2.5") - output.IndexOf("> shoot"));
			Assert.Contains("[score] 200", shot);
			Assert.Equal(2, Regex.Matches(shot, @"\[score text\]").Count);
			Assert.Contains("[score text] 100 at (-5.00", shot);
			Assert.Contains("[score text] 100 at (5.00", shot);
			Assert.DoesNotContain("[score text]", AnimationTests.Printed(output, 1));
		}
	}
}
