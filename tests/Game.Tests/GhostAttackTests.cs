using System;
using System.Collections.Generic;
using System.IO;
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
			Engine.Reset();
			PlayerPrefs.UseFile(Path.GetTempFileName());
			StringWriter output = new StringWriter();
			TextWriter console = Console.Out;
			Console.SetOut(output);
			try
			{
				Assert.True(Host.Program.Run(new[] { "GhostAttack", "levelFile=" + level, "seed=3", "seconds:4", "button:YesButton", "seconds:4" }.Concat(steps).ToArray()));
			}
			finally
			{
				Console.SetOut(console);
			}
			return output.ToString().Split('\n').Select(l => l.TrimEnd()).ToArray();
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
			string[] lines = Run("level_test_ghost_rotate", "shoot:-4,0", "shoot:-1,0", "shoot:2,0", "shoot:4.5,0");

			// Rings in print order: small boss ring 1 (R_Once every turn), ring 2 (Random_Once every
			// second turn), medium boss ring 2 (O_Once every turn); one print per shot.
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
		}
	}
}
