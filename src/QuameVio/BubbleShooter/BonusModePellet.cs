/*
 * Pellet for the bonus mode that never lands on the board and ends in one of two ways. While
 * activated, each frame it looks for colliders within 0.5 units on physics layers 8 and 12 (mask
 * 256 | 4096 = 4352). Touching a PacBonusGhost pops it for 0 points, kills that ghost and marks it
 * done. Dropping it pops it for 100 points instead. OnSpawn attaches artPrefab and rearms both
 * flags, so a pooled pellet starts fresh.
 */
using UnityEngine;
using QuameVio.PacPop;

namespace QuameVio.BubbleShooter
{
    public class BonusModePellet : BaseBubble, IDontLandOnBoard
    {
        public GameObject artPrefab;
        private bool isBubbleActivated;
        private bool m_isDone;
        public bool isDone {
            get { return m_isDone; }
            private set { m_isDone = value; }
        }

        private Vector3 m_lastPosition;

        public System.Action MissedEvent;     

        public override void OnSpawn()
        {
            base.OnSpawn();
            SetArt(artPrefab, artPlacement);
            isBubbleActivated = true;
            isDone = false;
        }

        public override void Drop()
        {
            // The isPopped check keeps a repeated Drop from popping and scoring again.
            if(!isPopped)
            {
                isDone = true;
                popScore = 100;
                Pop();
            }
        }

        void Update()
        {
            if (isBubbleActivated)
            {
                int layerMask = 1 << 8 | 1 << 12;
                Collider2D[] colliders = Physics2D.OverlapCircleAll(gameObject.transform.position, 0.5f, layerMask);
                if(colliders != null && colliders.Length > 0)
                {
                    for (int i = 0; i < colliders.Length; i++)
                    {
                        Collider2D collider = colliders[i];
                        PacBonusGhost ghost = collider.GetComponent<PacBonusGhost>();

                        if (ghost != null)
                        {
                            isBubbleActivated = false;
                            isDone = true;
                            popScore = 0;
                            Pop();
                            ghost.KillGhost();
                        }
                    }
                }
            }
        }
    }
}
