/*
 * Builds one level from its stored level configuration. It reads four pregame booster flags and a
 * challenge-mode flag, then instantiates either the challenge-mode or regular game prefab.
 * Boosters, services and cameras are handed to that game, and the same level index and mode then
 * set up the music and the tutorial. Last, it requests a level-start ad and tells analytics that
 * loading ended. A separate test path loads a level by file name and always uses level 0,
 * non-challenge music.
 */
using QuameVio.BubbleShooter;
using QuameVio.ServerService;
using UnityEngine;
using Utils;

namespace QuameVio.PacPop
{
    public class GameInitializer : BaseGameInitializer
	{
        [SerializeField] private ActualGame gamePrefab;
        [SerializeField] private ChallengeModeGame challengeModePrefab;
        [SerializeField] private TestGame testPrefab;

        [SerializeField] private PopupService popupService;
        [SerializeField] private SaveService saveService;

        [SerializeField] private Camera uiCamera;
        [SerializeField] private BackgroundMusicSetup bgmSetup;
        [SerializeField] private Camera gameCamera;

        [SerializeField] TutorialService m_tutorialService;

        [SerializeField] private GameObject m_bkgDim;

        /// <summary>
        /// Keys for level configuration values read in InitializeGame, each read with false as the
        /// fallback.
        /// </summary>
        public const string rainbowBoosterKey = "rainboxBoosterActive";
        public const string superBoosterKey = "superBoosterActive";
        public const string obstacleBoosterKey = "obstacleBoosterActive";
        public const string plusTenBoosterKey = "plusTenBoosterActive";

        public const string isChallengeModeLevelKey = "isChallengeModeLevel";

        protected override void InitializeGame()
        {
            bool superActive = GetLevelConfiguration(superBoosterKey, false);
            bool rainbowActive = GetLevelConfiguration(rainbowBoosterKey, false);
            bool obstacleActive = GetLevelConfiguration(obstacleBoosterKey, false);
            bool plusTenActive = GetLevelConfiguration(plusTenBoosterKey, false);

            bool isChallengeModeLevel = GetLevelConfiguration(isChallengeModeLevelKey, false);


            // Typed as ActualGame so either prefab can be held, which means ChallengeModeGame must
            // derive from ActualGame.
            ActualGame game;
            if (isChallengeModeLevel)
            {
                game = Instantiate(challengeModePrefab);
            }
            else
            {
                game = Instantiate(gamePrefab);
            }

            int levelIndex = GetLevelConfiguration(levelIndexKey, 0);
            // Boosters are set before Init, so they are already in place when Init runs.
            game.SetPregameBoosters(superActive, rainbowActive, obstacleActive, plusTenActive);
            game.Init(levelIndex, saveService, popupService, uiCamera, gameCamera, m_tutorialService, bgmSetup, m_bkgDim, isChallengeModeLevel);

            bgmSetup.SetupLevel(levelIndex, isChallengeModeLevel);

            // Runs after game.Init, so the tutorial receives a game that is already initialized.
            m_tutorialService.Init(game, saveService);

            MBSingleton<BaseServiceLoader>.Get.GetService<PacManAdService>().ShowLevelStartAd();
            MBSingleton<BaseServiceLoader>.Get.GetService<PacManAnalyticsService>().InGameLoadingEnd();
        }

        protected override void InitalizeTestGame()
        {
            TestGame game = Instantiate(testPrefab);
            // The level file name is read with null as the fallback, so a missing key passes null
            // to TestGame.Init.
            string tutorialFileName = GetLevelConfiguration<string>(levelFileNameKey, null);
            game.Init(tutorialFileName, popupService, uiCamera, gameCamera);
            bgmSetup.SetupLevel(0, false);
        }
    }
}
