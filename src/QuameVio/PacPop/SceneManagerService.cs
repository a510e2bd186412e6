/*
 * Keeps scene data for other code in one Unity service object: the scene loaded before the current
 * one, and a last-played level that this class stores but never sets.
 */
using BubbleShooter;
using QuameVio.BubbleShooter;

namespace QuameVio.PacPop
{
    /// <summary>
    /// Used for keeping scene params globally
    /// </summary>
    public class SceneManagerService : UnityEngine.MonoBehaviour, ServerService.IService
    {
        private string m_previousSceneName = string.Empty;
        public string PreviousSceneName
        {
            get { return m_previousSceneName; }
            set { m_previousSceneName = value; }
        }

        private int m_lastPlayedLevel;
        public int LastPlayedLevel
        {
            get { return m_lastPlayedLevel; }
            set { m_lastPlayedLevel = value; }
        }

        void Start()
        {
            // Each pre-load event after Start copies the loading screen's previous scene name.
            LoadingScreen.PreLoadLevelEvent += HandlePreLoadLevelEvent;
        }

        void HandlePreLoadLevelEvent()
        {
            m_previousSceneName = LoadingScreenLoader.m_prevScene;
        }
    }
}//end of namespace
