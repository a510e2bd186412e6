using UnityEngine;
using QuameVio.BubbleShooter;

namespace QuameVio.PacPop {
    public class PachinkoZone : MonoBehaviour, IPachinko {
        [SerializeField] private int m_zoneID = 0;
        public int pachinkoID { get { return m_zoneID; } }

        [SerializeField] private int m_points;
        public int Points { get { return m_points; } }

        [SerializeField] private Transform effectSpawnLocation = null;

        [SerializeField] private Transform m_pointsOffset = null;
        public Transform scoreOffset {
            get {
                // Falls back to the zone's own transform when no offset is assigned, so callers
                // always get a position for the score.
                return m_pointsOffset != null ? m_pointsOffset : transform;
            }
        }
        [SerializeField] private GameObject m_effectToSpawn = null;
        [SerializeField] private AudioClip m_bubbleFallOffBoardSfx = null;

        public void OnTriggerEnter2D(Collider2D other) {
            BaseBubble baseBubble = other.GetComponent<BaseBubble>();
            SendKillBubbleSignal(baseBubble);
        }

        /// <summary>
        /// Enter, stay and exit all route to the same handler, so one bubble can trigger the sound
        /// and effect more than once while overlapping.
        /// </summary>
        public void OnTriggerStay2D(Collider2D other) {
            BaseBubble baseBubble = other.GetComponent<BaseBubble>();
            SendKillBubbleSignal(baseBubble);
        }

        public void OnTriggerExit2D(Collider2D other) {
            BaseBubble baseBubble = other.GetComponent<BaseBubble>();
            SendKillBubbleSignal(baseBubble);
        }

        private void SendKillBubbleSignal(BaseBubble baseBubble) {
            // Colliders without a BaseBubble are ignored.
            if (baseBubble != null) {
                baseBubble.PopAfterDropConditionOverride = false;
                PachinkoGhost.RemoveBubbleInfo(baseBubble.id, this);
                AudioManager.instance.PlaySoundEffect(m_bubbleFallOffBoardSfx);

                // The effect comes from the pool and is reparented to the spawn point each time.
                GameObject particleToSpawn = PoolManager.GetInstance(m_effectToSpawn);
                particleToSpawn.transform.ParentToAndReset(effectSpawnLocation);
            }
        }
    }
}
