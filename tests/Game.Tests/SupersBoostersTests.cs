/*
 * Drives the Gameplay scene through HostRun with space-separated options and steps, and checks
 * printed lines for the super meter, the shot queue, board rows, booster labels and the aim line.
 * Play is shared, and SpecialBubblesTests uses it too. Start only waits, presses YesButton and
 * waits again, so each test puts its own levelFile or level options in front of it. The rainbow
 * pellet test sets up a server folder first and calls RunProgram itself instead of Play.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	public class SupersBoostersTests
	{
		const string Start = "seconds:2 button:YesButton seconds:4 ";

		/// <summary>
		/// Plays the Gameplay scene with the options and steps; the printed text.
		/// </summary>
		internal static string Play(string args)
		{
			// The scene name is placed first, and RemoveEmptyEntries drops the empty piece that a
			// trailing or doubled space would leave.
			return HostRun.Run(("Gameplay " + args).Split(' ', StringSplitOptions.RemoveEmptyEntries));
		}

		static string After(string output, string step)
		{
			return output.Substring(output.IndexOf("> " + step));
		}

		[Fact]
		public void SuperChompEatsItsWayUpAndTheBoardComesBackAtTurnEnd()
		{
			// The first shot fills the meter, SuperButton fires the SuperChomp, the print shows it
			// active, and the second shot plays the turn out.
			string output = Play("levelFile=level_test_super_chomp " + Start + "shoot:0,5 button:SuperButton seconds:3 print shoot:0,5");

			Assert.Contains("[super] SuperChomp meter 1.00, power pellets on the board 0", After(output, "shoot:0,5"));
			string active = After(output, "print");
			Assert.Contains("[super] SuperChomp meter 0.00 active SuperChomp, power pellets on the board 37", active);
			Assert.Contains("[queue] * g y  shots left 10", active);
			// The second shot is found by searching inside active, since After on the whole output
			// would find the first shot.
			string after = active.Substring(active.IndexOf("> shoot:0,5"));
			Assert.Contains("[board] G y t g . . g y t g", after);
			Assert.Contains("[super] SuperChomp meter 0.00, power pellets on the board 0", after);
		}

		// The split chomp lands under the last full row: it grabs that row and nothing in its own
		// or the next. The line chomp clears its column; the bounce chomp zig-zags up.
		[Theory]
		[InlineData("split", "[board]  . . . . . . . . .", "Split Chomp was not able to grab two rows of bubbles: 1")]
		[InlineData("line", "[board] G y t g . t g y t g", "[board] t g y t . y t g y t")]
		[InlineData("bounce", "[board] G y t g y t . y t g", "[board] t g y t g . t g y t")]
		public void EachSuperGoesOffWhereItLands(string super, string boardLine, string alsoShown)
		{
			// The super name picks the level file, so "line" loads level_test_super_line.
			string output = Play("levelFile=level_test_super_" + super + " " + Start + "shoot:0,5 button:SuperButton seconds:3 shoot:0,5");

			// The board line must appear from the super's press on, while the second text may
			// appear anywhere in the output.
			Assert.Contains(boardLine, After(output, "button:SuperButton"));
			Assert.Contains(alsoShown, output);
		}

		[Fact]
		public void SuperButtonDoesNothingBeforeTheMeterIsFull()
		{
			string output = Play("levelFile=level_test_super_chomp " + Start + "button:SuperButton print");

			// With the meter not full, the press leaves the queue as it was, blue then green with
			// ten shots.
			Assert.Contains("[queue] b g  shots left 10", After(output, "button:SuperButton"));
		}

		[Fact]
		public void RainbowBoosterStartsFrom99AndASecondClickUndoesIt()
		{
			string output = Play("levelFile=level_test_boosters " + Start + "button:BoosterButton1 print button:BoosterButton1 print");

			string first = After(output, "button:BoosterButton1");
			Assert.Contains("[queue] * g", first);
			// The first click swaps a rainbow into the queue and takes the count from 99 to 98
			// with the booster on. The second click puts red back and restores 99.
			Assert.Contains("BoosterLabel1: 98 on", first);
			// Skipping five characters past the first press marker finds the second press.
			string second = first.Substring(first.IndexOf("> button:BoosterButton1", 5));
			Assert.Contains("[queue] r g", second);
			Assert.Contains("BoosterLabel1: 99", second);
		}

		[Fact]
		public void SuperAimLastsThreeThrows()
		{
			string output = Play("levelFile=level_test_boosters " + Start + "button:BoosterButton2 shoot:-4,5 shoot:4,5 shoot:-4,5");

			Assert.Contains("BoosterLabel2: 98 on", After(output, "shoot:4,5"));
			// The first and third shots are both -4,5, so LastIndexOf is what reaches the third;
			// after it the booster no longer shows as on.
			Assert.DoesNotContain("BoosterLabel2: 98 on", output.Substring(output.LastIndexOf("> shoot:-4,5")));
		}

		[Fact]
		public void SuperAimMakesTheAimLineReachTheBoard()
		{
			// Held aim up and left from the launcher at (0, -8): the basic line is 4 long, Super Aim's runs to the board.
			string output = Play("levelFile=level_test_boosters " + Start + "press:156,1440 print button:BoosterButton2 print");

			// The first print shows the basic aim line, and the print after BoosterButton2 shows
			// the Super Aim line reaching the board.
			Assert.Contains("[aim] 2 points, ends at (-1.18, -4.18)", After(output, "print"));
			Assert.Contains("[aim] 2 points, ends at (-3.60, 3.71)", After(output, "button:BoosterButton2"));
		}

		[Fact]
		public void SuperBlastFliesToTheTouchAndBlastsItsRings()
		{
			string output = Play("levelFile=level_test_boosters " + Start + "button:BoosterButton3 shoot:0,4");

			string blast = After(output, "shoot:0,4");
			// The blast empties cells in the board row, uses one booster and one shot.
			Assert.Contains("[board]  y t g . . . y t g", blast);
			Assert.Contains("BoosterLabel3: 98", blast);
			Assert.Contains("[queue] g y  shots left 9", blast);
		}

		[Fact]
		public void PreGameBoostersFillTheMeterAddTenShotsAndSwapInASuperChomp()
		{
			// The pre-game options at level 0 buy extra shots, a full meter and a SuperChompBubble
			// on the board, all checked at the first print.
			string output = Play("level=0 plusTen=true super=true obstacle=true " + Start + "print");

			string start = After(output, "print");
			Assert.Contains("shots left 40", start);
			Assert.Contains("[super] SuperChomp meter 1.00", start);
			Assert.Contains("[special] SuperChompBubble ", start);
		}

		[Fact]
		public void RainbowPelletPutsARainbowInTheQueueOnTheFirstTurnAndAgainFiveTurnsLater()
		{
			// The server holds the boosters test level as the downloaded file of level 1, which the map fetches.
			string server = Host.BlankScene.ServerFolder("boosters-server", "level_1.json", UnityEngine.Resources.Load<UnityEngine.TextAsset>("PlaceholderLevelData/level_test_boosters").text);
			// The server path is handed over as the server option so the map fetches level 1 from
			// that folder.
			string output = HostRun.RunProgram(("Gameplay level=0 rainbow=true server=" + server + " " + Start + "print shoot:-4,5 shoot:4,5 shoot:-4,5 shoot:4,5 shoot:-4,5").Split(' '));

			// Each match captures the first two queue slots; match 0 is the print before any shot,
			// and each shot adds one more match.
			MatchCollection queues = Regex.Matches(output.Substring(output.IndexOf("> print")), @"\[queue\] (\S) (\S)");
			Assert.Equal("*", queues[0].Groups[1].Value);
			Assert.NotEqual("*", queues[1].Groups[1].Value);
			// After five shots the sixth queue line holds the next rainbow in its second slot.
			Assert.Equal("*", queues[5].Groups[2].Value);
		}
	}
}
