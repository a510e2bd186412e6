// What the shooter prefab holds for its PlayMaker flow and the bonus round: the FSM graph of the
// shooter's actions, the board's on-screen detector, the bonus mode launcher with its wave sets
// (ghosts, the pacman's path, pellets on the path), HUD, background and sounds, and the bonus
// pellet (bubble type 999) in the bubble database. GameplayScene calls Add for its shooter prefab.
// The BonusRound scene is the Gameplay scene started on a bonus level file, which the server holds
// as the downloaded file of the level the map fetches:
// BonusRound [bonusLevel=level_test_bonus_1] [level=N] [shoot:x,y ...].
using System.Collections.Generic;
using System.Linq;

using HutongGames.PlayMaker;
using UnityEngine;
using UnityEngine.UI;
using QuameVio.BubbleShooter;
using QuameVio.PacPop;
using SmoothMoves;

namespace Host
{
	public static class BonusRoundParts
	{
		const int GhostLayer = 12;

		public static void Add(GameObject shooterRoot)
		{
			AddFsm(shooterRoot);

			Board board = shooterRoot.GetComponentInChildren<Board>();
			board.gameObject.AddComponent<BoardOnScreenDetector>();
			HostScene.Set(board, "m_walls", Child("Walls", board.gameObject));

			BubbleDatabase database = shooterRoot.GetComponent<FoodBubbleShooter>().bubbleDatabase;
			List<BubbleDatabase.Entry> entries = (List<BubbleDatabase.Entry>)HostScene.Get(database, "m_entries");
			entries.Add(new BubbleDatabase.Entry { bubbleType = BubbleDatabase.BONUS_PELLET, prefab = PelletPrefab() });

			GameObject launcherObject = new GameObject("BonusModeLauncher");
			launcherObject.transform.SetParent(shooterRoot.transform);
			BonusModeLauncher launcher = launcherObject.AddComponent<BonusModeLauncher>();
			BonusModeDatabase bonusDatabase = ScriptableObject.CreateInstance<BonusModeDatabase>();
			HostScene.Set(bonusDatabase, "m_bonusModeSets", new[] { WaveSetPrefab() });
			HostScene.Set(launcher, "m_pacManAnimController", shooterRoot.GetComponentInChildren<PacManAnimController>());
			HostScene.Set(launcher, "m_bonusModeDatabase", bonusDatabase);
			HostScene.Set(launcher, "m_bonusBackground", GameObject.CreatePrefab("BonusBackground"));
			HostScene.Set(launcher, "m_pacAttackHUD", HudPrefab());
			GameObject title = GameObject.CreatePrefab("PacAttackText");
			title.AddComponent<Text>().text = "BONUS ROUND!";
			HostScene.Set(launcher, "m_pacAttackText", title);
			HostScene.Set(launcher, "m_comboPopSFX", Enumerable.Range(1, 4).Select(i => AudioClip.Create("combo_pop_" + i, 0.3f)).ToArray());
			HostScene.Set(launcher, "m_genericPopSFX", AudioClip.Create("generic_pop", 0.2f));
			HostScene.Set(launcher, "m_waveSFX", AudioClip.Create("wave", 0.5f));
			HostScene.Set(launcher, "m_pacAttackTextSFX", AudioClip.Create("pac_attack", 1f));
			HostScene.Set(launcher, "m_tallyScorePrefab", GameObject.CreatePrefab("PacAttackTally").AddComponent<PacAttackTallyHUD>());
		}

		/// <summary>
		/// The shooter's FSM: at the win, the bonus round is set up (if the level has one) and play
		/// goes on until it is over; then the win sequence launches what is left as fireworks, and once
		/// they have popped anything still on the board pops.
		/// </summary>
		static void AddFsm(GameObject shooterRoot)
		{
			Fsm fsm = shooterRoot.AddComponent<PlayMakerFSM>().Fsm;
			FsmEvent yes = FsmEvent.GetFsmEvent("YES");
			FsmEvent no = FsmEvent.GetFsmEvent("NO");
			fsm.AddState("Play");
			fsm.AddState("Bonus Init", new BonusModeLauncherInitialize());
			fsm.AddState("Bonus Over?", new BonusBubbleShooterIsBonusModeOver { yesEvent = yes, noEvent = no });
			fsm.AddState("Wait Queue", new PacBubbleShooterWaitForBubbleQueue());
			fsm.AddState("Next Bubble", new PacBubbleShooterGenerateNextBubble { playAnimation = false });
			fsm.AddState("In Bonus Mode?", new BubbleShooterInBonusMode { yesEvent = yes, noEvent = no });
			fsm.AddState(PlaymakerBubbleShooter.PLAY_ON_STATE, new PacAttackBubbleShooterCheckWin { yesEvent = yes });
			fsm.AddState("Pop All", new PacBubbleShooterPopAllBubbles());
			fsm.AddState("Wait Popping", new PacFireworkLauncherWaitForPoppingToEnd());
			fsm.AddState("Win", new PacBubbleShooterTriggerWinSequence());
			fsm.AddState("Won");
			fsm.AddTransition("Play", PlaymakerBubbleShooter.WIN_EVENT, "Bonus Init");
			fsm.AddTransition("Bonus Init", "FINISHED", "Bonus Over?");
			fsm.AddTransition("Bonus Over?", "YES", PlaymakerBubbleShooter.PLAY_ON_STATE);
			fsm.AddTransition("Bonus Over?", "NO", "Wait Queue");
			fsm.AddTransition("Wait Queue", "FINISHED", "Next Bubble");
			fsm.AddTransition("Next Bubble", "FINISHED", "In Bonus Mode?");
			fsm.AddTransition("In Bonus Mode?", "YES", PlaymakerBubbleShooter.PLAY_ON_STATE);
			fsm.AddTransition("In Bonus Mode?", "NO", "Play");
			fsm.AddTransition(PlaymakerBubbleShooter.PLAY_ON_STATE, "YES", "Win");
			fsm.AddTransition("Win", "FINISHED", "Wait Popping");
			fsm.AddTransition("Wait Popping", "FINISHED", "Pop All");
			fsm.AddTransition("Pop All", "FINISHED", "Won");
			fsm.SetStartState("Play");
		}

		internal static GameObject PelletPrefab()
		{
			GameObject root = GameObject.CreatePrefab("BonusModePellet");
			BonusModePellet pellet = root.AddComponent<BonusModePellet>();
			GameObject art = GameObject.CreatePrefab("PelletArt");
			art.AddComponent<SpriteRenderer>();
			art.AddComponent<BubbleArtPoolable>();
			pellet.artPrefab = art;
			HostScene.Set(pellet, "m_artPlacement", Child("Art", root).transform);
			HostScene.Set(pellet, "m_popSfx", AudioClip.Create("pellet_pop", 0.2f));
			return root;
		}

		/// <summary>
		/// Two waves: two ghosts, then three; the pacman crosses below them while a wave lasts.
		/// </summary>
		static BonusModeWaveManager WaveSetPrefab()
		{
			GameObject root = GameObject.CreatePrefab("BonusWaveSet1");
			BonusModeWaveManager manager = root.AddComponent<BonusModeWaveManager>();
			BonusPacman pacman = PacmanPrefab();
			HostScene.Set(manager, "m_waves", new[]
			{
				new BonusModeWave { ghosts = new[] { GhostPrefab("Ghost1", -2f, 1f), GhostPrefab("Ghost2", 2f, 1f) }, pacman = pacman },
				new BonusModeWave { ghosts = new[] { GhostPrefab("Ghost3", -3f, 2f), GhostPrefab("Ghost4", 0f, 3f), GhostPrefab("Ghost5", 3f, 2f) }, pacman = pacman },
			});
			GameObject pelletOnBoard = GameObject.CreatePrefab("BonusPelletOnBoard");
			pelletOnBoard.AddComponent<CircleCollider2D>().isTrigger = true;
			pelletOnBoard.AddComponent<BonusPelletOnBoard>();
			HostScene.Set(manager, "m_pelletOnBoardPrefab", pelletOnBoard);
			return manager;
		}

		static GameObject GhostPrefab(string name, float x, float y)
		{
			GameObject ghost = GameObject.CreatePrefab(name);
			ghost.layer = GhostLayer;
			ghost.transform.position = new Vector3(x, y, 0f);
			ghost.AddComponent<CircleCollider2D>().radius = 0.5f;
			ghost.AddComponent<PacBonusGhost>();
			return ghost;
		}

		static BonusPacman PacmanPrefab()
		{
			GameObject root = GameObject.CreatePrefab("BonusPacman");
			root.AddComponent<CircleCollider2D>().radius = 0.5f;
			root.AddComponent<Rigidbody2D>();
			BonusPacman pacman = root.AddComponent<BonusPacman>();
			HostScene.Set(pacman, "m_path", new[] { new Vector3(-6f, -3f, 0f), new Vector3(6f, -3f, 0f) });
			HostScene.Set(pacman, "m_maxCount", 240f);
			HostScene.Set(pacman, "m_boneAnimTransform", Child("AnimPlacement", root).transform);
			HostScene.Set(pacman, "m_boneAnimPrefab", GameObject.CreatePrefab("BonusPacmanAnim").AddComponent<BoneAnimation>());
			return pacman;
		}

		static GameplayHUDPacAttack HudPrefab()
		{
			GameObject root = GameObject.CreatePrefab("GameplayHUDPacAttack");
			GameplayHUDPacAttack hud = root.AddComponent<GameplayHUDPacAttack>();
			HostScene.Set(hud, "m_scoreText", Child("PacAttackScore", root).AddComponent<Text>());
			HostScene.Set(hud, "m_waveText", Child("PacAttackWave", root).AddComponent<Text>());
			return hud;
		}

		static GameObject Child(string name, GameObject parent)
		{
			GameObject child = new GameObject(name);
			child.transform.SetParent(parent.transform);
			return child;
		}
	}

	/// <summary>
	/// The Gameplay scene on a level whose win leads into the bonus round.
	/// </summary>
	public class BonusRoundScene : GameplayScene
	{
		public override string Name { get { return "BonusRound"; } }

		public override void Print()
		{
			base.Print();
			foreach (BonusPacman pacman in Object.FindObjectsOfType<BonusPacman>())
			{
				System.Console.WriteLine("[bonus] pacman at x " + pacman.transform.position.x.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture)
					+ ", pellets left on its path " + Object.FindObjectsOfType<BonusPelletOnBoard>().Length
					+ ", ghosts " + Object.FindObjectsOfType<PacBonusGhost>().Length);
			}
			PlayMakerFSM fsm = Object.FindObjectOfType<PlayMakerFSM>();
			if (fsm != null)
			{
				System.Console.WriteLine("[fsm] " + fsm.Fsm.ActiveStateName);
			}
		}

		public override void Register()
		{
			string level = Resources.Load<TextAsset>(PlaceholderLevelData.resourcesLoadPath + Option("bonusLevel", "level_test_bonus_1")).text;
			Options["server"] = BlankScene.ServerFolder("bonus-server", "level_" + (int.Parse(Option("level", "0")) + 1) + ".json", level);
			base.Register();
		}
	}
}
