/*
 * Serves an asset that holds a total level count and per-world music and background names. It maps
 * a level index to its world by splitting the levels evenly across the configured worlds.
 */
using System.Collections.Generic;
using FullInspector;
using QuameVio.UTH;
using UnityEngine;

namespace QuameVio.PacPop
{
    public class LocalLevelDatabase : BaseScriptableObject
    {
        [SerializeField]
        private int m_levelCount;

        [SerializeField]
        private List<WorldSettings> worldSettings;

        public int levelCount
        {
            get { return m_levelCount; }
        }

        /// <summary>
        /// Levels per world is levelCount / worldSettings.Count using integer division. For
        /// example, 280 levels over 14 worlds gives 20, so level 45 maps to world 2. A result
        /// outside the list returns null, and a quotient of zero throws a divide-by-zero exception.
        /// </summary>
        public WorldSettings GetWorldDataForLevel(int levelIndex)
        {
            int currentWorld = levelIndex / (levelCount / worldSettings.Count);

            if (currentWorld >= 0
                && currentWorld < worldSettings.Count)
            {
                return worldSettings[currentWorld];
            }

            return null;
        }

        public int WorldCount()
        {
            return worldSettings.Count;
        }

        /// <summary>
        /// A supplied levelsPerWorld bypasses the settings list entirely, and the result is not
        /// range-checked. For example, level 45 with 20 per world gives 2.
        /// </summary>
        public int GetWorldIndex(int levelIndex, int? levelsPerWorld = null)
        {
            if (levelsPerWorld == null)
                return levelIndex / (levelCount / worldSettings.Count);

            return levelIndex / levelsPerWorld.Value;
        }

        public WorldSettings GetWorldData(int worldIndex)
        {
            if (worldIndex >= 0
                && worldIndex < worldSettings.Count)
            {
                return worldSettings[worldIndex];
            }

            return null;
        }

        [System.Serializable]
        public class WorldSettings
        {
            public string musicName;

            public string backgroundName;
        }
    }
}
