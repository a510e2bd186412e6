/*
 * Wraps a particle effect as a poolable object. Spawning resets the effect and replays it if it
 * plays on awake, and Play starts a coroutine that waits for the system to stop. When it stops and
 * autoDestroy is set, the object returns to PoolManager if poolOnDestroy is set and it has a
 * prefab; otherwise it is destroyed.
 */
using UnityEngine;
using System.Collections;

namespace QuameVio.BubbleShooter
{
    public class ParticleEffectPoolable : MonoBehaviour, IPoolable
    {
        public GameObject prefab { get; set; }

        public bool autoDestroy;
        public bool poolOnDestroy;

        private ParticleSystem m_particleSystem;

        /// <summary>
        /// Found lazily in this object or its children, and cached after the first successful
        /// lookup.
        /// </summary>
        private ParticleSystem particleSystem
        {
            get
            {
                if (m_particleSystem == null)
                {
                    m_particleSystem = GetComponentInChildren<ParticleSystem>();
                }
                return m_particleSystem;
            }
        }

        public void Play(bool withChildren = true)
        {
            particleSystem.Play(true);

            StartCoroutine(DestroyOnFinish());
        }

        System.Collections.IEnumerator DestroyOnFinish()
        {
            while (particleSystem.isPlaying)
            {
                yield return null;
            }

            if (autoDestroy)
            {
                if (poolOnDestroy && prefab != null)
                {
                    PoolManager.PoolObject(this);
                }
                else
                {
                    Destroy(gameObject);
                }
            }
        }

        #region IPoolable implementation

        public virtual void OnSpawn()
        {
            particleSystem.Clear();
            // Clear plus a zero-time restarting simulation rewind the system, so a reused instance
            // does not show particles from its previous use.
            particleSystem.Simulate(0f,true,true);

            if (particleSystem.playOnAwake)
            {
                Play(true);
            }
        }

        public virtual void OnDespawn()
        {
            particleSystem.Stop();
        }

        #endregion IPoolable implementation

        GameObject IPoolable.gameObject
        {
            get
            {
                return gameObject;
            }
        }
    }
}
