/*
 * Runs the level data example with fetch and watch steps and checks each level's contents as they
 * load. The contents come from the bundled files, downloads and server values. The test also
 * checks how many normal and challenge levels load in all.
 */
using Xunit;

namespace Game.Tests
{
	public class LevelDataTests
	{
		/// <summary>
		/// The singleton sets itself up once a session; each test starts the program anew.
		/// </summary>
		static string Run(params string[] args)
		{
			return HostRun.RunProgram(args);
		}

		[Fact]
		public void LevelsLoadOnePerFrameWithDownloadsAndServerValues()
		{
			// watch:290 gives frames for all 280 normal and 10 challenge levels at one level per
			// frame.
			string text = Run("LevelDataExample", "fetch:all", "watch:290");

			// Bundled level_3: 35 bubbles, stars 1500/3000/5000, BounceChomp 0.2.
			Assert.Contains("frame 0: level_1 rows 3, board bubbles 29, bubbleCount 30, stars 1000/2500/4000, super SuperChomp fill 0.25, colours red 1, blue 1, green 1", text);
			Assert.Contains("frame 1: level_2 rows 1, board bubbles 3, bubbleCount 40, stars 900/1800/2700, super LineChomp fill 0.3, colours yellow 2, red 1", text);
			Assert.Contains("frame 2: level_3 rows 4, board bubbles 38, bubbleCount 50, stars 2000/4000/6000, super SplitChomp fill 0.5", text);
			// A server value of zero or an empty one leaves the file's value.
			Assert.Contains("frame 0: level_challenge_1 rows 3, board bubbles 29, bubbleCount 20, stars 1500/3000/4500, super LineChomp fill 0.25", text);
			Assert.Contains("frame 1: level_challenge_2 rows 1, board bubbles 3, bubbleCount 40", text);
			Assert.Contains("Levels loaded: 280 of 280 slots; challenge levels loaded: 10 of 10", text);
		}

		[Fact]
		public void ChallengeDownloadOfAnotherEventIsNotUsed()
		{
			// Builds a server folder holding one challenge file. With event 2 set, the loader
			// reports it as from a different event and loads no challenge levels.
			string server = Host.BlankScene.ServerFolder("level-server-event", "level_challenge_1_2.json", "{\"rowCount\": 1}");
			string text = Run("LevelDataExample", "event=2", "server=" + server, "fetch:all", "watch:12");

			Assert.Contains("files are from different event: 2", text);
			Assert.DoesNotContain("level_challenge_2 ", text);
			Assert.Contains("challenge levels loaded: 0 of 10", text);
		}

		[Fact]
		public void CurrentLevelLoadsFirstThenTheLevelsBeforeIt()
		{
			// The current level (level_3 here) loads first on its own, then the levels before it
			// in order: 3 of the 280 slots in all.
			string text = Run("LevelDataExample", "highest=1", "fetch:current", "watch:4");

			Assert.Contains("frame 0: level_3 ", text);
			Assert.Contains("Done loading normal levels 2 to 3 ", text);
			Assert.Contains("frame 0: level_1 ", text);
			Assert.Contains("frame 1: level_2 ", text);
			Assert.Contains("Levels loaded: 3 of 280 slots", text);
		}
	}
}
