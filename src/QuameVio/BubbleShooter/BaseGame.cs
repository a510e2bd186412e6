using UnityEngine;

namespace QuameVio.BubbleShooter
{
    /// <summary>
    /// A playable game: builds the shooter, loads the level into it, builds the HUD bound to the
    /// shooter and starts play.
    /// </summary>
    public abstract class BaseGame : MonoBehaviour
    {
        private BubbleShooter m_bubbleShooter;
        private BaseGameplayHUD m_gameplayHud;

        public BubbleShooter bubbleShooter
        {
            get { return m_bubbleShooter; }
        }

        public BaseGameplayHUD gameplayHud
        {
            get { return m_gameplayHud; }
        }

        protected void Init()
        {
            m_bubbleShooter = InitializeBubbleShooter();
            m_bubbleShooter.Init();
            m_bubbleShooter.Load(LoadLevelData());
            m_gameplayHud = InitializeHUD();
            StartGame();
        }

        protected abstract BubbleShooter InitializeBubbleShooter();

        protected abstract ILevelData LoadLevelData();

        protected abstract BaseGameplayHUD InitializeHUD();

        protected abstract void StartGame();
    }
}
