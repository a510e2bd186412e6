/*
 * Gives bubble art a component the pool manager can track: it keeps the prefab it came from and
 * leaves the spawn and despawn hooks empty for subclasses to override.
 */
using UnityEngine;

namespace QuameVio.BubbleShooter
{
    public class BubbleArtPoolable : MonoBehaviour, IPoolable
    {
        public GameObject prefab { get; set; }

        #region IPoolable implementation

        public virtual void OnSpawn()
        {
        }

        public virtual void OnDespawn()
        {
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
