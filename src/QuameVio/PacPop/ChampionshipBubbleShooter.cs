using System.Collections;
using QuameVio.BubbleShooter;

namespace QuameVio.PacPop
{
    /// <summary>
    /// A level played in segments: the level's own board is the first, PacPopLevelData.Segments
    /// holds the boards that follow. When a turn ends with the segment's food gone and a segment
    /// left, NextSegmentSequence runs, the next board loads and SegmentBubbleAdditions bubbles join
    /// the queue; after the last segment the usual win check ends the level.
    /// </summary>
    public class ChampionshipBubbleShooter : FoodBubbleShooter
    {
        private int m_segmentIndex;

        /// <summary>
        /// 0 while the level's own board is played, then 1 for Segments[0] and so on.
        /// </summary>
        public int SegmentIndex
        {
            get { return m_segmentIndex; }
        }

        public bool HasNextSegment
        {
            get { return PacPopLevelData.Segments != null && m_segmentIndex < PacPopLevelData.Segments.Count; }
        }

        public bool IsSegmentClear()
        {
            return FoodCountSegment <= 0;
        }

        public void LoadNextSegment()
        {
            if (!HasNextSegment)
                return;

            // What is left of the cleared segment makes way for the next board.
            foreach (IBubble bubble in board.cells)
            {
                board.RemoveCells(new GridPosition(bubble.col, bubble.row));
                PoolManager.PoolObject(bubble.gameObject);
            }

            FillBoard(PacPopLevelData.Segments[m_segmentIndex]);
            m_segmentIndex++;

            // As on the level's load, the new food joins the shown totals.
            foreach (IBubble bubble in board.cells)
            {
                AddFoodIfFood(bubble, true);
            }

            bubbleQueue.bubbleCount += PacPopLevelData.SegmentBubbleAdditions;
        }

        protected virtual IEnumerator NextSegmentSequence()
        {
            while (areBubblesDropping)
            {
                yield return null;
            }
        }

        protected override IEnumerator StartTurnSequence()
        {
            m_haveGhostsPoppedThisTurn = false;
            yield return StartCoroutine(base.StartTurnSequence());
        }

        protected override IEnumerator EndTurnSequence()
        {
            yield return StartCoroutine(base.EndTurnSequence());

            if (IsSegmentClear() && HasNextSegment)
            {
                yield return StartCoroutine(NextSegmentSequence());
                LoadNextSegment();
            }
        }

        protected override void OnBubblePopped(IBubble bubble)
        {
            // A ghost popped this turn keeps the combo alive even on a single pop.
            if (bubble is ChampionshipModeGhost || bubble is BigGhostBubbleCenter)
            {
                m_haveGhostsPoppedThisTurn = true;
            }

            base.OnBubblePopped(bubble);
        }
    }
}
