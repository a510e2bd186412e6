/*
 * A pooled score label. When Play is called, it rises from its current position over m_duration
 * seconds, then raises AnimationEndEvent so its owner can return it to the pool. Setting score
 * rewrites the label text. OnDespawn drops every listener, so handlers from one use never fire on
 * the next.
 */
using System;
using System.Collections;
using UnityEngine;

namespace QuameVio.BubbleShooter
{
    /// <summary>
    /// Pooled floating score text: shows its score and rises for a while, then reports the end of
    /// its animation.
    /// </summary>
    public class ScoreTextEffect : MonoBehaviour, IScoreTextEffect, IPoolable
    {
        [SerializeField] private TextMesh m_label;
        [SerializeField] private float m_duration = 0.8f;
        [SerializeField] private float m_riseDistance = 1f;

        private int m_score;

        public event Action<IScoreTextEffect> AnimationEndEvent;

        public GameObject prefab { get; set; }

        public int score
        {
            get { return m_score; }
            set
            {
                m_score = value;
                m_label.text = m_score.ToString();
            }
        }

        public void Play()
        {
            StartCoroutine(Rise());
        }

        private IEnumerator Rise()
        {
            Vector3 start = transform.position;
            float timer = 0f;
            while (timer < m_duration)
            {
                timer += Time.deltaTime;
                // The offset is the elapsed fraction, clamped to 1, times the distance. With 0.8 s
                // and 1 unit, at 0.4 s it is 0.5 up, and a last frame that overshoots the timer
                // still stops exactly 1 up.
                transform.position = start + new Vector3(0f, m_riseDistance * Mathf.Clamp01(timer / m_duration), 0f);
                yield return null;
            }
            if (AnimationEndEvent != null)
            {
                AnimationEndEvent(this);
            }
        }

        public void OnSpawn()
        {
        }

        public void OnDespawn()
        {
            AnimationEndEvent = null;
        }
    }
}
