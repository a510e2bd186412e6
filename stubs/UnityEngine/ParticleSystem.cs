// Stand-in for the Unity engine: ParticleSystem (no particles; plays for its duration).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Plays for duration seconds of game time (Time.time) after Play(), then isPlaying is false. With
    /// playOnAwake it starts when its object first becomes active in a scene. Play/Stop/Simulate with
    /// children also act on the particle systems of child objects.
    /// </summary>
    public sealed class ParticleSystem : Component
    {
        public float duration = 5f;
        public bool playOnAwake = true;
        public bool enableEmission = true;
        [NonSerialized] private bool m_playing;
        [NonSerialized] private float m_start;

        internal override void OnEngineAwake()
        {
            if (playOnAwake)
            {
                Play(false);
            }
        }

        public bool isPlaying => m_playing && Time.time - m_start < duration;
        public void Play() => Play(true);

        public void Play(bool withChildren)
        {
            ForEach(withChildren, p =>
            {
                p.m_playing = true;
                p.m_start = Time.time;
            });
        }

        public void Stop() => ForEach(true, p => p.m_playing = false);

        public void Clear()
        {
        }

        /// <summary>Fast-forwards by t seconds and leaves the system paused (not playing).</summary>
        public void Simulate(float t, bool withChildren, bool restart)
        {
            ForEach(withChildren, p => p.m_playing = false);
        }

        private void ForEach(bool withChildren, Action<ParticleSystem> action)
        {
            if (!withChildren)
            {
                action(this);
                return;
            }
            foreach (ParticleSystem p in gameObject.GetComponentsInChildren<ParticleSystem>(true))
            {
                action(p);
            }
        }
    }
}
