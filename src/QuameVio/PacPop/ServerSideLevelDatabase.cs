/*
 * Answers level and world questions from the server game config, which every member except the
 * fixed challenge-map settings fetches afresh through the PacMan service loader on each call.
 * Worlds are equal blocks of levels. The block size is levelCount divided by WorldCount with
 * integer division, and a world index is the level index divided by that size. World settings come
 * from the config's WorldDatabase array.
 */
using UnityEngine;
using QuameVio.ServerService;

namespace QuameVio.PacPop
{
    public class ServerSideLevelDatabase : IService
    {
        public class WorldSettings
        {
            public string musicName;
            public string backgroundName;
            public string mapBundleName;
        }

        public static WorldSettings CreateWorldSettings(string musicFile, string backgroundFile, string mapBundleName)
        {
            return new WorldSettings()
            {
                musicName = musicFile,
                backgroundName = backgroundFile,
                mapBundleName = mapBundleName
            };
        }

        public int levelCount
        {
            get
            {
                PacManGameConfigData serverGameData = Utils.MBSingleton<BaseServiceLoader>.Get.GetAs<PacManServiceLoader>().SafelyGetServerGameData();
                return serverGameData.NumberOfLevels;
            }
        }

        public WorldSettings GetWorldDataForLevel(int levelIndex)
        {
            PacManGameConfigData serverGameData = Utils.MBSingleton<BaseServiceLoader>.Get.GetAs<PacManServiceLoader>().SafelyGetServerGameData();

            // Example: 100 levels over 5 worlds gives 20 per world, so level 45 maps to world 2.
            // With 101 levels, level 100 maps to world 5, which fails the range check and returns
            // null. If WorldCount is zero or exceeds levelCount, the divisor is zero and the
            // division throws DivideByZeroException.
            int worldIndex = levelIndex / (levelCount / WorldCount());
            if (worldIndex >= 0 && worldIndex < WorldCount())
            {
                return serverGameData.WorldDatabase[worldIndex];
            }
            return null;
        }

        /// <summary>
        /// Returns a new object with the same fixed challenge background and music and an empty map
        /// bundle name on every call.
        /// </summary>
        public WorldSettings GetWorldDataForChallengeLevel(int levelIndex)
        {
            // These settings are fixed for the challenge map.
            return new WorldSettings()
            {
                backgroundName = "PacMan_BKG_Challenge.png",
                musicName = "Challenge_Map.mp3",
                mapBundleName = string.Empty
            };
        }

        public int WorldCount()
        {
            PacManGameConfigData serverGameData = Utils.MBSingleton<BaseServiceLoader>.Get.GetAs<PacManServiceLoader>().SafelyGetServerGameData();
            return serverGameData.NumberOfWorlds;
        }

        /// <summary>
        /// Gets the index of the world.
        /// </summary>
        /// <returns>The world index.</returns>
        /// <param name="levelIndex">Level index.</param>
        /// <param name="levelsPerWorld">Number of levels per world. If not specified, it's devided in <seealso cref="WorldCount"/> equal parts.</param>
        public int GetWorldIndex(int levelIndex, int? levelsPerWorld = null)
        {
            // Without levelsPerWorld this uses the same equal split as GetWorldDataForLevel.
            // Unlike GetWorldData, the result is not range-checked against WorldCount.
            if (levelsPerWorld == null)
            {
                return levelIndex / (levelCount / WorldCount());
            }
            return levelIndex / (int)levelsPerWorld;
        }

        public WorldSettings GetWorldData(int worldIndex)
        {
            PacManGameConfigData serverGameData = Utils.MBSingleton<BaseServiceLoader>.Get.GetAs<PacManServiceLoader>().SafelyGetServerGameData();
            if (worldIndex >= 0 && worldIndex < WorldCount())
            {
                return serverGameData.WorldDatabase[worldIndex];
            }
            return null;
        }
    }
}
