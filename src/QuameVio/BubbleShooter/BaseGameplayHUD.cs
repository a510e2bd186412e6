/*
 * Keeps a text label on the shooter's score and hands the shooter's queue to a counter label for
 * the shots left. Init stores the camera and shooter for subclasses, subscribes to score changes
 * and writes the current score at once. OnDestroy removes the subscription. Nothing updates before
 * Init, and the serialized labels must be assigned, or Init throws.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuameVio.BubbleShooter
{
    /// <summary>
    /// In-game HUD bound to the shooter: the score and the shots left.
    /// </summary>
    public class BaseGameplayHUD : MonoBehaviour
    {
        [SerializeField] private Text m_scoreLabel;
        [SerializeField] private BubbleCounterLabel m_bubbleCounterLabel;

        private Camera m_uiCamera;
        private BubbleShooter m_bubbleShooter;

        protected Camera uiCamera
        {
            get { return m_uiCamera; }
        }

        protected BubbleShooter bubbleShooter
        {
            get { return m_bubbleShooter; }
        }

        public bool isOn
        {
            get { return gameObject.activeSelf; }
            set { gameObject.SetActive(value); }
        }

        public virtual void Init(Camera uiCamera, BubbleShooter bubbleShooter)
        {
            m_uiCamera = uiCamera;
            m_bubbleShooter = bubbleShooter;

            bubbleShooter.ScoreChangedEvent += OnScoreChanged;
            // Writing the score now keeps the label from staying stale until the first change.
            OnScoreChanged(bubbleShooter.score);
            m_bubbleCounterLabel.bubbleQueue = bubbleShooter.bubbleQueue;
        }

        protected virtual void OnDestroy()
        {
            // A HUD destroyed before Init has no shooter, so there is nothing to unsubscribe.
            if (m_bubbleShooter != null)
            {
                m_bubbleShooter.ScoreChangedEvent -= OnScoreChanged;
            }
        }

        private void OnScoreChanged(int score)
        {
            m_scoreLabel.text = score.ToString();
        }
    }
}
