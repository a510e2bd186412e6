/*
 * Runs one map level. The caller sets the pre-game boosters, then calls Init with the level index,
 * services and mode; Init stores them and passes control to the base game's Init. The overrides
 * here feed the base game: LoadLevelData picks the level from the normal or challenge list,
 * InitializeBubbleShooter gives the shooter the save and tutorial services and the boosters, and
 * InitializeHUD hooks up the pause button. StartGame applies the level's bonus mode and the awards
 * before the base start. A win outside bonus mode is reported to analytics before the base win
 * handling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.PacPop
{
    /// <summary>
    /// The real game of a map level: loads the level by its index and builds the food shooter with
    /// the save data, tutorial and pre-game boosters.
    /// </summary>
    public class ActualGame : FoodGame
    {
        /// <summary>
        /// Seconds the bonus round's title stays on screen before the DestroyAfter coroutine
        /// removes it.
        /// </summary>
        [SerializeField] private float m_pacAttackTextTime = 2f;

        private int m_levelIndex;
        private bool m_isChallengeModeLevel;
        private bool m_isPaused;
        private SaveService m_saveService;
        private TutorialService m_tutorialService;
        private BackgroundMusicSetup m_bgmSetup;
        /// <summary>
        /// Filled by SetPregameBoosters and read when the shooter is built, in the order super,
        /// rainbow, obstacle, plus ten.
        /// </summary>
        private List<BoosterType.EditorBoosterTypesPreGame> m_preGameBoosters = new List<BoosterType.EditorBoosterTypesPreGame>();

        public int levelIndex
        {
            get { return m_levelIndex; }
        }

        public bool IsChallengeModeLevel
        {
            get { return m_isChallengeModeLevel; }
        }

        public BackgroundMusicSetup bgmSetup
        {
            get { return m_bgmSetup; }
        }

        public bool IsPaused
        {
            get { return m_isPaused; }
        }

        protected override GameType gameType
        {
            get { return m_isChallengeModeLevel ? GameType.Challenge : GameType.Normal; }
        }

        /// <summary>
        /// Called before Init, so the shooter gets the boosters when it is built.
        /// </summary>
        public void SetPregameBoosters(bool superActive, bool rainbowActive, bool obstacleActive, bool plusTenActive)
        {
            // The list is cleared first, so a second call replaces the earlier choice instead of
            // adding duplicates.
            m_preGameBoosters.Clear();
            if (superActive)
            {
                m_preGameBoosters.Add(BoosterType.EditorBoosterTypesPreGame.SuperPellet);
            }
            if (rainbowActive)
            {
                m_preGameBoosters.Add(BoosterType.EditorBoosterTypesPreGame.RainbowPellet);
            }
            if (obstacleActive)
            {
                m_preGameBoosters.Add(BoosterType.EditorBoosterTypesPreGame.ObstacleSwap);
            }
            if (plusTenActive)
            {
                m_preGameBoosters.Add(BoosterType.EditorBoosterTypesPreGame.PlusTenBubbles);
            }
        }

        public void Init(int levelIndex, SaveService saveService, PopupService popupService, Camera uiCamera, Camera gameCamera, TutorialService tutorialService, BackgroundMusicSetup bgmSetup, GameObject bkgDim, bool isChallengeModeLevel)
        {
            m_levelIndex = levelIndex;
            m_saveService = saveService;
            // All fields are set before the base Init is called, so any override it reaches
            // already sees the level index, services and mode.
            this.gameCamera = gameCamera;
            m_tutorialService = tutorialService;
            m_bgmSetup = bgmSetup;
            m_isChallengeModeLevel = isChallengeModeLevel;
            // The dim object is handed to the popup service here, so popups opened in this level
            // dim this level's backdrop.
            popupService.backgroundDim = bkgDim;

            Init(popupService, uiCamera);
        }

        protected override BubbleShooter.BubbleShooter InitializeBubbleShooter()
        {
            // The cast assumes the base builds a FoodBubbleShooter; any other type throws
            // InvalidCastException.
            FoodBubbleShooter shooter = (FoodBubbleShooter)base.InitializeBubbleShooter();
            shooter.SaveService = m_saveService;
            shooter.TutorialService = m_tutorialService;
            foreach (BoosterType.EditorBoosterTypesPreGame booster in m_preGameBoosters)
            {
                shooter.AddPreGameBooster(booster);
            }
            return shooter;
        }

        /// <summary>
        /// The level as the level data singleton fetched it (the map fetches it before it loads the
        /// scene).
        /// </summary>
        protected override ILevelData LoadLevelData()
        {
            // m_levelIndex is used as a direct, zero-based index into the list that matches the
            // mode, with no range check here.
            return (m_isChallengeModeLevel ? LevelDataSingleton.challengeLevelInfoList : LevelDataSingleton.levelInfoList)[m_levelIndex];
        }

        protected override BaseGameplayHUD InitializeHUD()
        {
            GameplayHUDCommon hud = (GameplayHUDCommon)base.InitializeHUD();
            // The cast assumes a GameplayHUDCommon; its pause click toggles the pause state here.
            hud.PauseButtonClickEvent += TogglePause;
            return hud;
        }

        protected override void StartGame()
        {
            FoodBubbleShooter shooter = foodBubbleShooter;
            // Bonus mode follows the level data, and the plus-ten and super awards are given
            // before base.StartGame runs.
            shooter.IsBonusModeEnabled = shooter.PacPopLevelData.BonusModeEnabled;
            shooter.AwardPlusTenBubbles();
            shooter.AwardSuperPellet();

            base.StartGame();
        }

        protected override string IntroMessage()
        {
            FoodBubbleShooter shooter = foodBubbleShooter;
            // The level number shown is one-based: index 0 with 12 food and 30 bubbles reads
            // "Level 1: free 12 pets with 30 bubbles".
            return string.Format("Level {0}: free {1} pets with {2} bubbles", m_levelIndex + 1, shooter.FoodCount, shooter.bubbleQueue.bubbleCount);
        }

        /// <summary>
        /// Shows the banner of the pre-game boosters in play, after the intro.
        /// </summary>
        public void SetPreGameBoosterBanner()
        {
            if (m_preGameBoosters.Count > 0)
            {
                // Example: picking super and plus ten gives "Boosters: SuperPellet,
                // PlusTenBubbles". With no boosters, no banner is shown.
                foodBubbleShooter.HudInstance.ShowBanner("Boosters: " + string.Join(", ", m_preGameBoosters.ConvertAll(b => b.ToString()).ToArray()));
            }
        }

        /// <summary>
        /// Shows the bonus round's title over the HUD with its sound, and removes it after a while.
        /// </summary>
        public void ShowPacAttack(GameObject pacAttackText, AudioClip pacAttackTextSfx)
        {
            pacAttackText.transform.SetParent(gameplayHud.transform);
            AudioManager.instance.PlaySoundEffect(pacAttackTextSfx);
            StartCoroutine(DestroyAfter(pacAttackText, m_pacAttackTextTime));
        }

        private IEnumerator DestroyAfter(GameObject target, float seconds)
        {
            // WaitForSeconds counts scaled time, so while the game is paused the title stays up
            // until play resumes.
            yield return new WaitForSeconds(seconds);
            Destroy(target);
        }

        public void ReportAnalyticsForLevelWin()
        {
            FoodBubbleShooter shooter = foodBubbleShooter;
            // Sends the zero-based level index together with the shooter's score, throws,
            // remaining bubbles, boosters used and supers used.
            MBSingleton<BaseServiceLoader>.Get.GetService<PacManAnalyticsService>().LevelWin(m_levelIndex, shooter.score,
                shooter.BubblesThrownForAnalytics, shooter.BubblesRemainingForAnalytics, shooter.TotalBoostersUsed, shooter.SupersUsed);
        }

        private void TogglePause()
        {
            m_isPaused = !m_isPaused;
            // A time scale of 0 stops scaled time, so anything driven by Time.deltaTime or
            // WaitForSeconds freezes until the next toggle sets it back to 1.
            Time.timeScale = m_isPaused ? 0f : 1f;
        }

        protected override void HandleGameWon()
        {
            // Wins reached in bonus mode skip the analytics report; the base win handling always
            // runs.
            if (!foodBubbleShooter.IsBonusModeEnabled)
            {
                ReportAnalyticsForLevelWin();
            }
            base.HandleGameWon();
        }
    }
}
