/*
 * Each test plays the special-bubble mix level through the shared Play runner and checks the text
 * printed after given steps. A few tests then reach into the live scene to drive pooling by hand.
 * Every step string begins with Start, so each run loads level_test_special_mix, waits, presses
 * YesButton and waits again before its own steps. After cuts the output at a step's echoed ">
 * step" marker, so an assertion sees only text printed from that step on. The pooling tests rely
 * on PoolManager handing back the very instance just pooled.
 */
using System.Linq;

using QuameVio.BubbleShooter;
using QuameVio.PacPop;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SpecialBubblesTests
	{
		/// <summary>
		/// The waits on either side of YesButton let the level open and the first popup close
		/// before any test step runs; the trailing space lets tests append their steps directly.
		/// </summary>
		const string Start = "levelFile=level_test_special_mix seconds:2 button:YesButton seconds:4 ";

		static string After(string output, string step)
		{
			// IndexOf finds the first echo of the step, so a step used twice needs a second search
			// from just past the first one. A step that never ran gives -1, and Substring then
			// throws, which fails the test.
			return output.Substring(output.IndexOf("> " + step));
		}

		[Fact]
		public void LevelDataKeysLoadThroughTheMappingAndTheFirstTurnStartFlipsTheBlinky()
		{
			string output = SupersBoostersTests.Play(Start + "print");

			// This print comes before any shot, so it shows the level's special bubbles as the
			// level data and the first turn start leave them.
			string start = After(output, "print");
			Assert.Contains("[special] SteelChompBubble 1,1 red isOn True locked", start);
			Assert.Contains("[special] BlinkyBubble 0,1 layer 2 hasShrunk False, under blue open", start);
			Assert.Contains("[special] MultiHitWildcardBubble 3,1 lives 2", start);
		}

		[Fact]
		public void ASteelChompSpawnsInTheStateItHolds()
		{
			SupersBoostersTests.Play(Start + "print");
			FoodBubbleShooter shooter = Object.FindObjectOfType<FoodBubbleShooter>();
			GameObject prefab = shooter.bubbleDatabase.GetBubblePrefab(Host.SpecialBubblePrefabs.STEEL_CHOMP);

			// Level data without isOn leaves a new steel chomp off and open.
			SteelChompBubble fresh = PoolManager.GetInstance(prefab).GetComponent<SteelChompBubble>();
			// The data holds only a colour, so the checks that follow show what a steel chomp
			// defaults to when isOn is absent.
			fresh.LoadBubbleData("{\"color\": \"red\"}");
			Assert.False(fresh.isOn);
			Assert.True(fresh.isPoppable);

			// The one on the board is on; back from the pool it is still on and locked.
			SteelChompBubble onBoard = shooter.board.cells.OfType<SteelChompBubble>().Single();
			// The chomp is taken off the board before pooling, and Assert.Same proves the pool
			// returns that same object, so the on and locked checks test state that survived
			// pooling.
			shooter.board.RemoveCells(new GridPosition(onBoard.col, onBoard.row));
			PoolManager.PoolObject(onBoard.gameObject);
			Assert.Same(onBoard, PoolManager.GetInstance(prefab).GetComponent<SteelChompBubble>());
			Assert.True(onBoard.isOn);
			Assert.False(onBoard.isPoppable);
		}

		[Fact]
		public void APooledBlinkyPoppedAgainFreesTheBubbleItHides()
		{
			SupersBoostersTests.Play(Start + "print");
			FoodBubbleShooter shooter = Object.FindObjectOfType<FoodBubbleShooter>();
			BlinkyBubble blinky = shooter.board.cells.OfType<BlinkyBubble>().Single();
			blinky.Pop();
			// Sixty frames give the pop time to finish; the Assert.Same that follows shows the
			// blinky is back in the pool by then.
			Host.Program.Frames(60);

			// Back from the pool, it hides the teal bubble at 2,0 as a level load would.
			BlinkyBubble reused = PoolManager.GetInstance(shooter.bubbleDatabase.GetBubblePrefab(Host.SpecialBubblePrefabs.BLINKY)).GetComponent<BlinkyBubble>();
			Assert.Same(blinky, reused);
			// The teal bubble is read before SetCell puts the blinky in the same cell at its own
			// layer above it.
			IBubble teal = shooter.board.GetCell(2, 0);
			// Board, column and row are set before LoadBubbleData and SetCell, as a level load
			// would set them, so the reused blinky knows which cell it hides.
			reused.board = shooter.board;
			reused.col = 2;
			reused.row = 0;
			reused.LoadBubbleData("{\"hasShrunk\": true}");
			shooter.board.SetCell(2, 0, reused, reused.layer);
			Assert.False(teal.isPoppable);

			reused.Pop();
			Assert.True(teal.isPopped);
		}

		[Fact]
		public void SpecialBubblesFollowTheirRulesTurnByTurn()
		{
			string output = SupersBoostersTests.Play(Start + "shoot:-3,5 shoot:2,5 shoot:-1,5");

			string turn1 = After(output, "shoot:-3,5");
			// After the first turn the blinky has shrunk and locks the blue bubble under it, the
			// steel chomp has turned off and opened, and the moving steel sits at 5,1.
			Assert.Contains("BlinkyBubble 0,1 layer 2 hasShrunk True, under blue locked", turn1);
			Assert.Contains("SteelChompBubble 1,1 red isOn False open", turn1);
			Assert.Contains("MovingSteelBubble 5,1 layer 3 covers", turn1);
			string turn2 = After(output, "shoot:2,5");
			// One turn later the blinky is open again and the moving steel has stepped from 5,1 to
			// 6,1.
			Assert.Contains("BlinkyBubble 0,1 layer 2 hasShrunk False, under blue open", turn2);
			Assert.Contains("MovingSteelBubble 6,1 layer 3", turn2);
			// The blue shot matches the blue drain and fill lanterns: the drain pops first, then
			// the fill fills the meter.
			string turn3 = After(output, "shoot:-1,5");
			Assert.DoesNotContain("MagicBubble", turn3);
			Assert.DoesNotContain("SuperDrainBubble", turn3);
			Assert.DoesNotContain("SuperFillBubble", turn3);
			Assert.Contains("[super] SuperChomp meter 1.00", turn3);
		}

		[Fact]
		public void ASuperOverTheMovingSteelEndsItsTurn()
		{
			// The third shot fills the SuperChomp meter, so SuperButton can fire and the shot at
			// 3,5 goes off over the moving steel.
			string output = SupersBoostersTests.Play(Start + "shoot:-3,5 shoot:2,5 shoot:-1,5 button:SuperButton seconds:3 shoot:3,5");

			string super = After(output, "shoot:3,5");
			// "input on" shows the turn ended and input came back after the super.
			Assert.Contains("input on", super);
			Assert.DoesNotContain("Error", super);
			Assert.DoesNotContain("MovingSteelBubble", super);
		}

		[Fact]
		public void AWinWithSpecialBubblesLeftLaunchesThemAllAndCompletesTheLevel()
		{
			// BoosterButton3 arms a Super Blast for the shot, and fifteen seconds leave room for
			// the remaining special bubbles to launch and the level to end.
			string output = SupersBoostersTests.Play(Start + "button:BoosterButton3 shoot:-4.5,7 seconds:15");

			Assert.Contains("popup: Level complete!", output);
		}

		[Fact]
		public void APoppedColourlessFoodBubbleFreesItsPetAndLowersTheFoodCount()
		{
			// The print before the booster shows two foods on the board; the print 1.35 seconds
			// after the shot shows the count and the flight of the freed pet.
			string output = SupersBoostersTests.Play(Start + "print button:BoosterButton3 shoot:-4.5,4 seconds:1.35 print");

			string start = After(output, "print");
			Assert.Contains("[special] ColorlessFoodBubble 0,2", start);
			Assert.Contains("food 2", start);
			string popped = After(output, "shoot:-4.5,4");
			Assert.DoesNotContain("ColorlessFoodBubble", popped);
			Assert.Contains("food 1", popped);
			// The freed pet flies to the HUD's food icon.
			Assert.Contains("[fly-to] freed pet at (-4.00, 9.00, 0.00)", After(output, "seconds:1.35"));
		}

		[Fact]
		public void EachHitTakesAWildcardLifeAndTheLastOnePopsIt()
		{
			string output = SupersBoostersTests.Play(Start + "button:BoosterButton3 shoot:-1,4 button:BoosterButton3 shoot:-1,4");

			string first = After(output, "shoot:-1,4");
			Assert.Contains("[special] MultiHitWildcardBubble 3,1 lives 1", first);
			// Searching from five characters past the start of the first shot's marker skips it
			// and finds the second shot; from that shot on, no wildcard is printed.
			Assert.DoesNotContain("MultiHitWildcardBubble", first.Substring(first.IndexOf("> shoot:-1,4", 5)));
		}
	}
}
