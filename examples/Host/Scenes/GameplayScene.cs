// The Gameplay scene: the GameInitializer with its prefabs (the game prefabs holding the shooter,
// board, queue, launcher, firework launcher and hero; the HUD; bubble, score text and popup
// prefabs, all with blank art), the popup service, save, audio, music and tutorial objects and the
// two cameras. Options: level=N (index, the bundled level_N+1, fetched first as the map does),
// levelFile=NAME (a test level of Resources/PlaceholderLevelData through TestGame), server=DIR (the
// folder standing for the game's server, whose downloaded level files the fetch takes), challenge=true,
// rainbow/super/obstacle/plusTen=true (pre-game boosters). Step shoot:x,y aims at the world point x,y,
// releases, and plays until the turn is over; print shows the aim line while press:x,y holds the aim.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

using UnityEngine;
using UnityEngine.UI;
using QuameVio.BubbleShooter;
using QuameVio.PacPop;
using SmoothMoves;

namespace Host
{
	/// <summary>
	/// Stands up the gameplay scene as the title screen and map would leave it. Register adds the
	/// long-lived services and writes the level configuration, then either names a test level file
	/// or waits for the level data fetch. Build creates the cameras, audio, popup, save and
	/// tutorial services, and a GameInitializer whose three game prefabs share one shooter and one
	/// HUD prefab. The shooter prefab wires the board, queue, launcher, hero and fireworks to each
	/// other and reuses the animation scene's pet and fly-to builders. Step presses and releases at
	/// a world point and runs frames until the turn settles; Print draws the board as text.
	/// </summary>
	public class GameplayScene : HostScene
	{
		public override string Name { get { return "Gameplay"; } }

		/// <summary>
		/// Seven colours, each with a different initial, so Cell's single letter tells them apart.
		/// For example a blue bubble prints "b" and a blue food bubble "B".
		/// </summary>
		static readonly BubbleColorMask[] Colors = { BubbleColorMask.blue, BubbleColorMask.green, BubbleColorMask.orange, BubbleColorMask.purple, BubbleColorMask.red, BubbleColorMask.teal, BubbleColorMask.yellow };

		public override void Register()
		{
			base.Register();
			// The services the title screen and the map started (they live on across scenes).
			GameObject services = New("Services", null);
			services.AddComponent<PacManServiceLoader>();
			services.AddComponent<PacManAnalyticsService>();
			services.AddComponent<PacManAdService>();
			services.AddComponent<AndroidBackButtonService>();
			services.AddComponent<SceneManagerService>();
			// The server service is added only with a server option, and it points at the given
			// folder.
			if (Options.ContainsKey("server"))
			{
				services.AddComponent<QuameVio.ServerService.GameServerService>().folder = Option("server", null);
			}

			// What the map sets before it loads the scene.
			int levelIndex = int.Parse(Option("level", "0"));
			bool challenge = Option("challenge", "false") == "true";
			// Clearing first drops whatever an earlier run left in the configuration, so only the
			// keys set below apply.
			BaseGameInitializer.ClearLevelConfiguration();
			BaseGameInitializer.SetLevelConfiguration(BaseGameInitializer.levelIndexKey, levelIndex);
			BaseGameInitializer.SetLevelConfiguration(GameInitializer.isChallengeModeLevelKey, challenge);
			BaseGameInitializer.SetLevelConfiguration(GameInitializer.rainbowBoosterKey, Option("rainbow", "false") == "true");
			BaseGameInitializer.SetLevelConfiguration(GameInitializer.superBoosterKey, Option("super", "false") == "true");
			BaseGameInitializer.SetLevelConfiguration(GameInitializer.obstacleBoosterKey, Option("obstacle", "false") == "true");
			BaseGameInitializer.SetLevelConfiguration(GameInitializer.plusTenBoosterKey, Option("plusTen", "false") == "true");
			// A level file turns the run into a test game and skips the fetch entirely. Without
			// one, the indexed level is fetched.
			if (Options.ContainsKey("levelFile"))
			{
				BaseGameInitializer.SetLevelConfiguration(BaseGameInitializer.isTestGameKey, true);
				BaseGameInitializer.SetLevelConfiguration(BaseGameInitializer.levelFileNameKey, Option("levelFile", null));
			}
			else
			{
				FetchLevel(levelIndex, challenge);
			}
		}

		/// <summary>
		/// What the map does before it loads the scene for a level it has not fetched yet: the level
		/// data singleton fetches the levels (the map's save gives the challenge event) and the map
		/// runs on until the level is in.
		/// </summary>
		static void FetchLevel(int levelIndex, bool challenge)
		{
			// Re-reads the list on every call because the fetch fills it later. It returns null
			// while the list is missing or too short; for example, index 5 needs six entries.
			Func<PacPopLevelData> level = () =>
			{
				List<PacPopLevelData> levels = challenge ? LevelDataSingleton.challengeLevelInfoList : LevelDataSingleton.levelInfoList;
				return levels != null && levelIndex < levels.Count ? levels[levelIndex] : null;
			};
			// If the level is already there, nothing is created, so running Register again adds no
			// second singleton.
			if (level() != null)
			{
				return;
			}
			New("MapSaveService", null).AddComponent<SaveService>();
			// DontDestroyOnLoad keeps the singleton and its fetched lists alive when the Gameplay
			// scene itself is loaded.
			UnityEngine.Object.DontDestroyOnLoad(New("LevelDataSingleton", null).AddComponent<LevelDataSingleton>());
			LevelDataSingleton.FetchAllLevelData();
			// Runs at most 300 frames and stops as soon as the level appears. If it never appears,
			// Register still returns and the scene is built without it.
			for (int frame = 0; frame < 300 && level() == null; frame++)
			{
				Program.Frames(1);
			}
		}

		protected override void Build()
		{
			Camera gameCamera = New("GameCamera", null).AddComponent<Camera>();
			// The MainCamera tag is what lets Camera.main, used by the shoot step to convert
			// points, find this camera.
			gameCamera.gameObject.tag = "MainCamera";
			gameCamera.orthographicSize = 10f;
			gameCamera.transform.position = new Vector3(0f, 0f, -10f);
			Camera uiCamera = New("UICamera", null).AddComponent<Camera>();

			PacAudioManager audioManager = New("AudioManager", null).AddComponent<PacAudioManager>();
			Set(audioManager, "m_audioDB", ScriptableObject.CreateInstance<AudioDatabase>());

			LocalLevelDatabase levelDatabase = ScriptableObject.CreateInstance<LocalLevelDatabase>();
			// 280 levels and fourteen world entries, whose music names run from "world1_music" to
			// "world14_music".
			Set(levelDatabase, "m_levelCount", 280);
			Set(levelDatabase, "worldSettings", Enumerable.Range(1, 14).Select(i => new LocalLevelDatabase.WorldSettings { musicName = "world" + i + "_music" }).ToList());
			BackgroundMusicSetup bgmSetup = New("BackgroundMusic", null).AddComponent<BackgroundMusicSetup>();
			Set(bgmSetup, "m_localLevelDatabase", levelDatabase);
			Set(bgmSetup, "m_challengeMusicName", "challenge_music");
			Set(bgmSetup, "m_bonusModeMusicName", "bonus_music");

			GameObject bkgDim = New("BkgDim", null);
			// Starts hidden and is handed to the initializer at the end of Build.
			bkgDim.SetActive(false);
			PopupService popupService = New("PopupService", null).AddComponent<PopupService>();
			Set(popupService, "m_messagePopupPrefab", MessagePopupPrefab());

			SaveService saveService = New("SaveService", null).AddComponent<SaveService>();
			TutorialService tutorialService = New("TutorialService", null).AddComponent<TutorialService>();
			Set(tutorialService, "m_tutorialTextPopup", TutorialPopup(tutorialService.transform));
			// A single tutorial on level index 0, the level that the default level=0 plays.
			Set(tutorialService, "m_levelTutorials", new List<TutorialService.LevelTutorial> { new TutorialService.LevelTutorial { levelIndex = 0, text = "Aim at bubbles of your colour and let go to throw." } });

			GameObject shooterPrefab = ShooterPrefab();
			GameObject hudPrefab = HudPrefab();
			GameInitializer initializer = New("GameInitializer", null).AddComponent<GameInitializer>();
			// Which of the three prefabs runs is not chosen here. The configuration keys for
			// challenge mode and test game written in Register are what differ between runs.
			Set(initializer, "gamePrefab", GamePrefab<ActualGame>("ActualGame", shooterPrefab, hudPrefab));
			Set(initializer, "challengeModePrefab", GamePrefab<ChallengeModeGame>("ChallengeModeGame", shooterPrefab, hudPrefab));
			Set(initializer, "testPrefab", GamePrefab<TestGame>("TestGame", shooterPrefab, hudPrefab));
			Set(initializer, "popupService", popupService);
			Set(initializer, "saveService", saveService);
			Set(initializer, "uiCamera", uiCamera);
			Set(initializer, "gameCamera", gameCamera);
			Set(initializer, "bgmSetup", bgmSetup);
			Set(initializer, "m_tutorialService", tutorialService);
			Set(initializer, "m_bkgDim", bkgDim);
		}

		TutorialTextPopup TutorialPopup(Transform parent)
		{
			GameObject popupObject = New("TutorialTextPopup", parent);
			popupObject.AddComponent<Animator>();
			TutorialTextPopup popup = popupObject.AddComponent<TutorialTextPopup>();
			GameObject root = New("Root", popupObject.transform);
			Set(popup, "m_rootObject", root);
			Set(popup, "m_tutorialTextLabel", New("TutorialText", root.transform).AddComponent<Text>());
			Set(popup, "m_boneAnimTransform", New("Guide", root.transform).transform);
			Set(popup, "m_boneAnimPrefab", BonePrefab("TutorialGuide", new[] { "idle" }));
			popupObject.SetActive(false);
			return popup;
		}

		// ---- prefabs ----

		T GamePrefab<T>(string name, GameObject shooterPrefab, GameObject hudPrefab) where T : Component
		{
			// T is the game component type. All three games get their shooter and HUD components
			// from the same two shared prefabs.
			T game = GameObject.CreatePrefab(name).AddComponent<T>();
			Set(game, "bubbleShooterPrefab", shooterPrefab.GetComponent<FoodBubbleShooter>());
			Set(game, "hudPrefab", hudPrefab.GetComponent<GameplayHUDCommon>());
			return game;
		}

		GameObject ShooterPrefab()
		{
			GameObject root = GameObject.CreatePrefab("FoodBubbleShooter");
			FoodBubbleShooter shooter = root.AddComponent<FoodBubbleShooter>();

			GameObject boardObject = New("Board", root.transform);
			PacBoard board = boardObject.AddComponent<PacBoard>();
			GameObject container = New("BubbleContainer", boardObject.transform);
			// The container sits at y = 7 near the top, and the queue and launcher at y = -8. The
			// ten columns set here give Print's row widths of 10 and 9.
			container.transform.position = new Vector3(0f, 7f, 0f);
			Set(board, "m_bubbleContainer", container.transform);
			Set(board, "m_ceiling", New("Ceiling", boardObject.transform));
			Set(board, "m_colCount", 10);

			BubbleDatabase database = BubbleDatabasePrefab();

			BubbleQueue queue = New("BubbleQueue", root.transform).AddComponent<BubbleQueue>();
			queue.transform.position = new Vector3(0f, -8f, 0f);
			Set(queue, "m_bubbleDatabase", database);
			Set(queue, "m_board", board);

			GameObject hero = New("Hero", root.transform);
			PacManAnimController animController = hero.AddComponent<PacManAnimController>();
			// Built by the animation scene's builder, so the hero has the same clips here. The
			// extension, the launcher and, through the extension, the shooter all use this one
			// controller.
			AnimationExampleScene.SetUpHero(animController);
			PacAnimBubbleShooterExtension animExtension = hero.AddComponent<PacAnimBubbleShooterExtension>();
			Set(animExtension, "m_pacManAnimController", animController);

			PacBubbleLauncher launcher = New("Launcher", root.transform).AddComponent<PacBubbleLauncher>();
			launcher.transform.position = new Vector3(0f, -8f, 0f);
			Set(launcher, "m_board", board);
			Set(launcher, "m_bubbleQueue", queue);
			Set(launcher, "m_pacManAnimController", animController);

			PacBubbleFireworkLauncher fireworks = New("FireworkLauncher", root.transform).AddComponent<PacBubbleFireworkLauncher>();
			GameObject scoreText = ScoreTextPrefab();
			// The same score text prefab goes to the fireworks and to the shooter.
			Set(fireworks, "scoreTextEffectPrefab", scoreText);

			GameObject dropZone = New("PetsDropZone", root.transform);
			for (int i = 1; i <= 7; i++)
			{
				// Here x = -6 + 2i - 2, the same -8 + 2i spacing as the animation scene:
				// DropLocation1 at x = -6 and DropLocation7 at x = 6, all on y = -9.
				New("DropLocation" + i, dropZone.transform).transform.position = new Vector3(-6f + 2f * i - 2f, -9f, 0f);
			}

			Set(shooter, "m_board", board);
			Set(shooter, "m_bubbleLauncher", launcher);
			Set(shooter, "m_bubbleQueue", queue);
			Set(shooter, "m_bubbleDatabase", database);
			Set(shooter, "m_bubbleFireworkLauncher", fireworks);
			Set(shooter, "m_scoreTextPrefab", scoreText);
			Set(shooter, "m_petsDropZone", dropZone.AddComponent<PacPetsDropZone>());
			Set(shooter, "m_pacAnimBubbleShooterExtension", animExtension);
			Set(shooter, "m_introSFX", AudioClip.Create("intro", 1f));
			Set(shooter, "m_loseSFX", AudioClip.Create("lose", 1f));
			Set(shooter, "m_superStart", AudioClip.Create("super_start", 1f));
			Set(shooter, "m_superEnd", AudioClip.Create("super_end", 0.5f));
			SpecialBubblePrefabs.Add(database, shooter);
			BonusRoundParts.Add(root);
			return root;
		}

		BubbleDatabase BubbleDatabasePrefab()
		{
			BubbleDatabase database = ScriptableObject.CreateInstance<BubbleDatabase>();
			List<BubbleDatabase.Entry> entries = new List<BubbleDatabase.Entry>();
			// Two entries, coloured and food, each keyed by a BubbleDatabase type constant.
			entries.Add(new BubbleDatabase.Entry { bubbleType = BubbleDatabase.COLORED_BUBBLE, prefab = BubblePrefab<PacColoredBubble>("PacColoredBubble") });
			GameObject food = BubblePrefab<PacFoodBubble>("PacFoodBubble");
			Set(food.GetComponent<PacFoodBubble>(), "m_freePetPrefab", AnimationExampleScene.PetPrefab());
			Set(food.GetComponent<PacFoodBubble>(), "m_flyToEffectPrefab", AnimationExampleScene.FlyToEffectPrefab());
			// Get reads back the ColorArt array that BubblePrefab stored. Every normal and
			// colour-blind art prefab then gets its own in-bubble pet animation, fourteen in all.
			foreach (ColoredBubbleBase.ColorArt art in (ColoredBubbleBase.ColorArt[])Get(food.GetComponent<PacFoodBubble>(), "m_colorArts"))
			{
				AnimationExampleScene.FoodPetAnimation(art.art);
				AnimationExampleScene.FoodPetAnimation(art.colorBlindArt);
			}
			entries.Add(new BubbleDatabase.Entry { bubbleType = BubbleDatabase.FOOD_BUBBLE, prefab = food });
			Set(database, "m_entries", entries);
			return database;
		}

		GameObject BubblePrefab<T>(string name) where T : ColoredBubbleBase
		{
			GameObject root = GameObject.CreatePrefab(name);
			// A radius of 0.5 gives the bubble a collider one unit across.
			root.AddComponent<CircleCollider2D>().radius = 0.5f;
			T bubble = root.AddComponent<T>();
			Set(bubble, "m_artPlacement", New("Art", root.transform).transform);
			// Two art prefabs per colour, named after the bubble type, such as
			// "PacColoredBubble_blue" and "PacColoredBubble_blue_colorblind". Print's [art] line
			// shows these names without "(Clone)".
			Set(bubble, "m_colorArts", Colors.Select(c => new ColoredBubbleBase.ColorArt { color = c, art = ArtPrefab(name + "_" + c), colorBlindArt = ArtPrefab(name + "_" + c + "_colorblind") }).ToArray());
			Set(bubble, "m_popEffectPrefab", PopEffectPrefab(name + "_PopEffect"));
			Set(bubble, "m_popSfx", AudioClip.Create("pop", 0.2f));
			return root;
		}

		GameObject PopEffectPrefab(string name)
		{
			GameObject effect = GameObject.CreatePrefab(name);
			effect.AddComponent<ParticleSystem>();
			// autoDestroy is set, so each pop effect copy is told to end itself.
			effect.AddComponent<ParticleEffectPoolable>().autoDestroy = true;
			return effect;
		}

		GameObject ArtPrefab(string name)
		{
			GameObject art = GameObject.CreatePrefab(name);
			art.AddComponent<SpriteRenderer>();
			art.AddComponent<BubbleArtPoolable>();
			return art;
		}

		/// <summary>
		/// A bone animation prefab with its clips, one second each.
		/// </summary>
		BoneAnimation BonePrefab(string name, string[] clips)
		{
			BoneAnimation animation = GameObject.CreatePrefab(name).AddComponent<BoneAnimation>();
			foreach (string clip in clips)
			{
				animation.AddClip(clip, 1f);
			}
			return animation;
		}

		GameObject ScoreTextPrefab()
		{
			GameObject root = GameObject.CreatePrefab("ScoreText");
			ScoreTextEffect effect = root.AddComponent<ScoreTextEffect>();
			// The label is a TextMesh on the root, not a UI Text, so Print's [text] lines do not
			// include score texts.
			Set(effect, "m_label", root.AddComponent<TextMesh>());
			return root;
		}

		MessagePopup MessagePopupPrefab()
		{
			GameObject root = GameObject.CreatePrefab("MessagePopup");
			MessagePopup popup = root.AddComponent<MessagePopup>();
			Set(popup, "m_messageLabel", New("Message", root.transform).AddComponent<Text>());
			Button yes = New("YesButton", root.transform).AddComponent<Button>();
			Button no = New("NoButton", root.transform).AddComponent<Button>();
			Set(popup, "m_yesButton", yes);
			Set(popup, "m_yesLabel", New("YesLabel", yes.transform).AddComponent<Text>());
			Set(popup, "m_noButton", no);
			Set(popup, "m_noLabel", New("NoLabel", no.transform).AddComponent<Text>());
			return popup;
		}

		GameObject HudPrefab()
		{
			GameObject root = GameObject.CreatePrefab("GameplayHUD");
			GameplayHUDCommon hud = root.AddComponent<GameplayHUDCommon>();
			GameObject top = New("TopHUD", root.transform);
			GameObject bottom = New("BottomHUD", root.transform);
			Set(hud, "m_topHUD", top);
			Set(hud, "m_bottomHUD", bottom);
			Set(hud, "m_scoreLabel", New("Score", top.transform).AddComponent<Text>());
			Set(hud, "m_foodCountLabel", New("FoodCount", top.transform).AddComponent<Text>());
			Set(hud, "m_comboLabel", New("Combo", top.transform).AddComponent<Text>());
			GameObject foodIcon = New("FoodIcon", top.transform);
			foodIcon.transform.position = new Vector3(-4f, 9f, 0f);
			// The food icon sits at world (-4, 9) inside the top HUD.
			Set(hud, "m_foodIcon", foodIcon.transform);
			Set(hud, "m_foodIconGlow", foodIcon.AddComponent<ParticleSystem>());
			GameObject counter = New("BubbleCounter", bottom.transform);
			PacBubbleCounterLabel counterLabel = counter.AddComponent<PacBubbleCounterLabel>();
			Set(counterLabel, "m_label", counter.AddComponent<Text>());
			Set(hud, "m_bubbleCounterLabel", counterLabel);
			GameObject superMeter = New("SuperMeter", bottom.transform);
			Set(hud, "m_superMeter", superMeter.transform);
			Set(hud, "m_superMeterSlider", superMeter.AddComponent<Slider>());
			Set(hud, "m_superActiveArt", New("SuperActiveArt", superMeter.transform));
			Set(hud, "m_superButton", New("SuperButton", superMeter.transform).AddComponent<Button>());
			Set(hud, "m_pauseButton", New("PauseButton", top.transform).AddComponent<Button>());
			// Three booster buttons, BoosterButton1 to BoosterButton3, each with its label as a
			// child. The two arrays keep button i and label i at the same index.
			Button[] boosters = new Button[3];
			Text[] boosterLabels = new Text[3];
			for (int i = 0; i < 3; i++)
			{
				boosters[i] = New("BoosterButton" + (i + 1), bottom.transform).AddComponent<Button>();
				boosterLabels[i] = New("BoosterLabel" + (i + 1), boosters[i].transform).AddComponent<Text>();
			}
			Set(hud, "m_boosterButtons", boosters);
			Set(hud, "m_boosterLabels", boosterLabels);
			Text banner = New("Banner", top.transform).AddComponent<Text>();
			// Starts inactive, and Print's [text] loop skips inactive labels, so the banner is
			// listed only while shown.
			banner.gameObject.SetActive(false);
			Set(hud, "m_bannerLabel", banner);
			return root;
		}

		// ---- steps and print ----

		BubbleFireworkLauncher m_shownFireworks;

		public override void Step(string verb, string value)
		{
			// "on" turns colour-blind mode on and any other value turns it off. The flag is
			// static, so it also reaches a shooter created later, and a shooter already shown is
			// updated at once.
			if (verb == "colorblind")
			{
				// The options screen's switch.
				FoodBubbleShooter.ColorBlindModeActive = value == "on";
				FoodBubbleShooter shown = UnityEngine.Object.FindObjectOfType<FoodBubbleShooter>();
				if (shown != null)
				{
					shown.UpdateColorBlindMode();
				}
				Program.Frames(1);
				return;
			}
			if (verb != "shoot")
			{
				base.Step(verb, value);
				return;
			}
			BubbleFireworkLauncher fireworks = UnityEngine.Object.FindObjectOfType<BubbleFireworkLauncher>();
			// Subscribes once per launcher instance. Remembering the last one avoids adding a
			// handler on every shot, while a new launcher still gets its own.
			if (fireworks != m_shownFireworks)
			{
				// What the player sees of the fireworks: each bubble going up.
				m_shownFireworks = fireworks;
				fireworks.BubbleLaunchedEvent += b => Console.WriteLine("firework: " + Cell(new List<IBubble> { b }));
			}
			// Program.Point parses "x,y" into a world point, which is converted to screen
			// coordinates for the simulated mouse.
			Vector3 screen = Camera.main.WorldToScreenPoint(Program.Point(value));
			// Held for one frame and released on the next, so the launcher sees a press and then a
			// release.
			Input.SetMouse(screen, true);
			Program.Frames(1);
			Input.SetMouse(screen, false);
			Program.Frames(1);
			// Play until the next turn waits for a throw or the level is over (at most 20 s).
			FoodBubbleShooter shooter = UnityEngine.Object.FindObjectOfType<FoodBubbleShooter>();
			// Stops when input is back on and nothing is in flight, or when any MessagePopup
			// exists. Otherwise it gives up after 600 frames.
			for (int i = 0; i < 600 && !(shooter.inputEnabled && shooter.bubbleLauncher.flyingBubble == null) && UnityEngine.Object.FindObjectOfType<MessagePopup>() == null; i++)
			{
				Program.Frames(1);
			}
			// Each shot ends with a full print, so no separate print step is needed after
			// shooting.
			Print();
		}

		public override void Print()
		{
			FoodBubbleShooter shooter = UnityEngine.Object.FindObjectOfType<FoodBubbleShooter>();
			if (shooter == null)
			{
				base.Print();
				return;
			}
			Board board = shooter.board;
			IBubble[] cells = board.cells;
			// Uses rowCount or one past the highest occupied row, whichever is larger, so bubbles
			// below the board's row count still print. With no cells it uses rowCount.
			int rows = Math.Max(board.rowCount, cells.Length == 0 ? 0 : cells.Max(b => b.row) + 1);
			for (int row = 0; row < rows; row++)
			{
				// Odd rows are shifted by one space and hold one cell fewer. With 10 columns, even
				// rows print 10 cells and odd rows 9.
				StringBuilder line = new StringBuilder(row % 2 == 0 ? "" : " ");
				for (int col = 0; col < (row % 2 == 0 ? board.colCount : board.colCount - 1); col++)
				{
					line.Append(Cell(board.GetCells(col, row))).Append(' ');
				}
				Console.WriteLine("[board] " + line.ToString().TrimEnd());
			}
			// Shows each queued bubble as a letter, followed by the launcher's remaining shot
			// count.
			Console.WriteLine("[queue] " + string.Join(" ", shooter.bubbleQueue.bubbles.Select(b => Cell(new List<IBubble> { b }))) + "  shots left " + shooter.bubbleQueue.bubbleCount);
			Console.WriteLine("[score] " + shooter.score + "  food " + shooter.FoodCount + "  input " + (shooter.inputEnabled ? "on" : "off"));
			BubbleLauncher launcher = shooter.bubbleLauncher;
			if (launcher.isAiming)
			{
				// The aim line on screen while the player holds the aim.
				Vector2 end = launcher.aimPoints[launcher.aimPoints.Count - 1];
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[aim] {0} points, ends at ({1:0.00}, {2:0.00})", launcher.aimPoints.Count, end.x, end.y));
			}
			SpecialBubblePrefabs.Print(shooter);
			Console.WriteLine(AnimationExampleScene.HeroLine());
			// The pets: in their food bubbles on the board, then the freed ones on their way or on the ground.
			Console.WriteLine("[pets] " + string.Join("; ", cells.OfType<PacFoodBubble>().Where(b => b.bubbleArt != null)
				.Select(b => "in bubble " + b.col + "," + b.row + AnimationExampleScene.Clip(b.bubbleArt.GetComponentInChildren<BoneAnimation>()))
				.Concat(UnityEngine.Object.FindObjectsOfType<PacFriendGround>().Where(p => p.gameObject.activeInHierarchy)
				.Select(p => "on " + (p.transform.parent != null ? p.transform.parent.name : "the way")
					+ AnimationExampleScene.Clip(p.GetComponentInChildren<PacPetFreeAnimation>().GetComponentInChildren<BoneAnimation>())))));
			// Distinct art prefab names across the board and queue, so after a colour-blind switch
			// the names end in "_colorblind".
			Console.WriteLine("[art] " + string.Join(" ", cells.Concat(shooter.bubbleQueue.bubbles).Where(b => b.bubbleArt != null).Select(b => b.bubbleArt.name.Replace("(Clone)", "")).Distinct()));
			// Only active labels with text are printed.
			foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.gameObject.activeInHierarchy && t.text != ""))
			{
				Console.WriteLine("[text] " + text.gameObject.name + ": " + text.text);
			}
		}

		/// <summary>
		/// A cell: '.' empty, the colour's initial (upper case for a food bubble), '*' another bubble.
		/// </summary>
		static char Cell(List<IBubble> bubbles)
		{
			if (bubbles.Count == 0)
			{
				return '.';
			}
			// When several bubbles share a cell, only the last one is shown.
			IBubble bubble = bubbles[bubbles.Count - 1];
			if (!(bubble is ColoredBubbleBase))
			{
				return '*';
			}
			// Uses the first letter of the colour's enum name: green gives "g", and a FoodBubble
			// upper-cases it to "G".
			char c = bubble.bubbleColorMask.ToString()[0];
			return bubble is FoodBubble ? char.ToUpper(c) : c;
		}

		// ---- building helpers ----

		static GameObject New(string name, Transform parent)
		{
			GameObject gameObject = new GameObject(name);
			// A null parent leaves the object at the scene root. SetParent keeps the world
			// position, and new objects start at the world origin.
			if (parent != null)
			{
				gameObject.transform.SetParent(parent);
			}
			return gameObject;
		}
	}
}
