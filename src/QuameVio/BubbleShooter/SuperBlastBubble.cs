using System.Collections.Generic;
using UnityEngine;
using QuameVio.PacPop;

namespace QuameVio.BubbleShooter
{
    public class SuperBlastBubble : BaseBubble, IFlyToTouchLocation, IDontLandOnBoard
    {
        [SerializeField]
        private int m_radius;
        [SerializeField]
        private GameObject artPrefab;
        private bool m_isDone;

        [SerializeField]
        private float m_startDelay = 0.25f;
        [SerializeField]
        private float m_intervalDelay = 0.25f;
        public int radius
        {
            get
            {
                return m_radius;
            }
            set
            {
                m_radius = value;
                SetArt();
            }
        }

        private Vector3 m_endPosition = new Vector3(0, 100, 0);
        public override void OnSpawn()
        {
            base.OnSpawn();
            SetArt();
        }

        private void SetArt()
        {
            SetArt(this.artPrefab, this.artPlacement);
        }

        /*
         * Conveniently enough, and also coincidentally, granting the radius variable and the weak pop effect to this super means that this 
         * both this power and the pac eat power utilize the algorithm below for their defined behaviors. Since PacBubbles are also vulnerable 
         * to the weak pop effect, added that code here as well.
         */
        public override void Activate()
        {
            // Hides the art at once when the blast fires.
            bubbleArt.transform.localScale = Vector3.zero;
            // We used to be able to use columns to organize bubbles hit in radius, however this does not work because of the hexing. Because
            // there are always same number of bubbles per concentric row, using loop organization reduces the amount of work.
            Dictionary<int, HashSet<IBubble>> bubblesForLoop = new Dictionary<int, HashSet<IBubble>>();
            // Keys run from 0 to radius-1; a radius of zero or less leaves no rings and pops only
            // the centre cell.
            for (int i = 0; i < radius; i++)
            {
                bubblesForLoop.Add(i, new HashSet<IBubble>());
            }

            // The centre is the board cell under EndPosition, not this bubble's own grid cell.
            GridPosition p_currentPosition = board.GetIndexFromWorldPoint(new Vector2(EndPosition.x, EndPosition.y));
            List<IBubble> t_bubbles = board.GetCells(p_currentPosition);

            if (t_bubbles != null && t_bubbles.Count > 0)
            {
                for (int i = 0; i < t_bubbles.Count; i++)
                {
                    var ghost = t_bubbles[i] as ChampionshipModeGhost;
                    if (ghost != null)
                    {
                        if (!ghost.IsInHouse && ghost.IsVulnerable)
                        {
                            ghost.ForcePop();
                        }
                    }
                    else
                    {
                        t_bubbles[i].SchedulePopBySuper();
                    }
                }
            }

            HexDirection[] outwards = new HexDirection[]
            {
                HexDirection.topLeft,
                HexDirection.left,
                HexDirection.bottomLeft,
                HexDirection.bottomRight,
                HexDirection.right,
                HexDirection.topRight
            };


            // Ring n is found by stepping n cells right and then n steps along each of six
            // directions, which gives 6*n cells; for radius 3 that is 6 + 12 = 18 cells around the
            // centre.
            for (int loopNum = 1; loopNum < radius; loopNum++)
            {

                //Add self.
                if (loopNum == 0)
                {
                    bubblesForLoop[loopNum].Add(this);
                }
                else
                {
                    GridPosition t_startingPosition = Board.GetNeighborIndex(p_currentPosition.col, p_currentPosition.row, HexDirection.right, loopNum);

                    // this is a bit ugly.Was coded in afternoon when i wasn't feeling well : (
                    GridPosition t_currentPosition = t_startingPosition;

                    //Grab 
                    for (int j = 0; j < outwards.Length; j++)
                    {
                        HexDirection direction = outwards[j];
                        //For every circular loop number we layout bubbles in that loop in 6 directions
                        for (int k = 0; k < loopNum; k++)
                        {
                            t_currentPosition = Board.GetNeighborIndex(t_currentPosition, direction);
                            //stop laying out beyond a board's gameplay bubble column limits.
                            int t_checkCol = t_currentPosition.row % 2 == 0 ? board.colCount : board.colCount - 1;
                            if (t_currentPosition.col > t_checkCol)
                                continue;

                            List<IBubble> t_target = board.GetCells(t_currentPosition.col, t_currentPosition.row);
                            if (t_target != null && t_target.Count > 0)
                            {
                                for (int l = 0; l < t_target.Count; l++)
                                {
                                    IBubble t_realTarget = t_target[l];
                                    // Ghosts are added before the state checks, so a ghost that
                                    // has already popped still gets ForcePop later if it meets the
                                    // conditions.
                                    if (t_realTarget as ChampionshipModeGhost != null)
                                    {
                                        bubblesForLoop[loopNum].Add(t_realTarget);
                                    }

                                    if (t_realTarget == null || t_realTarget.isScheduledToPop || t_realTarget.isPopped || t_realTarget.isDropped)
                                        continue;
                                    // Only bubbles whose own position matches the cell are taken;
                                    // anything else is logged and skipped.
                                    if (t_realTarget.col != t_currentPosition.col || t_realTarget.row != t_currentPosition.row)
                                    {
                                        QuameVioLogger.LogWarning("Position mismatch col: " + t_realTarget.col + " row: " + t_realTarget.row + " and " + t_currentPosition);
                                    }
                                    else
                                    {
                                        bubblesForLoop[loopNum].Add(t_realTarget);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            foreach (var item in bubblesForLoop)
            {
                int loopNum = item.Key;
                HashSet<IBubble> bubbles = item.Value;
                foreach (var bubble in bubbles)
                {
                    var ghost = bubble as ChampionshipModeGhost;
                    if (ghost != null)
                    {
                        // Ghosts only pop when they are outside the house and vulnerable, and they
                        // pop at once with no ring delay.
                        if(!ghost.IsInHouse && ghost.IsVulnerable)
                        {
                            ghost.ForcePop();
                        }
                    }
                    else
                    {
                        // Later rings pop later: with the default 0.25 values, ring 2 waits
                        // 2*0.25+0.25 = 0.75 seconds.
                        bubble.SchedulePopBySuper(m_intervalDelay * loopNum + m_startDelay);
                    }
                }
            }

            SchedulePop();
            base.Activate();
        }

        /// <summary>
        /// Stores a copy of the vector that was given.
        /// </summary>
        public Vector3 EndPosition { get { return m_endPosition; } set { m_endPosition = new Vector3(value.x, value.y, value.z); } }
        public bool isDone { get { return m_isDone; } set { m_isDone = value; } }

        private void LateUpdate()
        {
            // Fires once the bubble is within 0.01 of the target height; it raises the activate
            // event on every frame it stays there.
            if (Mathf.Abs(transform.position.y - EndPosition.y) <= 0.01f)
            {
                RaiseActivateEvent();
                isDone = true;
            }
        }
    }
}
