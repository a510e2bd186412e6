/*
 * Runs end-of-level fireworks on a shared counter. Launch copies the bubbles and starts
 * LaunchSequence, which for each bubble increments the counter, raises BubbleLaunchedEvent, starts
 * SchedulePop and waits the interval. SchedulePop waits the same interval, then subscribes, forces
 * the lock off and pops. OnBubblePopped decrements the counter, and the sequence finishes once it
 * reaches zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace QuameVio.BubbleShooter
{
    /// <summary>
    /// End-of-level fireworks: the bubbles left on the board are launched one after another and
    /// each pops after its delay. The launch coroutine ends when every launched bubble has
    /// finished popping.
    /// </summary>
    public class BubbleFireworkLauncher : MonoBehaviour
    {
        /// <summary>
        /// Shared across Launch calls, so overlapping launches each wait on the combined count.
        /// </summary>
        private int m_bubblesPopping;

        public event Action<IBubble> BubbleLaunchedEvent;
        public event Action<IBubble> BubblePopEndedEvent;

        public Coroutine Launch(IEnumerable<IBubble> bubbles, float interval)
        {
            // The list copy keeps later changes to the caller's collection out of the sequence.
            return StartCoroutine(LaunchSequence(new List<IBubble>(bubbles), interval));
        }

        private IEnumerator LaunchSequence(List<IBubble> bubbles, float interval)
        {
            // With 3 bubbles and interval 0.5, launches happen at 0, 0.5 and 1.0 s and pops at
            // 0.5, 1.0 and 1.5 s.
            for (int i = 0; i < bubbles.Count; i++)
            {
                m_bubblesPopping++;
                if (BubbleLaunchedEvent != null)
                {
                    BubbleLaunchedEvent(bubbles[i]);
                }
                StartCoroutine(SchedulePop(bubbles[i], interval));
                yield return new WaitForSeconds(interval);
            }

            // This loop ends only when every launched bubble has raised PopEndEvent; one that
            // never does keeps the coroutine waiting forever.
            while (m_bubblesPopping > 0)
            {
                yield return null;
            }
        }

        protected virtual IEnumerator SchedulePop(IBubble bubble, float delay)
        {
            yield return new WaitForSeconds(delay);
            // Subscribing before Pop catches a PopEndEvent raised during Pop itself.
            bubble.PopEndEvent += OnBubblePopped;
            bubble.RemoveLock(true);
            bubble.Pop();
        }

        public void OnBubblePopped(IBubble bubble)
        {
            bubble.PopEndEvent -= OnBubblePopped;
            m_bubblesPopping--;
            if (BubblePopEndedEvent != null)
            {
                BubblePopEndedEvent(bubble);
            }
        }
    }
}
