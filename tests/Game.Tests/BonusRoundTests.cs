/*
 * Each test starts a fresh program and wins the level with one shot to reach the bonus round. It
 * then shoots at ghosts and pellets and checks the round's log: wave results, eaten ghosts and
 * their combo, the tally and the fireworks after it. The last two tests use the launcher scene
 * alone to check the aim line and where the released pellet flies.
 */
using System.Linq;

using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The bonus round after a win, played through the host's BonusRound scene (level_test_bonus_1:
	/// one shot wins; two waves of ghosts, 11 pellets).
	/// </summary>
	public class BonusRoundTests
	{
		/// <summary>
		/// Shared opening steps: wait for the start, press YesButton, wait, take the winning shot,
		/// and wait for the bonus round.
		/// </summary>
		static readonly string[] WinTheLevel = { "BonusRound", "seconds:2", "button:YesButton", "seconds:3", "shoot:-0.5,6", "seconds:3" };

		static string Run(params string[] steps)
		{
			return HostRun.RunProgram(WinTheLevel.Concat(steps).ToArray());
		}

		[Fact]
		public void EachClearedWaveIsReportedAsItself()
		{
			// Clearing the second wave must be reported as wave 2, and the flags hold one entry
			// per wave slot.
			string text = Run("shoot:-2,1", "shoot:2,1", "shoot:-3,2", "shoot:0,3", "shoot:3,2", "seconds:8");

			Assert.Contains("Bonus wave 2 cleared", text);
			Assert.Contains("waves cleared True/True/False/False", text);
		}

		[Fact]
		public void WavesArePlayedThenTheTallyIsAddedAndWhatIsLeftGoesUpAsFireworks()
		{
			string text = Run("shoot:-2,1", "shoot:4,1", "shoot:2,1", "shoot:0,3", "seconds:12");

			Assert.Contains("bonus round start, wave set BonusWaveSet1(Clone), bubbles 11", text);
			Assert.Contains("Ghost eaten: 200 points (combo 1)", text);
			Assert.Contains("Pellet missed", text);
			Assert.Contains("Ghost eaten: 400 points (combo 2)", text);
			Assert.Contains("Bonus wave 1 cleared", text);
			Assert.Contains("Bonus wave 2 ended, ghosts escaped", text);
			// 40 + 200 + 100 (the miss) + 400 + 800, then 3 hits x 100 and 7 pellets left x 250
			Assert.Contains("Bonus round over: 4 shot, 3 ghosts hit, 1 missed, 7 left; tally 2050", text);
			// the bubbles left on the board go up as fireworks after the tally
			Assert.Contains("popup: Level complete! Score 3660", text);
			// Index checks keep the order: the tally line comes before any firework and before the
			// level-complete popup.
			Assert.True(text.IndexOf("tally 2050") < text.IndexOf("firework: "));
			Assert.True(text.IndexOf("tally 2050") < text.IndexOf("Level complete"));
		}

		[Fact]
		public void TheComboOfEatenGhostsEndsOneSecondAfterTheLastThrow()
		{
			string text = Run("shoot:-2,1", "seconds:1.5", "shoot:2,1");

			// Counting split pieces gives the number of occurrences. The two shots are 1.5 s
			// apart, more than the one-second window, so each ghost is eaten at combo 1 for 200
			// points.
			Assert.Equal(2, text.Split("Ghost eaten: 200 points (combo 1)").Length - 1);
		}

		[Fact]
		public void TheLastPelletEndsTheRoundAsAWinNotALoss()
		{
			// Eleven shots that all miss use up every pellet.
			string text = Run(Enumerable.Repeat("shoot:4,1", 11).Concat(new[] { "seconds:3" }).ToArray());

			Assert.Contains("Bonus round over: 11 shot, 0 ghosts hit, 11 missed, 0 left; tally 0", text);
			Assert.Contains("popup: Level complete!", text);
			Assert.DoesNotContain("Out of bubbles", text);
			Assert.DoesNotContain("sound: lose", text);
		}

		[Fact]
		public void AnAimOffTheWallShowsThreePointsAndTheReleaseFliesThePelletToTheLastOne()
		{
			// Pressing at this screen point aims off the side wall, giving three line points: the
			// start, the point on the wall and the end of the rebound.
			string output = HostRun.Run("PacAttackLauncher", "press:924,576", "print", "release:924,576", "seconds:0.5");

			Assert.Contains("[aim] (0.00, -4.00) (2.30, -1.70) (1.38, -0.78)", AnimationTests.Printed(output, 1));
			Assert.Contains("[launcher] shot BonusModePellet(Clone)", output);
			Assert.Contains("[launcher] BonusModePellet(Clone) at its last waypoint (-0.70, 1.30)", output);
		}

		[Fact]
		public void AnAimTooLowClearsTheLineAndTheReleaseFiresNothing()
		{
			// Dragging down to y 96 before release aims too low, so the line is cleared and
			// nothing is fired.
			string output = HostRun.Run("PacAttackLauncher", "press:924,576", "mouse:924,96", "print", "release:924,96", "seconds:0.5");

			Assert.Contains("[aim] no line", AnimationTests.Printed(output, 1));
			Assert.DoesNotContain("[launcher] shot", output);
		}
	}
}
