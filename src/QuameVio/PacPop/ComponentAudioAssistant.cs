using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace QuameVio.PacPop
{
	/// <summary>
	/// This is a helper class that assigns an audio cue to a GameObject with custom logic, since
	/// the audiocue's are started with a call to the static AudioManger - which happens before on
	/// enable or finish is called in a GameObject.
	/// wait until the enable is called or disable is called, then play the sound
	/// </summary>
	public class ComponentAudioAssisstant : MonoBehaviour {
		[SerializeField]
		private BubbleShooter.AudioDatabase m_audioDB;
		public string sfxNameToPlay;
		public AudioClip audioClipToPlay;
		public bool playOnGameObjectEnable ;
		public bool playOnGameObjectDisable;
		public Image imageToUse;


		/// <summary>
		/// Called on Enable
		/// </summary>
		private void OnEnable() {
			if (playOnGameObjectEnable) {
				PlaySoundEffect ();
			}
		}

		/// <summary>
		/// Plays the sound effect when disabled, if requested.
		/// </summary>
		private void OnDisable() {
			// Only plays when the object itself is being deactivated, not when the component alone
			// is disabled.
			if (!gameObject.activeInHierarchy && playOnGameObjectDisable)	{
				PlaySoundEffect ();
			}
		}

		/// <summary>
		/// Plays the sound effect.
		/// </summary>
		void PlaySoundEffect() {
			// A name looked up in the database takes priority over the direct clip; with neither
			// set, nothing plays.
			if (!string.IsNullOrEmpty (sfxNameToPlay) && m_audioDB != null) {
				AudioManager.instance.PlaySoundEffect (m_audioDB.GetAudioClip (sfxNameToPlay));
			} else if (audioClipToPlay != null) {
				AudioManager.instance.PlaySoundEffect (audioClipToPlay);
			}
		}
	}

	/// <summary>
	/// Pac audio manager.
	/// Singleton implementation of the AudioManager.
	/// </summary>
	public class PacAudioManager : AudioManager 
	{
		[SerializeField]
		private BubbleShooter.AudioDatabase m_audioDB;

		public BubbleShooter.AudioDatabase AudioDB{
			get { return m_audioDB; }
		}

		/// <summary>
		/// Gets the pac instance.
		/// </summary>
		public static PacAudioManager PacInstance {
			get {
				// Returns null if the active AudioManager is not this subclass.
				return AudioManager.instance as PacAudioManager;
			}
		}
	}

	/// <summary>
	/// Bonus mode launcher.
	/// Create pac man pellets and start pac man bonus rounds
	/// </summary>
	public class BonusModeLauncher : MonoBehaviour {
		[SerializeField]
		private PacManAnimController m_pacManAnimController;		// anim controller for the PacMan map dress in this game.
		[SerializeField]
		private BonusModeDatabase m_bonusModeDatabase;
		[SerializeField]
		private GameObject m_bonusBackground;
		[SerializeField]
		private GameplayHUDPacAttack m_pacAttackHUD;
		[SerializeField]
		private GameObject m_pacAttackText;
		[SerializeField]
		private AudioClip[] m_comboPopSFX;
		[SerializeField]
		private AudioClip m_genericPopSFX;
		[SerializeField]
		private AudioClip m_waveSFX;
		[SerializeField]
		private AudioClip m_pacAttackTextSFX;
		[SerializeField]
		private float m_bubbleShootingSpeed = 40f;
		[SerializeField]
		private float m_comboTimeout = 1f;
		[SerializeField]
		private PacAttackTallyHUD m_tallyScorePrefab;
		private BubbleShooter.BubbleLauncher m_bubbleLauncher;
		private FoodBubbleShooter m_foodBubbleShooter;
		private BonusModeWaveManager m_bonusModeWaveManager;
		private float m_comboTimeOutTimer;
		private bool m_bonusModeTallyEnd = false;

		[HideInInspector]
		public bool isBonusModeStarted;		
		[HideInInspector]
		public bool isBonusModeOver;
		[NonSerialized]
		public int missedBubbles;
		[NonSerialized]
		public int shotBubbles;
		[NonSerialized]
		public int ghostHitBubbles;
		[NonSerialized]
		public int scoreEnd;
		[NonSerialized]
		public int bubblesRemaining;
		[NonSerialized]
		public bool wave1Cleared;
		[NonSerialized]
		public bool wave2Cleared;
		[NonSerialized]
		public bool wave3Cleared;

		/// <summary>
		/// Provide a handle to the pellet that uses food for points and can be popped or missed.
		/// </summary>
		public FoodBubbleShooter BubbleShooterAsFood{
			get { return m_foodBubbleShooter; }
			private set { m_foodBubbleShooter = value; }
		}

		/// <summary>
		/// Have the end values of the bonus mode been displayed, stop other code from running...
		/// </summary>
		/// <value><c>true</c> if bonus mode tally end; otherwise, <c>false</c>.</value>
		public bool BonusModeTallyEnd {
			get { return m_bonusModeTallyEnd; }
			private set { m_bonusModeTallyEnd = value; }
		}

		/// <summary>
		/// Allow the bonus mode launcher to access the pac attack hud object, for more UI actions
		/// </summary>
		/// <value>The pac attack HUD.</value>
		public GameplayHUDPacAttack PacAttackHUD {
			get { return m_pacAttackHUD; }
			private set { m_pacAttackHUD = value; }
		}

		/// <summary>
		/// Shared data between all levels in classic or bonus mode, if the bonus mode has ended, the last wave is done.
		/// </summary>
		/// <value><c>true</c> if this instance is wave over; otherwise, <c>false</c>.</value>
		public bool isWaveOver { 
			get; set; 
		}

		/// <summary>
		/// Raises the bonus mode started event.
		/// </summary>
		public event Action OnBonusModeStarted;
		/// <summary>
		/// Raises the win before bonus mode event.
		/// </summary>
		public event Action OnWinBeforeBonusMode;

		/// <summary>
		/// Raises the transition end event.
		/// </summary>
		public event Action OnTransitionEnd;


		/// <summary>
		/// Initialize the bonus mode.
		/// </summary>
		/// <param name="bubbleLauncher">Bubble launcher.</param>
		/// <param name="foodBubbleShooter">Food bubble shooter.</param>
		public void Initialize(BubbleShooter.BubbleLauncher bubbleLauncher, FoodBubbleShooter foodBubbleShooter) {
			if (OnWinBeforeBonusMode != null) {
				OnWinBeforeBonusMode ();
			}

			m_bubbleLauncher = bubbleLauncher;
			m_foodBubbleShooter = foodBubbleShooter;

			// OnWinBeforeBonusMode is raised before the references are stored, so handlers cannot
			// rely on this launcher being set up yet.
			StartCoroutine (StartSequence());
		}

		/// <summary>
		/// Trigger screen wipe that starts the pac attack
		/// </summary>
		public void TriggerScreenWipe() {
			m_foodBubbleShooter.HudInstance.HidePauseButton (true);

			// The serialized prefab field is overwritten with the spawned instance, so a second
			// call would clone the live background.
			m_bonusBackground = Instantiate (m_bonusBackground, 
				new Vector3 (-20, 0, 0), 
				Quaternion.identity);

			iTween.MoveTo (m_bonusBackground, iTween.Hash (
				"position", Vector3.zero,
				"easetype", iTween.EaseType.easeOutBounce,
				"speed", 8.1f,
				"oncomplete", "HandleTransitionFinish",
				"oncompletetarget", gameObject));

			if (m_pacAttackHUD != null) {
				// Same pattern: the field now holds the instance, and its Init gets the score at
				// the time of the wipe.
				PacAttackHUD = Instantiate (m_pacAttackHUD, new Vector3 (-20, 0, 0), Quaternion.identity);
				PacAttackHUD.Init (m_foodBubbleShooter.score);

				iTween.MoveTo (PacAttackHUD.gameObject, iTween.Hash (
					"position", Vector3.zero,
					"easetype", iTween.EaseType.easeOutBounce,
					"speed", 8.1f));
			}
		}

		/// <summary>
		/// Runs the end sequence of the pac attack - wait for bubble to pop, then the rest of the results can show up
		/// this starts the chain of events to show the final scores.
		/// </summary>
		public void ShowTally() {
			StartCoroutine (DisplayEndScore(null));
		}

		/// <summary>
		/// Gets the ghost hit bubbles score.
		/// </summary>
		/// <value>The ghost hit bubbles score.</value>
		public int GetGhostHitBubblesScore {
			// Each ghost-hit bubble is worth 100, for example 4 hits give 400.
			get { return ghostHitBubbles * 100; }
		}

		/// <summary>
		/// Gets the bubbles remaining score.
		/// </summary>
		/// <value>The bubbles remaining score.</value>
		public int GetBubblesRemainingScore {
			// Each leftover bubble is worth 250, for example 3 left give 750; bubblesRemaining is
			// only set in EndBonusMode.
			get { return bubblesRemaining * 250; }
		}

		/// <summary>
		/// Displays the end score.
		/// </summary>
		/// <returns>The end score.</returns>
		private IEnumerator DisplayEndScore(PacAttackTallyHUD tallyScore) {
			int totalScore = 0;

			totalScore += GetGhostHitBubblesScore;
			totalScore += GetBubblesRemainingScore;

			// The bonus is added to the real score, which raises ScoreChangedEvent and updates the
			// HUD before the tally flag is set.
			m_foodBubbleShooter.score += totalScore;

			yield return new WaitForEndOfFrame();

			// Set one frame later, so code watching this flag sees the final score already
			// applied.
			BonusModeTallyEnd = true;
		}

		/// <summary>
		/// Update this instance.
		/// Used to track the combo timer.
		/// </summary>
		void Update() {
			if (m_bonusModeWaveManager != null) {
				m_comboTimeOutTimer += Time.deltaTime;

				// Once the timer passes the timeout with no new throw, the combo is reset on every
				// frame until the next throw resets the timer.
				if (m_comboTimeOutTimer > m_comboTimeout) {
					m_bonusModeWaveManager.ResetComboCounter ();
				}
			}
		}

		/// <summary>
		/// Starts the sequence of events for the launcher.
		/// </summary>
		/// <returns>The sequence.</returns>
		private IEnumerator StartSequence() {

			GameObject pacAttackText = Instantiate(m_pacAttackText);

			((ActualGame)m_foodBubbleShooter.m_game).ShowPacAttack (pacAttackText, m_pacAttackTextSFX);
			((ActualGame)m_foodBubbleShooter.m_game).bgmSetup.PlayBonusModeMusic ();
			((ActualGame)m_foodBubbleShooter.m_game).ReportAnalyticsForLevelWin ();

			m_foodBubbleShooter.ScoreChangedEvent += HandleScoreChanged;

			// Throwing stays locked during the intro and is unlocked only after the queue is
			// resized and refilled.
			m_foodBubbleShooter.pacBubbleLauncher.BubblesCanBeThrown = false;

			isBonusModeStarted = true;
			isBonusModeOver = false;

			int extraBubbles = 0;

			if (m_foodBubbleShooter.PetsDropZone != null) {
				m_foodBubbleShooter.PetsDropZone.ClearAllPets ();
			}

			m_foodBubbleShooter.pacBubbleLauncher.PlayPacManAnimation (PacManAnimStates.Exit, (PacManAnimStates state) => {
				m_pacManAnimController.Hide (true);
			});

			// Waits for the exit animation and the banner before the waves start.
			yield return new WaitForSeconds (1.9f);				// seconds services as a time to appraciate the found food css anim, placement of PacMan, and sound.

			if (m_waveSFX != null) {
				AudioManager.instance.PlaySoundEffect (m_waveSFX);
			}

			m_bubbleLauncher.shootingSpeed = m_bubbleShootingSpeed; // make the bubbles shoot a bit faster, just like the old arcade game
			((PacBoard)m_bubbleLauncher.board).WallsEnabled = false;// turn of the bling head walls to signify sides of the track for reflection
			// This detector is turned off so a shot off the top of the screen is not counted as a
			// hit.
			m_bubbleLauncher.board.GetComponent<BubbleShooter.BoardOnScreenDetector>().enabled = false;	// won't get called with a hit off the top of the screen

			m_bonusModeWaveManager = Instantiate(m_bonusModeDatabase.GetBonusModeSet(((ActualGame)m_foodBubbleShooter.m_game).levelIndex));

			// turn off the ceiling gear, for more tactical replay and to follow classic design.
			Transform[] ceilingChildren = m_bubbleLauncher.board.ceiling.GetComponentsInChildren<Transform>();

			// GetComponentsInChildren includes the ceiling's own Transform at index 0, so starting
			// at 1 hides only the children.
			for (int i = 1; i < ceilingChildren.Length; i++) {		// length 0 isn't children it is board itself - a transform too
				ceilingChildren [i].gameObject.SetActive (false);
			}

			// Events to keep updated
			m_bubbleLauncher.BubbleThrownEvent += HandleBubbleThrowEvent;
			m_bonusModeWaveManager.OnWaveStart += HandleWaveStart;
			m_bonusModeWaveManager.OnWaveEnd += HandleWaveEnd;
			m_foodBubbleShooter.HudInstance.PauseButtonClickEvent += HandlePause;

			// The back-button service is used only when the loader exists; unsubscribing in
			// OnDisable makes the same check.
			if (ServerService.BaseServiceLoader.Exists) {
				ServerService.BaseServiceLoader.Get.GetService<AndroidBackButtonService> ().AndroidBackButtonPressedEvent += HandleAndroidBackButtonEvent;
			}

			m_foodBubbleShooter.TurnStartEvent += HandleTurnStartEvent;


			m_foodBubbleShooter.HudInstance.HideBottomHUD (true);
			m_foodBubbleShooter.HudInstance.HideTopHUD (true);

			// Event an app wants to track
			if (OnBonusModeStarted != null) {
				OnBonusModeStarted();
			}

			// The multiplier comes from server settings and is added to slightly so a value that
			// lands exactly on .5 rounds up.
			float bonusModeBubbleMultiplier = ServerService.BaseServiceLoader.Get.GetAs<PacManServiceLoader> ().SafelyGetServerGameData ().BonusModeExtraBubblesMultiplier +
			                                  0.001f;                                      // 50% of the time it doesn't round up, set up to the slightest bump

			for (int i = 0; i < m_bonusModeWaveManager.Waves.Length; i++) {
				// Rounded per wave, for example 3 ghosts at a multiplier of 1.5 give round(4.503)
				// = 5 bubbles.
				extraBubbles += Mathf.RoundToInt(m_bonusModeWaveManager.Waves [i].ghosts.Length * bonusModeBubbleMultiplier);
			}				
			m_foodBubbleShooter.bubbleQueue.bubbleCount += extraBubbles;    // extra bubbles per ghost, multiplier set in server settings.

			m_foodBubbleShooter.bubbleQueue.GenerateNextBubble (false);
			// Two bubbles are generated so both the current and the next slot are filled before
			// Reposition.
			m_foodBubbleShooter.bubbleQueue.GenerateNextBubble (false);				// two star - sushi - extra bubbles are generated
			m_foodBubbleShooter.bubbleQueue.Reposition ();
			ReportPacAttackStartAnalytics (m_foodBubbleShooter.bubbleQueue.bubbleCount);

			m_foodBubbleShooter.pacBubbleLauncher.BubblesCanBeThrown = true;


			// replace the next few bubbles in the queue with super pellets
			ReplaceBubbleInBubbleQueueForSuperPellet ();
			// Both the current slot (0) and the next slot (1) become pellets; the pellets are
			// placed after throwing is re-enabled.
			ReplaceBubbleInBubbleQueueForSuperPellet(1);
		}

		/// <summary>
		/// Handles the transition finish event.
		/// </summary>
		private void HandleTransitionFinish() {
			if (OnTransitionEnd != null) {
				OnTransitionEnd ();
			}

			m_foodBubbleShooter.HudInstance.HidePauseButton (false);		// implictly enables the pause button - it had been temporarily disabled for the screen wipe
		}

		/// <summary>
		/// Ends the bonus mode.
		/// </summary>
		public void EndBonusMode() {
			isWaveOver = true;
			isBonusModeOver = true;
			m_foodBubbleShooter.inputEnabled = false;					// no throwing, input is over
			// Read as the queue stands when the mode ends; this value feeds the bonus score and
			// the end analytics.
			bubblesRemaining = m_foodBubbleShooter.bubbleQueue.bubbleCount;
		}

		/// <summary>
		/// Reports the analytics for the start of the pac attack
		/// </summary>
		public void ReportPacAttackStartAnalytics(int bubblesStartedWith) {
			ServerService.BaseServiceLoader.Get.GetService<PacManAnalyticsService>().PacAttackStart(bubblesStartedWith, m_bonusModeWaveManager.name);
		}

		/// <summary>
		/// Reports the analytics for the end of the pac attack
		/// </summary>
		public void ReportPacAttackEndAnalytics() {
			scoreEnd = m_foodBubbleShooter.score;
			// wave3Cleared is passed twice, filling two of the analytics slots.
			ServerService.BaseServiceLoader.Get.GetService<PacManAnalyticsService>().PacAttackEnd(bubblesRemaining, wave1Cleared, wave2Cleared, wave3Cleared, wave3Cleared, missedBubbles, shotBubbles, ghostHitBubbles, scoreEnd, m_bonusModeWaveManager.name);
		}

		/// <summary>
		/// Plays the combo pop SFX.
		/// </summary>
		/// <param name="combo">Combo.</param>
		public void PlayComboPopSFX(int combo) {
			// Combos larger than the clip array reuse the last clip; an empty array gives an index
			// of -1 and throws.
			int comboPitch = Mathf.Clamp (combo, 0, m_comboPopSFX.Length - 1);

			if (m_comboPopSFX [comboPitch] != null) {
				AudioManager.instance.PlaySoundEffect (m_comboPopSFX [comboPitch]);
			}
		}

		/// <summary>
		/// Replaces the bubble in bubble queue for super pellet.
		/// </summary>
		private void ReplaceBubbleInBubbleQueueForSuperPellet(int index = 0) {
			// we should never replace the last item in the queue not to confuse the players, activate one more bubble in the queue to replace the one we are going to pop
			if (m_bubbleLauncher.bubbleQueue.bubbleCount > 1) {
				GameObject pelletObject = BubbleShooter.PoolManager.GetInstance (m_bubbleLauncher.bubbleQueue.bubbleDatabase.GetBubblePrefab (BubbleShooter.BubbleDatabase.BONUS_PELLET));
				BubbleShooter.IBubble pellet = pelletObject.GetComponent<BubbleShooter.IBubble> ();
				pellet.board = m_bubbleLauncher.board;
				// The pellet type is used both for the prefab lookup and on the instance.
				pellet.bubbleType = BubbleShooter.BubbleDatabase.BONUS_PELLET;
			
				// Give the food controller the opportunity to generate particles, sounds, or anything else needs to trigger with this event.
				pellet.PopEvent += m_foodBubbleShooter.OnBonusPelletPopped;
				// Popped pellets go back to the pool; they are pooled objects, not destroyed.
				pellet.PopEndEvent += HandlePopEndEvent;
				((BubbleShooter.BonusModePellet)pellet).MissedEvent += HandleBubbleMissedEvent;

				m_bubbleLauncher.bubbleQueue.ReplaceBubbleInQueue (pellet, index);
			}
		}

		/// <summary>
		/// Handles the pop end event.
		/// </summary>
		/// <param name="bubble">Bubble.</param>
		private void HandlePopEndEvent(BubbleShooter.IBubble bubble) {
			BubbleShooter.PoolManager.PoolObject(bubble.gameObject);
		}

		/// <summary>
		/// Handles the bubble throw event.
		/// </summary>
		/// <param name="bubble">Bubble.</param>
		private void HandleBubbleThrowEvent(BubbleShooter.IBubble bubble) {
			shotBubbles++;
			ResetComboTime ();

			// Reaching zero bubbles ends the mode through this flag; EndBonusMode is a separate
			// call.
			if (m_bubbleLauncher.bubbleQueue.bubbleCount <= 0) {
				isBonusModeOver = true;							// show the scoreboard and other end game possibilities.
			}
		}

		/// <summary>
		/// Handles the turn start event.
		/// </summary>
		private void HandleTurnStartEvent() {
			// remove recently used bubble and replace it with a pellet
			if (m_bubbleLauncher.bubbleQueue.bubbleCount > 0) {
				ReplaceBubbleInBubbleQueueForSuperPellet(1);
			}

			// move the bubble launcher closer, if last bubble in the queue
			if (m_bubbleLauncher.bubbleQueue.bubbleCount == 1) {
				// With only one bubble left, the queue is repositioned to move the launcher
				// closer.
				m_bubbleLauncher.bubbleQueue.Reposition ();
			}
		}

		/// <summary>
		/// Handles the wave start.
		/// </summary>
		/// <param name="waveIndex">Wave index.</param>
		private void HandleWaveStart(int waveIndex) {
			isWaveOver = false;
		}

		/// <summary>
		/// Handles the wave end.
		/// </summary>
		/// <param name="waveIndex">Wave index.</param>
		/// <param name="clearedAll">All food in the wave cleared.</param>
		private void HandleWaveEnd(int waveIndex, bool clearedAll) {
			isWaveOver = true;

			// A waveIndex of 0 marks wave 1 and 1 marks wave 2; every later cleared wave sets
			// wave3Cleared.
			if (waveIndex == 0 && clearedAll) {
				wave1Cleared = true;
			} else if (waveIndex == 1 && clearedAll) {
				wave2Cleared = true;
			} else if (clearedAll) {
				wave3Cleared = true;
			}
		}

		/// <summary>
		/// Handles the bubble missed event.
		/// </summary>
		private void HandleBubbleMissedEvent() {
			if (m_genericPopSFX != null) {
				AudioManager.instance.PlaySoundEffect (m_genericPopSFX);
			}

			missedBubbles++;
		}

		/// <summary>
		/// Handles the score changed.
		/// </summary>
		private void HandleScoreChanged(int score) {
			PacAttackHUD.UpdateScore (score);
		}

		/// <summary>
		/// Handle the android back button event
		/// </summary>
		private void HandleAndroidBackButtonEvent() {
			// If the input isn't allowed, never started
			if (!m_foodBubbleShooter.inputEnabled) {
				return;
			}

			// Time scale follows the game's pause state, 0 when paused and 1 when running.
			if (((ActualGame)m_foodBubbleShooter.m_game).IsPaused) {
				Time.timeScale = 0f;
			} else {
				Time.timeScale = 1f;
			}

		}

		/// <summary>
		/// Handles the pause.
		/// </summary>
		private void HandlePause() {
			// Only stops time here; resuming is done elsewhere.
			Time.timeScale = 0f;
		}

		/// <summary>
		/// Resets the combo time;
		/// </summary>
		private void ResetComboTime() {
			m_comboTimeOutTimer = 0f;
		}

		/// <summary>
		/// If this is disabled, unsubscribe from the events
		/// </summary>
		void OnDisable() {
			// check for nulls on object creation failing.
			if (m_bubbleLauncher != null) {
				m_bubbleLauncher.BubbleThrownEvent -= HandleBubbleThrowEvent;
			}

			if (m_bonusModeWaveManager != null) {
				m_bonusModeWaveManager.OnWaveStart -= HandleWaveStart;
				m_bonusModeWaveManager.OnWaveEnd -= HandleWaveEnd;
			}

			if (m_foodBubbleShooter != null) {
				m_foodBubbleShooter.HudInstance.PauseButtonClickEvent -= HandlePause;
				m_foodBubbleShooter.TurnStartEvent -= HandleTurnStartEvent;
				m_foodBubbleShooter.ScoreChangedEvent -= HandleScoreChanged;
			}

			if (ServerService.BaseServiceLoader.Exists) {
				ServerService.BaseServiceLoader.Get.GetService<AndroidBackButtonService>().AndroidBackButtonPressedEvent -= HandleAndroidBackButtonEvent;
			}
		}
	}
}
