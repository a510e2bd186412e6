/*
 * Rotates the bubbles on the ring of cells at Radius around a boss center, moving each one HowMuch
 * ring cells every HowOften turns. The board model is updated at once, and the bubbles are then
 * animated along the ring. TurnStart loads a boss's settings and must run before TurnEnd, which
 * counts turns, resolves a direction and performs the move. Ring cells come from
 * BossRotationHelpers.GetChildGridPositionsAtSpecificRadius, and nothing moves on a turn when it
 * reports a cell off the board. IsActive stays true while any MoveBubble coroutine is running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using QuameVio.BubbleShooter;

namespace QuameVio.PacPop
{
    public class BossRotationManager : MonoBehaviour
    {
		// Used for Static "once a turn value" R and O. hacking 
		private static GhostBossRotations m_rOnceValue = GhostBossRotations.Disabled;
		/// <summary>
		/// Static, so shared by every manager: SetupStaticValues rolls m_rOnceValue once and sets
		/// this to the opposite, so an R_Once boss and an O_Once boss turn opposite ways. Any
		/// TurnStart clears both back to Disabled.
		/// </summary>
		private static GhostBossRotations m_oOnceValue = GhostBossRotations.Disabled;

		// Hacky storage location, gets cleared every boss as each makes a new land path. 
		private GhostBossRotations m_oneTimeRandomRoll = GhostBossRotations.Disabled;

		// Instance variables
        private GhostBossRotations m_baseDirection = GhostBossRotations.Disabled;
        /// <summary>
        /// Ring cells each bubble advances per rotation; with 1 a bubble moves to the next cell in
        /// ring order.
        /// </summary>
        private int m_howMuch = 1;
        private int m_howOften = 1;
		private int m_radius;
        /// <summary>
        /// Number of MoveBubble coroutines still running; IsActive reads it.
        /// </summary>
        private int m_activeBubbles;
		/// <summary>
		/// Turns since the last rotation, reset to 0 when it reaches HowOften.
		/// </summary>
		private int m_turnCounter;

		/// <summary>
		/// Clearing the static pair here makes the next R_Once or O_Once query roll anew. Setting
		/// BaseDirection also drops this boss's stored Random_Once roll.
		/// </summary>
		public void TurnStart(int radius, GhostBossRotations direction, int howMuch, int howOften, Board board, GridPosition centerPoint)
		{
			Radius = radius;
			BaseDirection = direction;
			m_rOnceValue = GhostBossRotations.Disabled;
			m_oOnceValue = GhostBossRotations.Disabled;
            HowMuch = howMuch;
			HowOften = howOften;
			MakeAllBubblesAnchors(board, centerPoint);
		}

		public int Radius
		{
			get{ return m_radius; }
			set{ m_radius = value; }
		}

		public GhostBossRotations BaseDirection
        {
            get { return m_baseDirection; }
            // Any assignment, even of the same value, discards the Random_Once roll, so it is
            // rolled again on next use.
            set {
				m_baseDirection = value;
				m_oneTimeRandomRoll = GhostBossRotations.Disabled;
			}
        }

        public int HowMuch
        {
            get { return m_howMuch; }
            set { m_howMuch = value; }
        }

        public int HowOften
        {
            get { return m_howOften; }
            set { m_howOften = value; }
        }

        private int ActiveBubbles
        {
            get { return m_activeBubbles; }
            set { m_activeBubbles = value; }
        }

        public bool IsActive
        {
            get { return ActiveBubbles > 0; }
        }

        private int TurnCounter
        {
            get { return m_turnCounter; }
            set { m_turnCounter = value; }
        }

        /// <summary>
        /// Called once per turn. With HowOften 3, the counter reaches 1 and 2 without rotating, and
        /// 3 triggers a rotation and resets it to 0; HowOften 1 or less rotates every turn. A
        /// Disabled direction still resets the counter but moves nothing.
        /// </summary>
        public void TurnEnd(Board board, GridPosition centerPoint)
        {
            TurnCounter++;

            if (TurnCounter >= HowOften)
            {
                TurnCounter = 0;

                GhostBossRotations direction = GetDirectionFromBase();

                if (direction == GhostBossRotations.Left || direction == GhostBossRotations.Right)
                {
                    // Get active set
                    List<GridPosition> bubbleSet = new List<GridPosition>();
                    // For radius r the helper returns 6r cells in one walk around the ring, so 6
                    // for radius 1 and 12 for radius 2; radius 0 or less gives only the center. A
                    // false result skips the move.
                    if (BossRotationHelpers.GetChildGridPositionsAtSpecificRadius(out bubbleSet, centerPoint, Radius, board))
                    {
                        if (direction == GhostBossRotations.Left)
                        {
                            // Reverses the ring order while keeping index 0 in place, swapping
                            // index count with index i until they meet. With 6 cells it swaps 1
                            // with 5 and 2 with 4, then stops at i 3, giving the order
                            // 0,5,4,3,2,1, so the same walk runs the other way.
                            int count = 0;
                            // Reset the direction of the Array, this loop should flip the gridPositions
                            for (int i = bubbleSet.Count - 1; i >= 0; i--)
                            {
                                count++;
                                if (count >= i)
                                {
                                    i = -1;
                                }
                                else
                                {
                                    GridPosition replace = new GridPosition(bubbleSet[i]);
                                    // I need a new reference UNFORTUNATELY otherwise this pretty much just sets this equal to this equal to this equal to this same exact object (so 1.col and 2.col == the same and when the first one swapped they probably changed)
                                    bubbleSet[i] = new GridPosition(bubbleSet[count]);
                                    bubbleSet[count] = new GridPosition(replace);
                                }
                            }
                        }

                        List<List<IBubble>> bubblesInSet = new List<List<IBubble>>();
                        List<GridPosition> startingPositions = new List<GridPosition>();
                        List<List<GridPosition>> endPositions = new List<List<GridPosition>>();
                        // Empty ring cells are skipped, so only occupied cells get a start
                        // position, a path and a copy of their bubble list.
                        for (int i = 0; i < bubbleSet.Count; i++)
                        {
                            // Find each bubble, start position, end position...
                            List<IBubble> bub = board.GetCells(bubbleSet[i]);
                            if (bub != null && bub.Count > 0)
                            {
                                startingPositions.Add(bubbleSet[i]);
                                List<GridPosition> endBubblePos = new List<GridPosition>();
                                int howFarToMove = HowMuch;
                                int endBubblePosIndex = 0;
                                // The path holds the HowMuch cells after i in ring order, wrapping
                                // past the end. With 6 cells, i 5 and HowMuch 2 the path is [0,
                                // 1], and the bubbles settle on cell 1, the last path entry.
                                if (i == bubbleSet.Count - 1)
                                {
                                    endBubblePos.Add(bubbleSet[0]);
                                    endBubblePosIndex = 0;
                                }
                                else
                                {
                                    endBubblePos.Add(bubbleSet[i + 1]);
                                    endBubblePosIndex = i + 1;
                                }
                                if (howFarToMove > 1)
                                {
                                    int howFarToMoveTimes = howFarToMove - 1;
                                    for (int j = 0; j < howFarToMoveTimes; j++)
                                    {
                                        endBubblePosIndex++;
                                        if (endBubblePosIndex > bubbleSet.Count - 1)
                                        {
                                            endBubblePosIndex = 0;
                                        }
                                        endBubblePos.Add(bubbleSet[endBubblePosIndex]);
                                    }
                                }
                                endPositions.Add(endBubblePos);
                                bubblesInSet.Add(new List<IBubble>(bub));
                            }
                        }

                        if (startingPositions.Count == bubblesInSet.Count && bubblesInSet.Count == endPositions.Count && startingPositions.Count == endPositions.Count)
                        {
                            // Remove Bubbles
                            for (int i = 0; i < startingPositions.Count; i++)
                            {
                                // Every occupied start cell is cleared before any bubble is
                                // placed. This way a bubble set into a cell is not wiped later in
                                // the pass when that cell's own bubbles are removed.
                                board.RemoveCells(startingPositions[i]);
                            }
                            // Move to endPosition section of the array
                            for (int i = 0; i < bubblesInSet.Count; i++)
                            {
                                if (bubblesInSet[i] != null && endPositions[i] != null && endPositions[i].Count > 0)
                                {
                                    // Trusting this is holding the list Correctly updated
                                    for (int j = 0; j < bubblesInSet[i].Count; j++)
                                    {
                                        // Really to hell with you if you choose to make the radius higher than 3 or make the rest of the bubbles for this path un-Even for this exact reason, this is looking for the end of this gridposition ARRAY (not the end of the boss's radius, most outer spot facing) or the second radius number. Very important gameplay bit.
                                        board.SetCell(endPositions[i][endPositions[i].Count - 1], bubblesInSet[i][j], bubblesInSet[i][j].layer);
                                    }
                                }
                            }
                            // Now Activate the Animation of Moving to the new spot
                            for (int i = 0; i < bubblesInSet.Count; i++)
                            {
                                // Each path cell becomes a board position, so the animation passes
                                // through every cell in between rather than jumping to the last
                                // one.
                                List<Vector2> endBoardPositions = new List<Vector2>();
                                foreach (GridPosition endPosition in endPositions[i])
                                {
                                    endBoardPositions.Add(board.GetPositionOnBoard(endPosition));
                                }
                                for (int j = 0; j < bubblesInSet[i].Count; j++)
                                {
                                    if (bubblesInSet[i][j] != null)
                                    {
                                        // Audit for parent
                                        if (bubblesInSet[i][j].gameObject.transform.parent != null)
                                        {
                                            // Force it to start at its original position
                                            bubblesInSet[i][j].gameObject.transform.localPosition = board.GetPositionOnBoard(startingPositions[i]);
                                            // Only bubbles whose transform has a parent are
                                            // snapped back to their start cell and animated; the
                                            // others move in the board model only.
                                            StartCoroutine(MoveBubble(bubblesInSet[i][j], endBoardPositions));
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            Debug.LogWarning("Rotation has issues. startingPos.Count ("+ startingPositions.Count +") != bubbles.Count ("+ bubblesInSet.Count +") != endPos.Count ("+ endPositions.Count +")");
                        }
                    }
                }
            }
			else
			{
				MakeAllBubblesAnchors(board, centerPoint);
			}
		}

        /// <summary>
        /// Resolves this turn's rotation. Random_Each rolls on every rotation, and Random_Once
        /// rolls on first use and keeps that result until BaseDirection is assigned again. R_Once
        /// and O_Once read the shared pair.
        /// </summary>
        private GhostBossRotations GetDirectionFromBase()
        {
            switch (BaseDirection)
            {
                case GhostBossRotations.Left:
                    return GhostBossRotations.Left;
                case GhostBossRotations.Right:
                    return GhostBossRotations.Right;
				case GhostBossRotations.Random_Each:
					return RollTheDice();
                case GhostBossRotations.Random_Once:
                    if (m_oneTimeRandomRoll == GhostBossRotations.Disabled)
                    {
                        m_oneTimeRandomRoll = RollTheDice();
                    }
                    return m_oneTimeRandomRoll;
                case GhostBossRotations.R_Once:
					SetupStaticValues();
					return m_rOnceValue;
                case GhostBossRotations.O_Once:
					SetupStaticValues();
					return m_oOnceValue;
                default:
                    return GhostBossRotations.Disabled;
            }
        }

        private GhostBossRotations RollTheDice()
        {
            // Random.Range with int bounds excludes the upper bound and yields 0 to 99; the 51
            // values 0 to 50 give Left and the other 49 give Right.
            if (Random.Range(0, 100) <= 50)
            {
                return GhostBossRotations.Left;
            }
            else
            {
                return GhostBossRotations.Right;
            }
        }

		/// <summary>
		/// Walks the bubble through each path cell in turn, giving each leg an equal share of 0.75
		/// seconds; with a three-cell path each leg takes 0.25 seconds. The bubble's current z is
		/// kept.
		/// </summary>
		private IEnumerator MoveBubble(IBubble bubble, List<Vector2> endBoardPosition)
        {
            if (endBoardPosition.Count > 0)
            {
                ActiveBubbles++;
                int index = 0;
                float duration = .75f / endBoardPosition.Count;

				do
				{
					Vector3 startPos = bubble.gameObject.transform.localPosition;
					Vector3 endPos = new Vector3(endBoardPosition[index].x, endBoardPosition[index].y, bubble.gameObject.transform.localPosition.z);
					float timer = 0;

					do
					{
						// If not working enough for how many frames.
						// Can lerp to speed up the onse playing. Multiply the timer portion by frames per .25 seconds
						yield return new WaitForEndOfFrame();
						// A bubble that drops mid-move stops here and still releases its
						// ActiveBubbles count, so IsActive can fall back to false.
						if (bubble.isDropped)
						{
							ActiveBubbles--;
							yield break;
						}
						// Lerp clamps t to 0..1, and the timer advances after the move, so the
						// first frame of each leg stays on that leg's start position.
						bubble.gameObject.transform.localPosition = Vector3.Lerp(startPos, endPos, timer / duration);
						timer += Time.deltaTime;

					} while (timer < duration);

					// The last frame of a leg stops short of t = 1, so the bubble is set on the cell.
					bubble.gameObject.transform.localPosition = endPos;
					index++;
				} while (index < endBoardPosition.Count);

				ActiveBubbles--;
			}
        }

		private void SetupStaticValues()
		{
			// Rolls only while the pair is unset, so whichever of R_Once or O_Once is asked first
			// fixes both. O holds the opposite of R until the next TurnStart.
			if(m_rOnceValue == GhostBossRotations.Disabled)
			{
				m_rOnceValue = RollTheDice();

				if(m_rOnceValue == GhostBossRotations.Left)
				{
					m_oOnceValue = GhostBossRotations.Right;
				}
				else
				{
					m_oOnceValue = GhostBossRotations.Left;
				}
			}
		}

		/// <summary>
		/// Reads the bubbles on each cell of the ring at the current Radius; when the helper
		/// reports a cell off the board, the ring is not read.
		/// </summary>
		private void MakeAllBubblesAnchors(Board board, GridPosition centerPoint)
		{
			List<GridPosition> radiusSet = new List<GridPosition>();
			if (BossRotationHelpers.GetChildGridPositionsAtSpecificRadius(out radiusSet, centerPoint, Radius, board))
			{
				for(int i = 0; i < radiusSet.Count; i++)
				{
					List<IBubble> bubbles = board.GetCells(radiusSet[i]);
					if(bubbles != null && bubbles.Count > 0)
					{
						// Outer loop for bubble stacking... (double cross over)
						for(int j = 0; j < bubbles.Count; j++)
						{
							if(bubbles[j] != null)
							{
							}
						}
					}
				}
			}
		}
	}
}
