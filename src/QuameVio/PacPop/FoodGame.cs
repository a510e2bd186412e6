using UnityEngine;
using QuameVio.BubbleShooter;

namespace QuameVio.PacPop
{
    /// <summary>
    /// A game played with the food shooter (a map level or a test level): builds the shooter with
    /// the cameras, binds the HUD, opens the intro popup, and answers a win or a loss (second
    /// chance offer, result popup).
    /// </summary>
    public abstract class FoodGame : Game
    {
        [SerializeField] private int m_secondChanceBubbleCount = 5;

        protected Camera gameCamera;

        public FoodBubbleShooter foodBubbleShooter
        {
            get { return bubbleShooter as FoodBubbleShooter; }
        }

        protected abstract GameType gameType { get; }

        /// <summary>
        /// The text of the intro popup.
        /// </summary>
        protected abstract string IntroMessage();

        protected override BubbleShooter.BubbleShooter InitializeBubbleShooter()
        {
            FoodBubbleShooter shooter = (FoodBubbleShooter)Instantiate(bubbleShooterPrefab);
            shooter.m_game = this;
            shooter.GameCamera = gameCamera;
            shooter.UICamera = uiCamera;
            shooter.CurGameMode = gameType;
            return shooter;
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
            shooter.GameWonEvent += HandleGameWon;
            shooter.GameLostEvent += HandleGameLost;
            shooter.GameOverEvent += HandleGameOver;

            base.StartGame();

            shooter.ShowIntroPopup();
        }

        private void ShowIntroPopup()
        {
            popupService.ShowMessage(IntroMessage(), "Play", foodBubbleShooter.IntroPopupClosed);
        }

        protected virtual void HandleGameWon()
        {
            popupService.ShowMessage("Level complete! Score " + foodBubbleShooter.score, "OK", null);
        }

        private void HandleGameLost()
        {
            FoodBubbleShooter shooter = foodBubbleShooter;
            popupService.ShowMessage(string.Format("Out of bubbles! Play on with {0} more?", m_secondChanceBubbleCount),
                "Play on", () => shooter.GrantSecondChance(m_secondChanceBubbleCount), "Give up", shooter.DeclineSecondChance);
        }

        private void HandleGameOver()
        {
            popupService.ShowMessage("Level failed. Score " + foodBubbleShooter.score, "OK", null);
        }
    }
}
