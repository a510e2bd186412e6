/*
 * Holds editable level data: the row count, bubble type and data pairs, fifteen color randomizers,
 * and a LevelSettings block with the bubble count, starting bubbles and per-color weights. The
 * star score thresholds and the bubble count raise change events only when their value actually
 * changes. The bubble count event is relayed from LevelSettings through this object's own
 * BubbleCountChangedEvent. ColorWeightPair and BubbleTypeBubbleDataPair are the serializable
 * entries used in these lists.
 */
using System;
using System.Collections.Generic;

namespace QuameVio.BubbleShooter
{
    public class PlaceholderLevelData : ILevelData
    {
        public const string resourcesLoadPath = "PlaceholderLevelData/";
        public const string s_version = "0.0.2";

        /// <summary>
        /// Always returns the class constant, whatever data was loaded.
        /// </summary>
        public string version { get { return s_version; } }

        public int rowCount { get; set; }

        public List<BubbleTypeBubbleDataPair> bubbles { get; set; }

        /// <summary>
        /// Public field holding the bubble count, starting bubbles and color weights that the
        /// wrapper properties below read through.
        /// </summary>
        public PlaceholderLevelData.LevelSettings levelSettings;

        public ColorRandomizer[] colorRandomizers { get; set; }

        /// <summary>
        /// Reads and writes go to levelSettings, so a set raises
        /// LevelSettings.BubbleCountChangedEvent, which OnBubbleCountChanged forwards.
        /// </summary>
        public int bubbleCount { get { return levelSettings.bubbleCount; } set { levelSettings.bubbleCount = value; } }
        /// <summary>
        /// Returns the live list, unlike colorWeights, so edits to it change the settings.
        /// </summary>
        public ObservedList<BubbleColorMask> startingBubbles { get { return levelSettings.startingBubbles; } }
        /// <summary>
        /// Returns a new array on each read, so replacing its elements does not change the stored
        /// list. Edit the ColorWeightPair objects or levelSettings.colorWeights instead.
        /// </summary>
        public ColorWeightPair[] colorWeights { get { return levelSettings.colorWeights.ToArray(); } }

        private int m_starScore1;
        /// <summary>
        /// Setting the same value is silent; for example, setting 500 twice raises
        /// StarScore1ChangedEvent only once.
        /// </summary>
        public int starScore1
        {
            get { return m_starScore1; }
            set
            {
                var prev = m_starScore1;
                m_starScore1 = value;

                if (prev != m_starScore1)
                {
                    if (StarScore1ChangedEvent != null)
                        StarScore1ChangedEvent(m_starScore1);
                }
            }
        }

        private int m_starScore2;
        public int starScore2
        {
            get { return m_starScore2; }
            set
            {
                var prev = m_starScore2;
                m_starScore2 = value;

                if (prev != m_starScore2)
                {
                    if (StarScore2ChangedEvent != null)
                        StarScore2ChangedEvent(m_starScore2);
                }
            }
        }

        private int m_starScore3;
        public int starScore3
        {
            get { return m_starScore3; }
            set
            {
                var prev = m_starScore3;
                m_starScore3 = value;

                if (prev != m_starScore3)
                {
                    if (StarScore3ChangedEvent != null)
                        StarScore3ChangedEvent(m_starScore3);
                }
            }
        }

        public PlaceholderLevelData()
        {
            levelSettings = new LevelSettings();

            // One randomizer for each RandomType from r1 to r15, each using RandomMethod.each.
            colorRandomizers = new ColorRandomizer[]
            {
                new ColorRandomizer(RandomType.r1, RandomMethod.each),
                new ColorRandomizer(RandomType.r2, RandomMethod.each),
                new ColorRandomizer(RandomType.r3, RandomMethod.each),
                new ColorRandomizer(RandomType.r4, RandomMethod.each),
                new ColorRandomizer(RandomType.r5, RandomMethod.each),
                new ColorRandomizer(RandomType.r6, RandomMethod.each),
                new ColorRandomizer(RandomType.r7, RandomMethod.each),
                new ColorRandomizer(RandomType.r8, RandomMethod.each),
                new ColorRandomizer(RandomType.r9, RandomMethod.each),
                new ColorRandomizer(RandomType.r10, RandomMethod.each),
                new ColorRandomizer(RandomType.r11, RandomMethod.each),
                new ColorRandomizer(RandomType.r12, RandomMethod.each),
                new ColorRandomizer(RandomType.r13, RandomMethod.each),
                new ColorRandomizer(RandomType.r14, RandomMethod.each),
                new ColorRandomizer(RandomType.r15, RandomMethod.each)
            };

            // Subscribed after levelSettings is built. If the public levelSettings field is later
            // replaced, the new object's count changes are not relayed.
            levelSettings.BubbleCountChangedEvent += OnBubbleCountChanged;
        }

        private void OnBubbleCountChanged(int bubbleCount)
        {
            if (BubbleCountChangedEvent != null)
                BubbleCountChangedEvent(bubbleCount);
        }

        ~PlaceholderLevelData()
        {
            levelSettings.BubbleCountChangedEvent -= OnBubbleCountChanged;
        }

        #region event

        public event Action<int> BubbleCountChangedEvent;
        public event Action<int> StarScore1ChangedEvent;
        public event Action<int> StarScore2ChangedEvent;
        public event Action<int> StarScore3ChangedEvent;

        #endregion event

        [Serializable]
        public class LevelSettings
        {
            private int m_bubbleCount;
            public ObservedList<BubbleColorMask> startingBubbles;
            public List<ColorWeightPair> colorWeights;

            public event Action<int> BubbleCountChangedEvent;
            public int bubbleCount
            {
                get
                {
                    return m_bubbleCount;
                }
                set
                {
                    var prev = m_bubbleCount;
                    m_bubbleCount = value;

                    if (prev != m_bubbleCount)
                    {
                        if (BubbleCountChangedEvent != null)
                            BubbleCountChangedEvent(m_bubbleCount);
                    }
                }
            }

            /// <summary>
            /// Adds one ColorWeightPair with weight 1 for every BubbleColorMask value, including
            /// random, and fills three starting slots with random.
            /// </summary>
            public LevelSettings()
            {
                colorWeights = new List<ColorWeightPair>();
                foreach (BubbleColorMask color in System.Enum.GetValues(typeof(BubbleColorMask)))
                {
                    colorWeights.Add(new ColorWeightPair(color, 1));
                }

                startingBubbles = new ObservedList<BubbleColorMask>();
                for (int i = 0; i < 3; i++)
                {
                    startingBubbles.Add(BubbleColorMask.random);
                }
            }
        }
    }

    /// <summary>
    /// Pairs a bubble color with a weight, raising a separate event when either one changes.
    /// </summary>
    [System.Serializable]
    public class ColorWeightPair
    {
        public event Action<BubbleColorMask> ColorChangedEvent;
        public event Action<float> WeightChangedEvent;

        private BubbleColorMask m_color;
        public BubbleColorMask color
        {
            get { return m_color; }
            set
            {
                var prev = m_color;
                m_color = value;

                if (prev != m_color)
                {
                    if (ColorChangedEvent != null)
                        ColorChangedEvent(m_color);
                }
            }
        }

        private float m_weight;
        public float weight
        {
            get { return m_weight; }
            set
            {
                var prev = m_weight;
                m_weight = value;

                // Uses exact float comparison, so any difference, however small, counts as a
                // change.
                if (prev != m_weight)
                {
                    if (WeightChangedEvent != null)
                        WeightChangedEvent(m_weight);
                }
            }
        }

        /// <summary>
        /// Assigning through the properties here cannot reach any handler, since none can be
        /// subscribed yet.
        /// </summary>
        public ColorWeightPair(BubbleColorMask color, float weight)
        {
            this.color = color;
            this.weight = weight;
        }
    }

    /// <summary>
    /// Serializable entry pairing an integer bubble type with a string of bubble data.
    /// </summary>
    [System.Serializable]
    public class BubbleTypeBubbleDataPair
    {
        public int bubbleType;
        public string bubbleData;
    }
}
