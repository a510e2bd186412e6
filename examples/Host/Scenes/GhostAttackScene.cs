// The Gameplay scene with the ghost-attack game: its shooter prefab holds a GhostAttackBubbleShooter
// (with the same serialized fields) and its bubble database also lists the ghost boss bubbles,
// BIG_GHOST (70) and BIG_GHOST_CENTER (71, bubble data {"bossRadius": 1..3}). Options as Gameplay,
// plus seed=N (Random's seed). Print adds, for each boss, where it is, whether its way out is open
// (AStarPacPop.HasOpenPath) and each whole ring set to turn, in ring order, with how it moved since the
// last print.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using AStar;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.PacPop;

namespace Host
{
	public class GhostAttackScene : GameplayScene
	{
		public const int BIG_GHOST = 70;
		public const int BIG_GHOST_CENTER = 71;

		public override string Name { get { return "GhostAttack"; } }

		private Dictionary<string, List<IBubble>> m_lastRings = new Dictionary<string, List<IBubble>>();

		protected override void Build()
		{
			base.Build();
			// The rings' turns draw from the seed from the scene's build on.
			UnityEngine.Random.InitState(int.Parse(Option("seed", "0")));

			GameInitializer initializer = UnityEngine.Object.FindObjectOfType<GameInitializer>();
			Component[] games = { (Component)Get(initializer, "gamePrefab"), (Component)Get(initializer, "challengeModePrefab"), (Component)Get(initializer, "testPrefab") };
			FoodBubbleShooter food = (FoodBubbleShooter)Get(games[0], "bubbleShooterPrefab");
			GhostAttackBubbleShooter shooter = food.gameObject.AddComponent<GhostAttackBubbleShooter>();
			for (Type type = typeof(FoodBubbleShooter); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					field.SetValue(shooter, field.GetValue(food));
				}
			}
			UnityEngine.Object.DestroyImmediate(food);
			foreach (Component game in games)
			{
				Set(game, "bubbleShooterPrefab", shooter);
			}

			BubbleDatabase database = shooter.bubbleDatabase;
			List<BubbleDatabase.Entry> entries = (List<BubbleDatabase.Entry>)Get(database, "m_entries");
			entries.Add(new BubbleDatabase.Entry { bubbleType = BIG_GHOST, prefab = GhostPrefab<BigGhostBubble>("BigGhostBubble") });
			entries.Add(new BubbleDatabase.Entry { bubbleType = BIG_GHOST_CENTER, prefab = GhostPrefab<BigGhostBubbleCenter>("BigGhostBubbleCenter") });
		}

		GameObject GhostPrefab<T>(string name) where T : BaseBubble
		{
			GameObject root = GameObject.CreatePrefab(name);
			root.AddComponent<CircleCollider2D>().radius = 0.5f;
			root.AddComponent<T>();
			return root;
		}

		public override void Print()
		{
			base.Print();
			GhostAttackBubbleShooter shooter = UnityEngine.Object.FindObjectOfType<GhostAttackBubbleShooter>();
			if (shooter == null)
			{
				return;
			}
			Console.WriteLine("[ghost] segment " + shooter.SegmentIndex + "  bosses left " + shooter.FoodCountSegment + "  rotating " + (shooter.areBubblesRotating ? "yes" : "no"));
			Board board = shooter.board;
			foreach (BigGhostBubbleCenter boss in board.cells.OfType<BigGhostBubbleCenter>())
			{
				bool open = new AStarPacPop().HasOpenPath(board, new Vector2(boss.col, boss.row));
				Console.WriteLine("[boss] (" + boss.col + "," + boss.row + ") radius " + boss.bossRadius + "  way out " + (open ? "open" : "walled in"));
				for (int radius = boss.bossRadius; radius <= BigGhostBubbleCenter.MAX_ROTATION_RING; radius++)
				{
					List<GridPosition> ring;
					if (GhostAttackBubbleShooter.GetBossRotationValue(boss.bossRadius, radius) == GhostBossRotations.Disabled
						|| !BossRotationHelpers.GetChildGridPositionsAtSpecificRadius(out ring, new GridPosition(boss.col, boss.row), radius, board))
					{
						continue;
					}
					List<IBubble> bubbles = ring.Select(p => board.GetCells(p).LastOrDefault()).ToList();
					string key = boss.id + "/" + radius;
					List<IBubble> last;
					string moved = m_lastRings.TryGetValue(key, out last) ? Moved(last, bubbles) : "";
					m_lastRings[key] = bubbles;
					Console.WriteLine("[ring] " + radius + ": " + string.Join(" ", bubbles.Select(b => b == null ? "." : b is ColoredBubbleBase ? b.bubbleColorMask.ToString().Substring(0, 1) : "*")) + moved);
				}
			}
		}

		/// <summary>
		/// "  turned right N" when each bubble moved N cells on along the ring, "left N" back.
		/// </summary>
		static string Moved(List<IBubble> before, List<IBubble> after)
		{
			int count = before.Count;
			for (int shift = 0; shift < count; shift++)
			{
				if (Enumerable.Range(0, count).All(i => before[i] == after[(i + shift) % count]))
				{
					return shift == 0 ? "  still" : shift <= count / 2 ? "  turned right " + shift : "  turned left " + (count - shift);
				}
			}
			return "  changed";
		}
	}
}
