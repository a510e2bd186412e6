using System.IO;
using System.Linq;
using Xunit;

namespace Game.Tests
{
	public class ColorBlindTests
	{
		static string Start(string prefs, params string[] steps)
		{
			return HostRun.RunWithPrefs(prefs, new[] { "Gameplay", "levelFile=level_test_combo" }.Concat(steps).ToArray()).Replace("\r", "");
		}

		[Fact]
		public void SwitchReArtsBoardAndQueueBubblesAndSurvivesARestart()
		{
			string prefs = Path.GetTempFileName();
			string first = Start(prefs, "frames:2", "print", "colorblind:on", "print", "seconds:1.1", "print");

			Assert.DoesNotContain("_colorblind", AnimationTests.Printed(first, 1));
			Assert.Contains("[art] PacColoredBubble_blue_colorblind", AnimationTests.Printed(first, 2));
			// Every bubble is re-arted, the food bubbles too.
			Assert.All(AnimationTests.Printed(first, 2).Split("[art] ")[1].Split('\n')[0].Split(' '), art => Assert.EndsWith("_colorblind", art));
			// The pets sit in the colour-blind food bubbles too.
			Assert.Matches(@"\[pets\] in bubble \d+,\d+, clip Idle_\w+ playing", AnimationTests.Printed(first, 3));

			// A second start reads the setting back: the bubbles get their colour-blind art at once.
			string second = Start(prefs, "frames:2", "print", "colorblind:off", "print");

			Assert.Contains("[art] PacColoredBubble_blue_colorblind", AnimationTests.Printed(second, 1));
			Assert.Contains("[art] PacColoredBubble_blue ", AnimationTests.Printed(second, 2));
			Assert.DoesNotContain("_colorblind", AnimationTests.Printed(second, 2));
		}
	}
}
