// The bonus round's pellet launcher on its own: a camera (size 5 on a 1080x1920 screen, so world
// x = (px - 540) / 192, y = (py - 960) / 192), side walls at x = +-3 (layer 11), three ghosts as
// targets (layer 12) and the launcher at (0, -4) firing the bonus pellet. Hold with press:/mouse:
// to aim, release: to shoot; print shows the aim line's points and the shot pellet.
//   PacAttackLauncher press:540,960 print      straight up at Ghost2
//   PacAttackLauncher press:924,576 print      off the right wall into Ghost1
using System;
using System.Globalization;
using System.Linq;

using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.PacPop;

namespace Host
{
	public class PacAttackLauncherScene : HostScene
	{
		public override string Name { get { return "PacAttackLauncher"; } }

		IBubble m_shot;

		protected override void Build()
		{
			m_shot = null;
			Camera camera = new GameObject("MainCamera").AddComponent<Camera>();
			camera.gameObject.tag = "MainCamera";
			camera.transform.position = new Vector3(0f, 0f, -10f);

			Wall("LeftWall", -3f);
			Wall("RightWall", 3f);
			Ghost("Ghost1", -1.3f, 2.1f);
			Ghost("Ghost2", 0f, 3f);
			Ghost("Ghost3", 1.5f, 2.1f);

			GameObject launcherObject = new GameObject("PacAttackBubbleLauncher");
			GameObject spawn = new GameObject("SpawnPoint");
			spawn.transform.SetParent(launcherObject.transform);
			spawn.transform.position = new Vector3(0f, -4f, 0f);
			AimLine aimLine = new GameObject("AimLine").AddComponent<AimLine>();
			aimLine.transform.SetParent(launcherObject.transform);
			PacAttackBubbleLauncher launcher = launcherObject.AddComponent<PacAttackBubbleLauncher>();
			HostScene.Set(launcher, "m_aimLine", aimLine);
			HostScene.Set(launcher, "m_pacAttackBubble", PelletPrefab());
			HostScene.Set(launcher, "m_spawnPoint", spawn.transform);
			launcher.allowBubblesToBeThrown = true;
			launcher.BubbleShotEvent += bubble =>
			{
				m_shot = bubble;
				Console.WriteLine("[launcher] shot " + bubble.gameObject.name);
			};
			launcher.BubbleWaypointEndEvent += bubble => Console.WriteLine("[launcher] " + bubble.gameObject.name + " at its last waypoint " + Point(bubble.gameObject.transform.position));
		}

		static void Wall(string name, float x)
		{
			GameObject wall = new GameObject(name);
			wall.layer = 11;
			wall.transform.position = new Vector3(x, 0f, 0f);
			wall.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 12f);
		}

		static void Ghost(string name, float x, float y)
		{
			GameObject ghost = new GameObject(name);
			ghost.layer = 12;
			ghost.transform.position = new Vector3(x, y, 0f);
			ghost.AddComponent<CircleCollider2D>().radius = 0.5f;
			ghost.AddComponent<PacBonusGhost>().KilledEvent += g => Console.WriteLine("[ghost] " + g.gameObject.name + " eaten");
		}

		/// <summary>
		/// The bonus round's pellet, silent: this screen holds no audio manager.
		/// </summary>
		static GameObject PelletPrefab()
		{
			GameObject root = BonusRoundParts.PelletPrefab();
			HostScene.Set(root.GetComponent<BonusModePellet>(), "m_popSfx", null);
			return root;
		}

		static string Point(Vector2 p)
		{
			return "(" + p.x.ToString("0.00", CultureInfo.InvariantCulture) + ", " + p.y.ToString("0.00", CultureInfo.InvariantCulture) + ")";
		}

		public override void Print()
		{
			AimLine aimLine = UnityEngine.Object.FindObjectOfType<AimLine>();
			Console.WriteLine("[aim] " + (aimLine.points.Length == 0 ? "no line" : string.Join(" ", aimLine.points.Select(p => Point(p)))));
			if (m_shot != null)
			{
				Console.WriteLine("[shot] " + m_shot.gameObject.name + " at " + Point(m_shot.gameObject.transform.position)
					+ (m_shot.gameObject.activeInHierarchy ? "" : ", back in the pool"));
			}
			Console.WriteLine("[ghosts] " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<PacBonusGhost>().Select(g => g.gameObject.name).OrderBy(n => n)));
		}
	}
}
