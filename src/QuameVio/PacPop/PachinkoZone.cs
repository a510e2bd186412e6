/*
 * Acts as a trigger zone that handles each bubble once, the first time its collider enters, stays
 * in or leaves the zone. On that first contact it clears the bubble's pop-after-drop override,
 * calls PachinkoGhost.RemoveBubbleInfo with the bubble id and this zone, plays the fall-off sound,
 * and places a pooled effect at the spawn location. Caught ids are only ever added in this class,
 * so a bubble id is handled once for the zone's lifetime.
 */
using System.Collections.Generic;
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
                // Uses the zone's own transform when no offset is assigned.
                return m_pointsOffset != null ? m_pointsOffset : transform;
            }
        }
        [SerializeField] private GameObject m_effectToSpawn = null;
        [SerializeField] private AudioClip m_bubbleFallOffBoardSfx = null;
        /// <summary>
        /// HashSet.Add returns false for an id already present, so this set stops repeat handling
        /// across the three trigger callbacks.
        /// </summary>
        private readonly HashSet<int> m_bubblesCaught = new HashSet<int>();

        public void OnTriggerEnter2D(Collider2D other) {
            BaseBubble baseBubble = other.GetComponent<BaseBubble>();
            SendKillBubbleSignal(baseBubble);
        }

        /// <summary>
        /// Enter, stay and exit all route to the same handler, which acts once for each bubble.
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
            // Colliders without a BaseBubble, and bubbles the zone has already caught, are ignored.
            if (baseBubble != null && m_bubblesCaught.Add(baseBubble.id)) {
                baseBubble.PopAfterDropConditionOverride = false;
                PachinkoGhost.RemoveBubbleInfo(baseBubble.id, this);
                AudioManager.instance.PlaySoundEffect(m_bubbleFallOffBoardSfx);

                GameObject particleToSpawn = PoolManager.GetInstance(m_effectToSpawn);
                particleToSpawn.transform.ParentToAndReset(effectSpawnLocation);
            }
        }
    }
}
