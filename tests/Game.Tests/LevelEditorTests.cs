/*
 * Plays the level editor scene through clicks, hovers and paints. It checks the direction button,
 * the cycling of starting colours, and how multi-hit wildcard bubbles are placed, updated,
 * previewed and popped. Checks read both the logged events and the objects left live in the scene.
 */
using System;
using System.Linq;

using UnityEngine;
using Xunit;

using QuameVio.BubbleShooter;
using QuameVio.BubbleShooter.LevelEditor;
using QuameVio.PacPop;

namespace Game.Tests
{
	public class LevelEditorTests
	{
		[Fact]
		public void DirectionFlipsWithEitherButton()
		{
			// Three clicks give three events, and three flips from left end on right, shown by an
			// x scale of 1.
			string output = HostRun.Run("LevelEditor", "leftclick:DirectionButton", "rightclick:DirectionButton", "rightclick:DirectionButton");

			LeftRightButton button = UnityEngine.Object.FindObjectOfType<LeftRightButton>();
			Assert.True(button.isRight);
			Assert.Equal(1f, button.image.rectTransform.localScale.x);
			Assert.Equal(3, output.Split('\n').Count(l => l.StartsWith("DirectionChangedEvent")));
		}

		[Fact]
		public void ColoursCycleForwardAndBack()
		{
			// Left click steps forward (blue to green) and right click steps back. Two right
			// clicks from green go to blue, then wrap to yellow.
			string output = HostRun.Run("LevelEditor", "print:", "leftclick:StartingBubbleButton", "rightclick:StartingBubbleButton", "rightclick:StartingBubbleButton");

			Assert.Contains("[starting bubble] BLUE icon=Icon_blue", output);
			Assert.Contains("ColorChangedEvent green", output);
			// Back from blue wraps to the last colour.
			Assert.Contains("ColorChangedEvent yellow", output);
			Assert.Contains("[starting bubble] YELLOW icon=Icon_yellow", output);

			// With icons for only some colours, in an order of their own, the clicks step through
			// those icons.
			output = HostRun.Run("LevelEditor", "icons=blue,red,green", "leftclick:StartingBubbleButton", "leftclick:StartingBubbleButton", "rightclick:StartingBubbleButton", "rightclick:StartingBubbleButton", "rightclick:StartingBubbleButton");

			// Substring(18) strips the 18-character "ColorChangedEvent " prefix. The events step
			// forward through blue, red, green, then back, wrapping from blue to green.
			Assert.Equal(new[] { "blue", "red", "green", "red", "blue", "green" },
				output.Split('\n').Where(l => l.StartsWith("ColorChangedEvent ")).Select(l => l.Substring(18).Trim()));
		}

		[Fact]
		public void WildcardPlacedThenUpdated()
		{
			// Lives are set to 3 before the first paint and to 5 before the others. Painting 2,1
			// again updates that bubble rather than stacking a second one.
			string output = HostRun.Run("LevelEditor", "lives=3", "paint:2,1", "print:", "lives:5", "paint:2,1", "paint:4,0");

			Assert.Contains("[cell] 2,1 MultiHitWildcardBubble lives=3", output);
			MultiHitWildcardBubble[] wildcards = UnityEngine.Object.FindObjectsOfType<MultiHitWildcardBubble>();
			// The second click on 2,1 updates the bubble there; the spare it made is gone.
			Assert.Equal(2, wildcards.Length);
			Board board = UnityEngine.Object.FindObjectOfType<Board>();
			Assert.Equal(5, ((MultiHitWildcardBubble)board.GetCell(new GridPosition(2, 1), 0)).LivesLeft);
			Assert.Equal(5, ((MultiHitWildcardBubble)board.GetCell(new GridPosition(4, 0), 0)).LivesLeft);
		}

		[Fact]
		public void HoverShowsABubbleThatLeavesWithThePointer()
		{
			// Hovering shows a preview that moves with the pointer: after two hovers one wildcard
			// exists and the board's cells stay empty. Hover exit removes it.
			HostRun.Run("LevelEditor", "hover:3,0", "hover:5,2");
			Assert.Single(UnityEngine.Object.FindObjectsOfType<MultiHitWildcardBubble>());
			Assert.Empty(UnityEngine.Object.FindObjectOfType<Board>().cells);

			HostRun.Run("LevelEditor", "hover:3,0", "hoverexit:");
			Assert.Empty(UnityEngine.Object.FindObjectsOfType<MultiHitWildcardBubble>());
		}

		[Fact]
		public void WildcardLivesComeFromLevelDataAndForcePopIgnoresThem()
		{
			Engine.Reset();
			MultiHitWildcardBubble wildcard = new GameObject("Wildcard").AddComponent<MultiHitWildcardBubble>();
			// Lives load from the bubble's JSON data. ForcePop pops it at once and zeroes the
			// lives, whatever their count.
			wildcard.LoadBubbleData("{\"LivesLeft\": 4}");
			Assert.Equal(4, wildcard.LivesLeft);

			wildcard.ForcePop();
			Assert.True(wildcard.isPopped);
			Assert.Equal(0, wildcard.LivesLeft);
		}
	}
}
