using UnityEngine;
using QuameVio.BubbleShooter;

namespace QuameVio.PacPop
{
    /// <summary>
    /// A level played from a level file (the level editor's test run), without save data: the
    /// boosters count from the shooter's own stock.
    /// </summary>
    public class TestGame : Game
    {
        [SerializeField] private int m_secondChanceBubbleCount = 5;

        private string m_levelFileName;
        private Camera m_gameCamera;

        public FoodBubbleShooter foodBubbleShooter
        {
            get { return bubbleShooter as FoodBubbleShooter; }
        }

        public void Init(string levelFileName, PopupService popupService, Camera uiCamera, Camera gameCamera)
        {
            m_levelFileName = levelFileName;
            m_gameCamera = gameCamera;
            Init(popupService, uiCamera);
        }

        protected override BubbleShooter.BubbleShooter InitializeBubbleShooter()
        {
            FoodBubbleShooter shooter = (FoodBubbleShooter)Instantiate(bubbleShooterPrefab);
            shooter.m_game = this;
            shooter.GameCamera = m_gameCamera;
            shooter.UICamera = uiCamera;
            shooter.CurGameMode = GameType.Test;
            return shooter;
        }

        protected override ILevelData LoadLevelData()
        {
            return LocalLevelLoader.LoadFromResources<PacPopLevelData>(m_levelFileName, PlaceholderLevelData.resourcesLoadPath);
        }

        protected override BaseGameplayHUD InitializeHUD()
        {
            BaseGameplayHUD hud = base.InitializeHUD();
            foodBubbleShooter.HudInstance = (GameplayHUDCommon)hud;
            return hud;
        }

        protected override void StartGame()
        {
            FoodBubbleShooter shooter = foodBubbleShooter;
            shooter.PacManShowIntroPopupEvent += ShowIntroPopup;
            shooter.GameWonEvent += () => popupService.ShowMessage("Level complete! Score " + shooter.score, "OK", null);
            shooter.GameLostEvent += () => popupService.ShowMessage(string.Format("Out of bubbles! Play on with {0} more?", m_secondChanceBubbleCount),
                "Play on", () => shooter.GrantSecondChance(m_secondChanceBubbleCount), "Give up", shooter.DeclineSecondChance);
            shooter.GameOverEvent += () => popupService.ShowMessage("Level failed. Score " + shooter.score, "OK", null);

            base.StartGame();

            shooter.ShowIntroPopup();
        }

        private void ShowIntroPopup()
        {
            FoodBubbleShooter shooter = foodBubbleShooter;
            popupService.ShowMessage(string.Format("Test level {0}: free {1} pets with {2} bubbles", m_levelFileName, shooter.FoodCount, shooter.bubbleQueue.bubbleCount),
                "Play", shooter.IntroPopupClosed);
        }
    }
}
