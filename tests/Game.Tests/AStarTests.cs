/*
 * Tests the AStar path finder in two ways. First, through the host-run AStarExample scene: the
 * path points it prints are parsed and must lead from (3,3) to (3,7) in single-cell steps that
 * miss every wall. Second, by calling PathFinding.GetPath directly on small square grids with
 * four-way moves, checking the length of the shortest path and the empty result for a start that
 * is walled in.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using AStar;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class AStarTests
	{
		static List<Vector2> RunExample(string map)
		{
			// Takes every "point(x, y)" pair with whole, possibly negative, coordinates from the
			// run's output, in the order printed; for example, "point(3, 3)" gives (3,3).
			return Regex.Matches(HostRun.Run("AStarExample", "map=" + map), @"point\((-?\d+), (-?\d+)\)")
				.Select(m => new Vector2(float.Parse(m.Groups[1].Value), float.Parse(m.Groups[2].Value))).ToList();
		}

		[Theory]
		[InlineData("TwoD", "(2,2) (3,2) (4,2) (2,3) (2,4) (3,4) (4,4)")]
		[InlineData("Hex", "(2,2) (3,2) (2,3) (4,3) (3,4) (4,4)")]
		public void ExampleLogsPathFromStartToEndRoundTheWalls(string map, string walls)
		{
			List<Vector2> path = RunExample(map);

			Assert.Equal(new Vector2(3, 3), path.First());
			Assert.Equal(new Vector2(3, 7), path.Last());
			foreach (Vector2 point in path)
			{
				// Whole-number floats print with no decimals, so a point such as (2,2) becomes the
				// text "(2,2)" and can be looked up in the plain wall string.
				Assert.DoesNotContain("(" + point.x + "," + point.y + ")", walls);
			}
			for (int i = 1; i < path.Count; i++)
			{
				Vector2 step = path[i] - path[i - 1];
				// A step may change each axis by at most one, so diagonal steps pass, but it must
				// not stay on the same cell. The zero test uses the stub's tolerant ==.
				Assert.True(Mathf.Abs(step.x) <= 1 && Mathf.Abs(step.y) <= 1 && step != Vector2.zero, "step " + path[i - 1] + " to " + path[i]);
			}
		}

		static List<Vector2> FindPath(int size, Vector2 start, Vector2 end, params Vector2[] walls)
		{
			Vector2[] offsets = { new Vector2(1, 0), new Vector2(-1, 0), new Vector2(0, 1), new Vector2(0, -1) };
			// The map is a size by size square, and a point is inside it only when both
			// coordinates lie in 0..size-1. Moves are the four straight neighbours, and the
			// estimate is straight-line distance.
			return new PathFinding().GetPath(start, end, size, size,
				p => p.x >= 0 && p.y >= 0 && p.x < size && p.y < size,
				p => walls.Contains(p),
				p => offsets,
				Vector2.Distance);
		}

		[Fact]
		public void PathIsTheShortestWhenTheNearestStepLeadsToALongerWay()
		{
			// The way round (2,2) on its left takes 6 steps; the nearest step first leads right, into 8.
			List<Vector2> path = FindPath(5, new Vector2(2, 0), new Vector2(2, 4), new Vector2(2, 2), new Vector2(3, 3));

			Assert.Equal(new Vector2(2, 4), path.Last());
			// Seven points are the start plus the six moves of the shortest way, so a longer route
			// of eight moves would give nine.
			Assert.Equal(7, path.Count);
		}

		[Fact]
		public void WalledInStartGivesNoPath()
		{
			// A 3 by 3 map whose centre is walled in on all four sides.
			List<Vector2> path = FindPath(3, new Vector2(1, 1), new Vector2(2, 2),
				new Vector2(1, 0), new Vector2(0, 1), new Vector2(2, 1), new Vector2(1, 2));

			// The start's four neighbours are all walls, so no move leaves it and the result is an
			// empty list.
			Assert.Empty(path);
		}
	}
}
