using UnityEngine;
using QuameVio.BubbleShooter;

namespace QuameVio.PacPop
{
    /// <summary>
    /// A level played from a level file (the level editor's test run), without save data: the
    /// boosters count from the shooter's own stock.
    /// </summary>
    public class TestGame : FoodGame
    {
        private string m_levelFileName;

        protected override GameType gameType
        {
            get { return GameType.Test; }
        }

        public void Init(string levelFileName, PopupService popupService, Camera uiCamera, Camera gameCamera)
        {
            m_levelFileName = levelFileName;
            this.gameCamera = gameCamera;
            Init(popupService, uiCamera);
        }

        protected override ILevelData LoadLevelData()
        {
            return LocalLevelLoader.LoadFromResources<PacPopLevelData>(m_levelFileName, PlaceholderLevelData.resourcesLoadPath);
        }

        protected override string IntroMessage()
        {
            FoodBubbleShooter shooter = foodBubbleShooter;
            return string.Format("Test level {0}: free {1} pets with {2} bubbles", m_levelFileName, shooter.FoodCount, shooter.bubbleQueue.bubbleCount);
        }
    }
}
