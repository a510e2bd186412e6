using System.Collections.Generic;
using System.Linq;

using AStar;
using QuameVio.BubbleShooter;
using QuameVio.PacPop;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class GhostAttackTests
	{
		/// <summary>
		/// Runs the GhostAttack host scene on a test level through its intro, then the steps; the
		/// printed lines come back.
		/// </summary>
		static string[] Run(string level, params string[] steps)
		{
			return HostRun.Run(new[] { "GhostAttack", "levelFile=" + level, "seed=3", "seconds:4", "button:YesButton", "seconds:4" }.Concat(steps).ToArray())
				.Split('\n').Select(l => l.TrimEnd()).ToArray();
		}

		static GhostAttackBubbleShooter Shooter()
		{
			return UnityEngine.Object.FindObjectOfType<GhostAttackBubbleShooter>();
		}

		static BigGhostBubbleCenter Boss(int col, int row)
		{
			return (BigGhostBubbleCenter)Shooter().board.GetCell(col, row);
		}

		[Fact]
		public void BossRingsTurnOnTheTurnsHowOftenGives()
		{
			string[] lines = Run("level_test_ghost_rotate", "print", "shoot:-4,0", "shoot:-1,0", "shoot:2,0", "shoot:4.5,0");

			// Rings in print order: small boss ring 1 (R_Once, every turn), its ring 2 (Random_Once,
			// every second turn), medium boss ring 2 (O_Once, every turn); one print per shot.
			List<string[]> turns = new List<string[]>();
			for (int i = 0; i < lines.Length; i++)
			{
				if (lines[i].StartsWith("> shoot"))
				{
					turns.Add(lines.Skip(i).Where(l => l.StartsWith("[ring]")).Take(3).Select(l => l.Substring(l.IndexOf("  ") + 2)).ToArray());
				}
			}
			Assert.Equal(4, turns.Count);
			for (int turn = 0; turn < 4; turn++)
			{
				string small = turns[turn][0];
				Assert.Matches("^turned (left|right) 1$", small);
				Assert.Matches(turn % 2 == 0 ? "^still$" : "^turned (left|right) 1$", turns[turn][1]);
				Assert.Equal(small.Contains("right") ? "turned left 1" : "turned right 1", turns[turn][2]);
			}
			Assert.Contains(turns, t => t[0].Contains("left"));
			Assert.Contains(turns, t => t[0].Contains("right"));
		}

		[Fact]
		public void TurnedRingBubblesRestOnTheirCells()
		{
			Run("level_test_ghost_rotate", "shoot:-4,0", "seconds:1");

			Board board = Shooter().board;
			for (int row = 0; row < board.rowCount; row++)
			{
				for (int col = 0; col < board.GetRowLength(row); col++)
				{
					foreach (IBubble bubble in board.GetCells(col, row))
					{
						Assert.Equal(board.GetPositionOnBoard(col, row), (Vector2)bubble.gameObject.transform.localPosition);
					}
				}
			}
		}

		[Fact]
		public void ClearedSegmentLoadsTheNext()
		{
			// Three reds pop above the boss, it drops and the level's second segment comes in.
			Run("level_test_ghost_segment", "shoot:-1.5,5");

			GhostAttackBubbleShooter shooter = Shooter();
			Assert.Equal(1, shooter.SegmentIndex);
			Assert.NotNull(Boss(6, 1));
			Assert.Equal(11, shooter.board.cells.Length);
			Assert.Equal(3 - 1 + 5, shooter.bubbleQueue.bubbleCount);
			Assert.Equal(1, shooter.FoodCountSegment);
			Assert.Equal(2, shooter.FoodCountMax);
		}

		[Fact]
		public void HasOpenPathOnBoardsFromLevels()
		{
			Run("level_test_ghost_rotate");
			Assert.False(new AStarPacPop().HasOpenPath(Shooter().board, new Vector2(2, 2)));
			Assert.False(new AStarPacPop().HasOpenPath(Shooter().board, new Vector2(7, 2)));

			Run("level_test_ghost_segment");
			Board board = Shooter().board;
			Assert.True(new AStarPacPop().HasOpenPath(board, new Vector2(4, 1)));
			// An odd row (one cell fewer) filled from side to side leaves no way out.
			for (int col = 0; col < board.GetRowLength(3); col++)
			{
				if (board.GetCells(col, 3).Count == 0)
				{
					board.SetCell(new GridPosition(col, 3), new GameObject("Wall").AddComponent<PacColoredBubble>());
				}
			}
			Assert.False(new AStarPacPop().HasOpenPath(board, new Vector2(4, 1)));
		}

		[Fact]
		public void BigGhostCellsLeaveTheWayOpen()
		{
			// The medium boss's body (big ghosts) lies between it and its outer ring: one gap in
			// that ring is a way out.
			Run("level_test_ghost_rotate");
			Board board = Shooter().board;
			board.RemoveCell(7, 4, 0);

			Assert.True(new AStarPacPop().HasOpenPath(board, new Vector2(7, 2)));
		}

		[Fact]
		public void BigGhostCentresAreTheFood()
		{
			Run("level_test_ghost_rotate");
			GhostAttackBubbleShooter shooter = Shooter();
			Assert.Equal(2, shooter.FoodCount);
			Assert.Equal(2, shooter.FoodCountSegment);

			shooter.board.RemoveCell(8, 2, 0);
			Assert.Equal(2, shooter.FoodCountSegment);
			shooter.board.RemoveCell(2, 2, 0);
			Assert.Equal(1, shooter.FoodCountSegment);
			Assert.Equal(1, shooter.FoodCount);
		}

		[Fact]
		public void UnsetRotationIsRandomOnceFromThenOn()
		{
			Run("level_test_ghost_segment");

			Assert.Equal(GhostBossRotations.Disabled, GhostAttackBubbleShooter.GetBossRotationValue(1, 1));
			Assert.Equal(GhostBossRotations.Random_Once, GhostAttackBubbleShooter.GetBossRotationValue(2, 3));
			Assert.Equal("Random_Once", Shooter().PacPopLevelData.MediumBossRotation3);
		}
	}
}
