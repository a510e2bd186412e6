// The Gameplay scene with the pachinko field of its shooter prefab: the two side walls are scoring
// zones for the launcher's bounces (zones 1 and 2, 50 points), and under the board three catch
// zones (3, 4 and 5: trigger boxes on a kinematic body, each with its sound and effect) with two
// ghost pegs above them. Same options and steps as Gameplay; print adds the floating score texts.
using System;
using System.Linq;

using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.PacPop;

namespace Host
{
	/// <summary>
	/// Extends the gameplay scene after base.Build has placed the GameInitializer. It adds one
	/// pachinko field to each shooter prefab reached through the initializer's three game prefabs.
	/// </summary>
	public class PachinkoScene : GameplayScene
	{
		public override string Name { get { return "Pachinko"; } }

		protected override void Build()
		{
			base.Build();
			GameInitializer initializer = UnityEngine.Object.FindObjectOfType<GameInitializer>();
			foreach (string game in new[] { "gamePrefab", "challengeModePrefab", "testPrefab" })
			{
				// The game prefabs and their shooter prefabs are private fields, read by name, so
				// a renamed field fails here.
				Component gamePrefab = (Component)Get(initializer, game);
				FoodBubbleShooter shooter = (FoodBubbleShooter)Get(gamePrefab, "bubbleShooterPrefab");
				// Two game prefabs can point at the same shooter. This check gives that shooter
				// one field and sets the score duration once.
				if (shooter.transform.Find("PachinkoField") == null)
				{
					AddField(shooter);
					// Score texts float for 2 s here.
					Set(((GameObject)Get(shooter, "m_scoreTextPrefab")).GetComponent<ScoreTextEffect>(), "m_duration", 2f);
				}
			}
		}

		/// <summary>
		/// The walls are zones 1 and 2 at x = -5 and 5, y = -2, stored on the launcher. Catch zones
		/// 3, 4 and 5 sit at x = -4, 0 and 4, y = -11, score 0 and are stored nowhere. Ghost 1 is
		/// at (-4, -5) and ghost 2 at (4, -5), each with a trigger circle and a Rigidbody2D.
		/// </summary>
		static void AddField(FoodBubbleShooter shooter)
		{
			GameObject field = new GameObject("PachinkoField");
			field.transform.SetParent(shooter.transform);
			PacBubbleLauncher launcher = shooter.GetComponentInChildren<PacBubbleLauncher>();
			Set(launcher, "m_leftWallZone", Zone(field, 1, new Vector3(-5f, -2f, 0f), 50, false));
			Set(launcher, "m_rightWallZone", Zone(field, 2, new Vector3(5f, -2f, 0f), 50, false));
			for (int i = 0; i < 3; i++)
			{
				Zone(field, 3 + i, new Vector3(-4f + 4f * i, -11f, 0f), 0, true);
			}
			for (int i = 0; i < 2; i++)
			{
				GameObject ghost = new GameObject("PachinkoGhost" + (i + 1));
				ghost.transform.SetParent(field.transform);
				ghost.transform.position = new Vector3(-4f + 8f * i, -5f, 0f);
				ghost.AddComponent<CircleCollider2D>().isTrigger = true;
				ghost.AddComponent<Rigidbody2D>();
				ghost.AddComponent<PachinkoGhost>();
			}
		}

		/// <summary>
		/// Every zone gets an id, points and a ScoreOffset one unit above it. Only catch zones get
		/// the 4 by 2 trigger box, the body, the effect spawn point, a 0.5 s particle prefab named
		/// ZoneEffect plus the id, and a 0.3 s clip.
		/// </summary>
		static PachinkoZone Zone(GameObject field, int id, Vector3 position, int points, bool catchesBubbles)
		{
			GameObject zoneObject = new GameObject("PachinkoZone" + id);
			zoneObject.transform.SetParent(field.transform);
			zoneObject.transform.position = position;
			PachinkoZone zone = zoneObject.AddComponent<PachinkoZone>();
			Set(zone, "m_zoneID", id);
			Set(zone, "m_points", points);
			GameObject offset = new GameObject("ScoreOffset");
			offset.transform.SetParent(zoneObject.transform);
			offset.transform.localPosition = new Vector3(0f, 1f, 0f);
			Set(zone, "m_pointsOffset", offset.transform);
			if (catchesBubbles)
			{
				BoxCollider2D box = zoneObject.AddComponent<BoxCollider2D>();
				box.size = new Vector2(4f, 2f);
				box.isTrigger = true;
				zoneObject.AddComponent<Rigidbody2D>();
				GameObject spawn = new GameObject("EffectSpawn");
				// Passing false keeps the local position at zero, so the spawn point sits at the
				// zone's centre.
				spawn.transform.SetParent(zoneObject.transform, false);
				Set(zone, "effectSpawnLocation", spawn.transform);
				GameObject effect = GameObject.CreatePrefab("ZoneEffect" + id);
				effect.AddComponent<ParticleSystem>().duration = 0.5f;
				effect.AddComponent<ParticleEffectPoolable>().autoDestroy = true;
				Set(zone, "m_effectToSpawn", effect);
				Set(zone, "m_bubbleFallOffBoardSfx", AudioClip.Create("zone" + id, 0.3f));
			}
			return zone;
		}

		public override void Print()
		{
			base.Print();
			// Inactive score texts are skipped, so only texts currently shown are printed.
			foreach (ScoreTextEffect text in UnityEngine.Object.FindObjectsOfType<ScoreTextEffect>().Where(t => t.gameObject.activeInHierarchy))
			{
				Console.WriteLine("[score text] " + text.score + " at " + text.transform.position);
			}
			foreach (ParticleEffectPoolable effect in UnityEngine.Object.FindObjectsOfType<ParticleEffectPoolable>().Where(e => e.name.StartsWith("ZoneEffect")))
			{
				// "(Clone)" is stripped from instance names. The name printed is two levels up, so
				// an effect under a zone's EffectSpawn reports that PachinkoZone. An effect with
				// fewer than two ancestors throws NullReferenceException.
				Console.WriteLine("[effect] " + effect.name.Replace("(Clone)", "") + " under " + effect.transform.parent.parent.name);
			}
		}
	}
}
