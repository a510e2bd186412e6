/*
 * Keeps a text label equal to the shot count of the queue it is given. The setter moves the
 * subscription from the old queue to the new one and writes the count at once, and OnDestroy drops
 * the last subscription.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuameVio.BubbleShooter
{
    /// <summary>
    /// HUD label showing the shots left in the queue it is given.
    /// </summary>
    public class BubbleCounterLabel : MonoBehaviour
    {
        [SerializeField] private Text m_label;

        private BubbleQueue m_bubbleQueue;

        public BubbleQueue bubbleQueue
        {
            get { return m_bubbleQueue; }
            set
            {
                // Unsubscribing the old queue first means switching queues never leaves two
                // subscriptions updating one label.
                if (m_bubbleQueue != null)
                {
                    m_bubbleQueue.BubbleCountChangedEvent -= OnBubbleCountChanged;
                }
                m_bubbleQueue = value;
                // Assigning null throws NullReferenceException here, after the old queue was
                // already dropped.
                m_bubbleQueue.BubbleCountChangedEvent += OnBubbleCountChanged;
                OnBubbleCountChanged(m_bubbleQueue.bubbleCount);
            }
        }

        /// <summary>
        /// Virtual, so subclasses can show the count their own way.
        /// </summary>
        protected virtual void OnBubbleCountChanged(int bubbleCount)
        {
            m_label.text = bubbleCount.ToString();
        }

        private void OnDestroy()
        {
            if (m_bubbleQueue != null)
            {
                m_bubbleQueue.BubbleCountChangedEvent -= OnBubbleCountChanged;
            }
        }
    }
}
