using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace QuameVio.BubbleShooter
{
    /// <summary>
    /// Level controller: loads the board from the level data and runs the turns. A turn starts
    /// (StartTurnSequence, TurnStartEvent), waits for the launcher to throw and land a bubble, lets
    /// the landed bubble activate (3 or more of its colour pop), ends (EndTurnSequence drops what
    /// no longer hangs from the ceiling) and then checks the win and the loss.
    /// </summary>
    public class BubbleShooter : MonoBehaviour
    {
        [SerializeField] private Board m_board;
        [SerializeField] private BubbleLauncher m_bubbleLauncher;
        [SerializeField] private BubbleQueue m_bubbleQueue;
        [SerializeField] private BubbleDatabase m_bubbleDatabase;
        [SerializeField] private BubbleFireworkLauncher m_bubbleFireworkLauncher;
        [SerializeField] private GameObject m_scoreTextPrefab;
        [SerializeField] private bool m_isLevelEditorGame;
        [SerializeField] private int m_minimumMatchCount = 3;
        [SerializeField] private float m_matchPopInterval = 0.05f;
        [SerializeField] private float m_fireworkInterval = 0.1f;

        private int m_score;
        private bool m_hasThrownBubbleLanded;
        private bool m_isSecondChanceDecided;
        private int m_secondChanceQuantity;
        private List<IBubble> m_droppingBubbles = new List<IBubble>();

        public event Action<int> ScoreChangedEvent;
        public event Action TurnStartEvent;
        /// <summary>Raised when the win sequence is over.</summary>
        public event Action GameWonEvent;
        /// <summary>Raised when the lose sequence is over; answer with GrantSecondChance or DeclineSecondChance.</summary>
        public event Action GameLostEvent;
        /// <summary>Raised when the player gave up after a loss.</summary>
        public event Action GameOverEvent;

        public Board board
        {
            get { return m_board; }
        }

        public BubbleLauncher bubbleLauncher
        {
            get { return m_bubbleLauncher; }
        }

        public BubbleQueue bubbleQueue
        {
            get { return m_bubbleQueue; }
        }

        public BubbleDatabase bubbleDatabase
        {
            get { return m_bubbleDatabase; }
        }

        public BubbleFireworkLauncher bubbleFireworkLauncher
        {
            get { return m_bubbleFireworkLauncher; }
        }

        public GameObject ScoreTextPrefab
        {
            get { return m_scoreTextPrefab; }
        }

        public bool IsLevelEditorGame
        {
            get { return m_isLevelEditorGame; }
        }

        /// <summary>
        /// Throwing is allowed (the launcher's own switch): on when a turn waits for the throw.
        /// </summary>
        public bool inputEnabled
        {
            get { return bubbleLauncher.inputEnabled; }
            set { bubbleLauncher.inputEnabled = value; }
        }

        public int score
        {
            get { return m_score; }
            set
            {
                m_score = value;
                if (ScoreChangedEvent != null)
                {
                    ScoreChangedEvent(m_score);
                }
            }
        }

        /// <summary>
        /// True while dropped bubbles are still falling.
        /// </summary>
        public bool areBubblesDropping
        {
            get
            {
                m_droppingBubbles.RemoveAll(b => b.gameObject == null || !b.gameObject.activeInHierarchy);
                return m_droppingBubbles.Count > 0;
            }
        }

        /// <summary>
        /// Hooks the board, queue, launcher and firework launcher; called before Load.
        /// </summary>
        public virtual void Init()
        {
            board.BubbleAddedEvent += HandleBubbleAddedOnBoard;
            board.BubbleRemovedEvent += HandleBubbleRemovedOnBoard;
            bubbleQueue.BubbleAddedEvent += OnBubbleAddedOnQueue;
            bubbleLauncher.BubbleThrownEvent += OnBubbleThrown;
            bubbleLauncher.BubbleLandedEvent += HandleBubbleLanded;
            bubbleLauncher.BubbleStoppedEvent += HandleBubbleStopped;
            if (bubbleFireworkLauncher != null)
            {
                bubbleFireworkLauncher.BubbleLaunchedEvent += OnFireworkBubbleLaunched;
            }
        }

        /// <summary>
        /// Fills the board from the level's cells, listed row by row from the ceiling (even rows
        /// colCount cells, odd rows one fewer; bubble type 0 is an empty cell), and hands the level's
        /// bubble settings to the queue.
        /// </summary>
        public virtual void Load(ILevelData levelData)
        {
            PlaceholderLevelData placeholderLevelData = (PlaceholderLevelData)levelData;
            board.rowCount = placeholderLevelData.rowCount;
            FillBoard(placeholderLevelData.bubbles);
            bubbleQueue.Load(placeholderLevelData);
        }

        /// <summary>
        /// Puts the bubbles of a level's cell list on the board, row by row from the ceiling, odd
        /// rows one cell shorter; bubble type 0 leaves a cell empty.
        /// </summary>
        protected void FillBoard(List<BubbleTypeBubbleDataPair> bubbles)
        {
            int index = 0;
            int coveredCol = 0;
            int coveredRow = 0;
            for (int row = 0; index < bubbles.Count; row++)
            {
                int rowLength = row % 2 == 0 ? board.colCount : board.colCount - 1;
                for (int col = 0; col < rowLength && index < bubbles.Count; col++, index++)
                {
                    BubbleTypeBubbleDataPair pair = bubbles[index];
                    if (pair.bubbleType <= 0)
                    {
                        continue;
                    }
                    GameObject bubbleObject = PoolManager.GetInstance(bubbleDatabase.GetBubblePrefab(pair.bubbleType));
                    BaseBubble bubble = bubbleObject.GetComponent<BaseBubble>();
                    bubble.board = board;
                    bubble.bubbleType = pair.bubbleType;
                    // A bubble on a layer above 0 covers the cell of the entry before it.
                    bool covers = bubble.layer > 0;
                    bubble.col = covers ? coveredCol : col;
                    bubble.row = covers ? coveredRow : row;
                    bubble.LoadBubbleData(pair.bubbleData);
                    board.SetCell(bubble.col, bubble.row, bubble, bubble.layer);
                    if (covers)
                    {
                        col--;
                    }
                    else
                    {
                        coveredCol = col;
                        coveredRow = row;
                    }
                }
            }
        }

        public virtual void StartGame()
        {
            StartCoroutine(TurnLoop());
        }

        public virtual bool IsGameWon()
        {
            return board.cells.Length == 0;
        }

        public virtual bool IsGameLost()
        {
            return bubbleQueue.bubbleCount <= 0;
        }

        /// <summary>
        /// True while play goes on after a win (a bonus round): running out of bubbles then loses
        /// nothing.
        /// </summary>
        protected virtual bool IsPlayingOn()
        {
            return false;
        }

        /// <summary>
        /// A lost game goes on with quantity more bubbles.
        /// </summary>
        public void GrantSecondChance(int quantity)
        {
            m_secondChanceQuantity = quantity;
            m_isSecondChanceDecided = true;
        }

        public void DeclineSecondChance()
        {
            m_secondChanceQuantity = 0;
            m_isSecondChanceDecided = true;
        }

        private IEnumerator TurnLoop()
        {
            while (true)
            {
                yield return StartCoroutine(StartTurnSequence());

                foreach (IHandleTurnStart handler in board.cells.OfType<IHandleTurnStart>().ToArray())
                {
                    handler.OnTurnStart();
                }
                if (TurnStartEvent != null)
                {
                    TurnStartEvent();
                }

                m_hasThrownBubbleLanded = false;
                inputEnabled = true;
                while (!m_hasThrownBubbleLanded)
                {
                    yield return null;
                }

                while (IsAnyBubbleScheduledToPop())
                {
                    yield return null;
                }

                yield return StartCoroutine(EndTurnSequence());

                foreach (IHandleTurnEnd handler in board.cells.OfType<IHandleTurnEnd>().ToArray())
                {
                    handler.OnTurnEnd();
                }

                while (areBubblesDropping || IsAnyBubbleScheduledToPop())
                {
                    yield return null;
                }

                if (IsGameWon())
                {
                    yield return StartCoroutine(GameWonTurnEnd());
                    if (IsGameWon())
                    {
                        yield break;
                    }
                    // The win led to more play (a bonus round), which has readied its bubble.
                    continue;
                }

                if (IsGameLost() && !IsPlayingOn())
                {
                    yield return StartCoroutine(LoseSequence());

                    m_isSecondChanceDecided = false;
                    if (GameLostEvent != null)
                    {
                        GameLostEvent();
                    }
                    while (!m_isSecondChanceDecided)
                    {
                        yield return null;
                    }
                    if (m_secondChanceQuantity <= 0)
                    {
                        if (GameOverEvent != null)
                        {
                            GameOverEvent();
                        }
                        yield break;
                    }
                    yield return StartCoroutine(SecondChanceSequence(m_secondChanceQuantity));
                }

                // The queue is filled up again (two bubbles after a second chance that found it empty).
                while (bubbleQueue.GenerateNextBubble(true))
                {
                }
            }
        }

        /// <summary>
        /// The turn ended with the game won: the win sequence, then GameWonEvent.
        /// </summary>
        protected virtual IEnumerator GameWonTurnEnd()
        {
            yield return StartCoroutine(WinSequence());
            DispatchGameWonEvent();
        }

        protected void DispatchGameWonEvent()
        {
            if (GameWonEvent != null)
            {
                GameWonEvent();
            }
        }

        private bool IsAnyBubbleScheduledToPop()
        {
            foreach (IBubble bubble in board.cells)
            {
                if (bubble.isScheduledToPop)
                {
                    return true;
                }
            }
            return false;
        }

        protected virtual IEnumerator StartTurnSequence()
        {
            yield break;
        }

        protected virtual IEnumerator EndTurnSequence()
        {
            DropUnanchoredBubbles();
            yield break;
        }

        /// <summary>
        /// Launches every bubble left on the board as a firework; each pop scores.
        /// </summary>
        protected virtual IEnumerator WinSequence()
        {
            inputEnabled = false;

            if (bubbleFireworkLauncher != null)
            {
                IBubble[] leftBubbles = board.cells.Where(b => !b.isPopped && !b.isScheduledToPop).ToArray();
                foreach (IBubble bubble in leftBubbles)
                {
                    board.RemoveCell(bubble.col, bubble.row, bubble.layer);
                    bubble.RemoveLock(true);
                }
                yield return bubbleFireworkLauncher.Launch(leftBubbles, m_fireworkInterval);
            }
        }

        protected virtual IEnumerator LoseSequence()
        {
            inputEnabled = false;
            yield break;
        }

        protected virtual IEnumerator SecondChanceSequence(int quantity)
        {
            bubbleQueue.bubbleCount += quantity;
            yield break;
        }

        /// <summary>
        /// Pop scores are passed through here before they are added; the base adds them as they
        /// are.
        /// </summary>
        protected virtual int CalculateScore(int bubblePopScore)
        {
            return bubblePopScore;
        }

        public void SpawnScoreAtPosition(int score, Vector3 position)
        {
            SpawnScoreAtPos(score, position, true);
        }

        /// <summary>
        /// Shows a pooled floating score text at position. With returnToPool the text goes back
        /// to the pool when its animation ends.
        /// </summary>
        public IScoreTextEffect SpawnScoreAtPos(int score, Vector3 position, bool returnToPool)
        {
            GameObject scoreTextObject = PoolManager.GetInstance(ScoreTextPrefab);
            scoreTextObject.transform.position = position;
            IScoreTextEffect scoreTextEffect = scoreTextObject.GetComponent<IScoreTextEffect>();
            scoreTextEffect.score = score;
            if (returnToPool)
            {
                scoreTextEffect.AnimationEndEvent += PoolScoreText;
            }
            scoreTextEffect.Play();
            return scoreTextEffect;
        }

        private void PoolScoreText(IScoreTextEffect scoreTextEffect)
        {
            scoreTextEffect.AnimationEndEvent -= PoolScoreText;
            PoolManager.PoolObject((scoreTextEffect as Component).gameObject);
        }

        /// <summary>
        /// Drops every bubble no longer joined to the ceiling row (or to an anchor bubble).
        /// </summary>
        public void DropUnanchoredBubbles()
        {
            foreach (IBubble bubble in board.GetFloatingBubbles())
            {
                BaseBubble baseBubble = bubble as BaseBubble;
                if (baseBubble != null && !bubble.isPopped && !bubble.isDropped && !bubble.isScheduledToPop)
                {
                    baseBubble.Drop();
                }
            }
        }

        /// <summary>
        /// The bubbles of the landed bubble's colour joined to it through neighbouring cells; 3 or
        /// more of them pop, the nearest first.
        /// </summary>
        public void OnBubbleActivated(IBubble bubble)
        {
            if (!(bubble is ColoredBubbleBase))
            {
                return;
            }

            List<IBubble> match = BubbleNeighbors.ColorGroup(board, bubble);
            if (match.Count < m_minimumMatchCount)
            {
                return;
            }

            for (int i = 0; i < match.Count; i++)
            {
                match[i].SchedulePop(i * m_matchPopInterval);
            }
        }

        /// <summary>
        /// The bubbles next to the landed one are told they were touched, before and after it
        /// activates; then every IHandleBubbleLanded on the board hears of the landing.
        /// </summary>
        private void HandleBubbleLanded(IBubble landedBubble)
        {
            List<IBubble> touched = BubbleNeighbors.Around(board, landedBubble.col, landedBubble.row);
            foreach (IHandleBubbleTouchBeforeActivation handler in touched.OfType<IHandleBubbleTouchBeforeActivation>())
            {
                handler.OnBubbleTouchBeforeActivation(landedBubble);
            }
            OnBubbleLandedOnBoard(landedBubble);
            foreach (IHandleBubbleTouchAfterActivation handler in touched.OfType<IHandleBubbleTouchAfterActivation>())
            {
                handler.OnBubbleTouchAfterActivation(landedBubble);
            }
            foreach (IHandleBubbleLanded handler in board.cells.OfType<IHandleBubbleLanded>().ToArray())
            {
                handler.OnBubbleLanded(landedBubble);
            }
            m_hasThrownBubbleLanded = true;
        }

        /// <summary>
        /// A shot that does not land ends the throw; one flown to the touch point goes off there.
        /// The shot goes back to the pool when its pop is over.
        /// </summary>
        private void HandleBubbleStopped(IBubble stoppedBubble)
        {
            // Bonus pellets go back to the pool through the bonus mode launcher.
            if (!(stoppedBubble is BonusModePellet))
            {
                stoppedBubble.PopEndEvent += PoolPoppedBubble;
            }
            if (stoppedBubble is IFlyToTouchLocation)
            {
                stoppedBubble.Activate();
            }
            m_hasThrownBubbleLanded = true;
        }

        private void HandleBubbleAddedOnBoard(IBubble bubble)
        {
            OnBubbleAddedOnBoard(bubble);
        }

        private void HandleBubbleRemovedOnBoard(IBubble bubble)
        {
            OnBubbleRemovedOnBoard(bubble);
        }

        private void HandleBubblePop(IBubble bubble)
        {
            board.RemoveCell(bubble.col, bubble.row, bubble.layer);
            bubble.PopEndEvent += PoolPoppedBubble;
            OnBubblePopped(bubble);
        }

        private void PoolPoppedBubble(IBubble bubble)
        {
            bubble.PopEndEvent -= PoolPoppedBubble;
            PoolManager.PoolObject(bubble.gameObject);
        }

        private void HandleBubbleDrop(IBubble bubble)
        {
            board.RemoveCell(bubble.col, bubble.row, bubble.layer);
            m_droppingBubbles.Add(bubble);
            OnBubbleDropped(bubble);
        }

        private void HandleFireworkBubblePop(IBubble bubble)
        {
            bubble.PopEvent -= HandleFireworkBubblePop;
            bubble.PopEndEvent += PoolPoppedBubble;
            AwardPoints(bubble);
        }

        /// <summary>
        /// A bubble was set on the board: its pop, drop and activation are followed from now on,
        /// and one that orders its own art does so.
        /// </summary>
        protected virtual void OnBubbleAddedOnBoard(IBubble bubble)
        {
            bubble.PopEvent += HandleBubblePop;
            bubble.DropEvent += HandleBubbleDrop;
            bubble.ActivateEvent += OnBubbleActivated;
            IHandleZOrderOnBoard zOrder = bubble as IHandleZOrderOnBoard;
            if (zOrder != null)
            {
                zOrder.HandleZOrderingOnBoard();
            }
        }

        protected virtual void OnBubbleRemovedOnBoard(IBubble bubble)
        {
            bubble.PopEvent -= HandleBubblePop;
            bubble.DropEvent -= HandleBubbleDrop;
            bubble.ActivateEvent -= OnBubbleActivated;
        }

        protected virtual void OnBubbleAddedOnQueue(IBubble bubble)
        {
        }

        protected virtual void OnBubbleThrown(IBubble thrownBubble)
        {
            inputEnabled = false;
        }

        /// <summary>
        /// The thrown bubble is on the board: it activates (a coloured bubble looks for its match).
        /// </summary>
        protected virtual void OnBubbleLandedOnBoard(IBubble landedBubble)
        {
            landedBubble.Activate();
        }

        protected virtual void OnBubblePopped(IBubble bubble)
        {
            AwardPoints(bubble);
        }

        protected virtual void OnBubbleDropped(IBubble bubble)
        {
            AwardPoints(bubble);
        }

        protected virtual void OnFireworkBubbleLaunched(IBubble launchedBubble)
        {
            launchedBubble.PopEvent += HandleFireworkBubblePop;
        }

        private void AwardPoints(IBubble bubble)
        {
            if (bubble.popScore <= 0)
            {
                return;
            }
            int points = CalculateScore(bubble.popScore);
            score += points;
            SpawnScoreAtPosition(points, bubble.gameObject.transform.position);
        }
    }
}
