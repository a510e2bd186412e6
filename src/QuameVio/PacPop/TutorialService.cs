/*
 * Shows a level's tutorial text and hides it on the first throw. Init must run after the game has
 * its shooter, because it subscribes to the shooter's tutorial start and throw events; OnDestroy
 * removes them. On start, the first entry whose index matches the game's level is shown. Nothing
 * is shown in challenge levels or when no entry matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace QuameVio.PacPop
{
    /// <summary>
    /// Level tutorials: when a level with a tutorial text starts (after the hero's intro), the text
    /// popup shows it until the first bubble is thrown.
    /// </summary>
    public class TutorialService : MonoBehaviour
    {
        [Serializable]
        public class LevelTutorial
        {
            public int levelIndex;
            public string text;
        }

        [SerializeField] private TutorialTextPopup m_tutorialTextPopup;
        [SerializeField] private List<LevelTutorial> m_levelTutorials = new List<LevelTutorial>();

        private ActualGame m_game;
        private FoodBubbleShooter m_shooter;

        public void Init(ActualGame game, SaveService saveService)
        {
            m_game = game;
            m_shooter = game.foodBubbleShooter;
            m_shooter.TutorialStartLevelEvent += HandleStartLevel;
            m_shooter.TutorialBubbleThrownEvent += HandleBubbleThrown;
        }

        private void OnDestroy()
        {
            if (m_shooter != null)
            {
                m_shooter.TutorialStartLevelEvent -= HandleStartLevel;
                m_shooter.TutorialBubbleThrownEvent -= HandleBubbleThrown;
            }
        }

        private void HandleStartLevel()
        {
            LevelTutorial tutorial = m_levelTutorials.Find(t => t.levelIndex == m_game.levelIndex);
            if (tutorial != null && !m_game.IsChallengeModeLevel)
            {
                m_tutorialTextPopup.SetText(tutorial.text);
                m_tutorialTextPopup.isOn = true;
            }
        }

        private void HandleBubbleThrown()
        {
            // Every throw reaches this handler, but only a popup that is showing gets switched
            // off.
            if (m_tutorialTextPopup.isOn)
            {
                m_tutorialTextPopup.isOn = false;
            }
        }
    }
}
