/*
 * Loads level data for the normal and challenge levels into static lists. It mixes files from a
 * dynamic level service, bundled Resources defaults and per-level server overrides. All state is
 * static; the MonoBehaviour exists only to run the fetch coroutines and to persist across scene
 * loads. Normal levels are fetched from the next level to play onward, and a second coroutine
 * fills the earlier ones. Entries arrive one per frame, so list slots stay null until their
 * coroutine reaches them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using QuameVio.BubbleShooter;
using QuameVio;
using QuameVio.ServerService;

namespace QuameVio.PacPop
{
    public class LevelDataSingleton : MonoBehaviour
    {
        private static readonly string CHALLENGE_LEVEL_PREFIX = "level_challenge_";
        /// <summary>
        /// The level index is zero-based but the file number is one-based. For example, index 0
        /// with challengeId "7" gives "level_challenge_7_1".
        /// </summary>
        public static string GetChallengeLevelName( int levelIndex, string challengeId )
        {
            return CHALLENGE_LEVEL_PREFIX + challengeId + "_" + (levelIndex + 1);
        }

        private static LevelDataSingleton s_instance;
        /// <summary>
        /// Pre-filled with 14 × 20 = 280 null slots so FetchLevels can write by index in any order.
        /// </summary>
        private static List<PacPopLevelData> m_levelInfoList;
        /// <summary>
        /// Replaced with a new empty list at the start of each challenge fetch, so list position
        /// equals challenge level index.
        /// </summary>
        private static List<PacPopLevelData> m_challengeLevelInfoList;

        private static int m_worldCount = 14;
        private static int m_levelsPerWorld = 20;
        private static int m_challengeLevelCount = 10;

        /// <summary>
        /// Makes the setup in CreateInstance run only once per run of the app.
        /// </summary>
        private static bool m_firstTime = true;
        private static SaveService m_saveService;
        private static IDynamicLevelService m_dynamicLevelService;

        /// <summary>
        /// These two handles let a later fetch stop the earlier coroutine for the same range before
        /// starting a new one, so two runs never fill the same slots at once.
        /// </summary>
        private static IEnumerator m_currentToHighestCoroutine;
        private static IEnumerator m_firstToCurrentCoroutine;

        /// <summary>
        /// Set true only by a fetch of more than one level; FetchCurrentLevel leaves it as it was.
        /// </summary>
        private static bool m_hasLevels = false;

        public static LevelDataSingleton Instance
        {
            get
            {
                // On the first call, CreateInstance's AddComponent runs the new component's Awake
                // at once. That Awake finds no instance, gets an early return from CreateInstance,
                // and assigns itself, so this getter returns the new component.
                if (s_instance == null)
                {
                    CreateInstance();
                }

                return s_instance;
            }
        }

        public static List<PacPopLevelData> levelInfoList
        {
            get { return m_levelInfoList; }
        }

        public static List<PacPopLevelData> challengeLevelInfoList
        {
            get { return m_challengeLevelInfoList; }
        }

        public static bool hasLevels
        {
            get { return m_hasLevels; }
        }

        void Awake()
        {
            // A later duplicate destroys only its own component, not the GameObject it sits on.
            if (s_instance != null)
            {
                Destroy(this);
                return;
            }

            CreateInstance();
            s_instance = this;
        }

        void OnDestroy()
        {
            if (s_instance == this)
            {
                s_instance = null;
            }
        }

        /// <summary>
        /// Resolves the save service and the dynamic level service once, and keeps the new object
        /// across scene loads.
        /// </summary>
        static void CreateInstance()
        {
            if (m_firstTime == false)
                return;

            m_firstTime = false;

            var selfObject = new GameObject("LevelDataSingleton");
            selfObject.AddComponent<LevelDataSingleton>();

            m_saveService = FindObjectOfType<SaveService>();
            m_dynamicLevelService = Utils.MBSingleton<BaseServiceLoader>.Get.GetService<IDynamicLevelService>();

            m_levelInfoList = new List<PacPopLevelData>();

            for (int index = 0; index < m_worldCount * m_levelsPerWorld; ++index)
            {
                m_levelInfoList.Add(null);
            }

            DontDestroyOnLoad(selfObject);
        }

        /// <summary>
        /// Fetches all 280 normal slots, then starts a full rebuild of the challenge list on the
        /// instance.
        /// </summary>
        public static void FetchAllLevelData()
        {
            FetchLevelData(m_worldCount * m_levelsPerWorld);

            Instance.StartCoroutine(FetchChallengeLevelData());
        }

        /// <summary>
        /// Fetches only the next level to play, plus every earlier level once the player has
        /// progressed.
        /// </summary>
        public static void FetchCurrentLevel()
        {
            FetchLevelData(1);
        }

        /// <summary>
        /// Loads levelsToFetch levels from the next level to play first, then fills the earlier
        /// levels in a second coroutine.
        /// </summary>
        static void FetchLevelData(int levelsToFetch)
        {
            // currentLevel stays 0 when there is no save service, so the fetch then starts at the
            // first level.
            var currentLevel = 0;

            if( levelsToFetch > 1)
            {
                m_hasLevels = true;
            }

            if (m_saveService != null)
            {
                // The next level to play. For example, a highest completed index of 4 gives 5.
                currentLevel = m_saveService.playerData.highestLevelCompletedIndex + 1;
            }

            if (m_currentToHighestCoroutine != null)
            {
                Instance.StopCoroutine(m_currentToHighestCoroutine);
                m_currentToHighestCoroutine = null;
            }

            // The end is capped at 280. With currentLevel 5, a full fetch loads 5 up to but not
            // including 280, and FetchCurrentLevel loads only slot 5. If every level is complete,
            // currentLevel is 280, this range is empty, and the first-to-current pass fills all
            // slots.
            m_currentToHighestCoroutine = FetchLevels(currentLevel, Mathf.Min(currentLevel + levelsToFetch, m_worldCount * m_levelsPerWorld));
            Instance.StartCoroutine(m_currentToHighestCoroutine);

            if( currentLevel > 0)
            {
                // Fetch first to current if user has played before,
                // otherwise currentLevel will be 0 and this will not be needed.
                if (m_firstToCurrentCoroutine != null)
                {
                    Instance.StopCoroutine(m_firstToCurrentCoroutine);
                    m_firstToCurrentCoroutine = null;
                }
                m_firstToCurrentCoroutine = FetchLevels(0, currentLevel);
                Instance.StartCoroutine(m_firstToCurrentCoroutine);
            }
        }

        /// <summary>
        /// Fills slots from startIndex up to but not including lastIndex, one per frame. A
        /// downloaded file is used when it loads non-null; otherwise "level_N" is loaded from
        /// Resources, with N one-based. Server overrides then apply only where meaningful. Counts
        /// and star scores are taken only when positive, SuperType only when non-empty, and the
        /// fill rate (stored in SuperChompMatchCount) only when zero or more. Zero or negative
        /// server values keep the file's value.
        /// </summary>
        static IEnumerator FetchLevels( int startIndex, int lastIndex)
        {
            var startTime = Time.time;
            var firstIndex = startIndex;
            QuameVioLogger.Log("Start fetching levels " + startIndex + " to " + lastIndex);
            while (startIndex < lastIndex)
            {
                var loadDefault = true;

                PacPopLevelData tempLevelData = null;

                if (m_dynamicLevelService != null && m_dynamicLevelService.HasDynamicLevelDownload(startIndex))
                {
                    // Load dynamic level file
                    tempLevelData =
                        LocalLevelLoader.LoadFromFile<PacPopLevelData>(
                            m_dynamicLevelService.GetDynamicLevelDownloadPath(startIndex));
                    if (tempLevelData != null)
                    {
                        loadDefault = false;
                    }
                }

                if (loadDefault)
                {
                    // Load default
				    tempLevelData = LocalLevelLoader.LoadFromResources<PacPopLevelData>("level_" + (startIndex + 1), "PlaceholderLevelData/");
                }

                // Fetch server service data for this level.
                if (m_dynamicLevelService != null && m_dynamicLevelService.HasDynamicLevelData(startIndex))
                {
                    var dynamicLevelData = m_dynamicLevelService.GetDynamicLevelData(startIndex);

                    if (dynamicLevelData.BubbleCount > 0)
                    {
                        tempLevelData.bubbleCount = dynamicLevelData.BubbleCount;
                    }

                    if (dynamicLevelData.BubbleSegmentAddition > 0)
                    {
                        tempLevelData.SegmentBubbleAdditions = dynamicLevelData.BubbleSegmentAddition;
                    }

                    if (dynamicLevelData.Star1Value > 0)
                    {
                        tempLevelData.starScore1 = dynamicLevelData.Star1Value;
                    }

                    if (dynamicLevelData.Star2Value > 0)
                    {
                        tempLevelData.starScore2 = dynamicLevelData.Star2Value;
                    }

                    if (dynamicLevelData.Star3Value > 0)
                    {
                        tempLevelData.starScore3 = dynamicLevelData.Star3Value;
                    }

                    if (string.IsNullOrEmpty(dynamicLevelData.SuperType) == false)
                    {
                        tempLevelData.SuperType = dynamicLevelData.SuperType;
                    }

                    if (dynamicLevelData.SuperFillRate >= 0.0f)
                    {
                        tempLevelData.SuperChompMatchCount = dynamicLevelData.SuperFillRate;
                    }
                }

                // Writes into the pre-filled slot rather than appending, so the two fetch ranges
                // can run side by side without moving indexes.
                m_levelInfoList[startIndex] = tempLevelData;

                startIndex += 1;

                yield return null;
            }

            var deltaTime = Time.time - startTime;

            QuameVioLogger.Log("Done loading normal levels " + firstIndex + " to " + lastIndex + " in: " + deltaTime);
        }

        /// <summary>
        /// Looks up the save service again and stops with a warning if there is none, leaving any
        /// existing list untouched. The player's currentEventNumber picks the downloaded and
        /// Resources files. An entry is appended for every index, even when loading returned null.
        /// </summary>
        static IEnumerator FetchChallengeLevelData()
        {
            m_saveService = FindObjectOfType<SaveService>();

            if (m_saveService == null)
            {
                QuameVioLogger.LogWarning("No save service!");
                yield break;
            }

            var startTime = Time.time;
            var levelIndex = 0;

            m_challengeLevelInfoList = new List<PacPopLevelData>();

            while (levelIndex < m_challengeLevelCount)
            {
                PacPopLevelData tempLevelData = null;
                var loadDefault = true;

                if (m_dynamicLevelService != null && m_dynamicLevelService.HasDynamicChallengeLevelDownload(levelIndex, m_saveService.playerData.currentEventNumber))
                {
                    // Load dynamic level file
                    var fileLocation =
                        m_dynamicLevelService.GetDynamicChallengeLevelDownloadPath(levelIndex,
                            m_saveService.playerData.currentEventNumber);
                    if (string.IsNullOrEmpty(fileLocation) == false)
                    {
                        tempLevelData =
                            LocalLevelLoader.LoadFromFile<PacPopLevelData>(fileLocation);
                        if (tempLevelData != null)
                        {
                            loadDefault = false;
                        }
                    }
                    else
                    {
                        QuameVioLogger.LogWarning("Failed to find local path: " + fileLocation + " for files or files are from different event: " + m_saveService.playerData.currentEventNumber);

                        // Fall back
                        tempLevelData = LocalLevelLoader.LoadFromResources<PacPopLevelData>(GetChallengeLevelName(levelIndex, m_saveService.playerData.currentEventNumber), "PlaceholderLevelData/");
                    }
                }

                if (loadDefault)
                {
                    // Load default
                    tempLevelData = LocalLevelLoader.LoadFromResources<PacPopLevelData>(GetChallengeLevelName(levelIndex, m_saveService.playerData.currentEventNumber),
                        "PlaceholderLevelData/");
                }

                // Fetch server service data for this level.
                if (m_dynamicLevelService != null && m_dynamicLevelService.HasDynamicChallengeLevelData(levelIndex))
                {
                    var dynamicLevelData = m_dynamicLevelService.GetDynamicChallengeLevelData(levelIndex);

                    if (dynamicLevelData.BubbleCount > 0)
                    {
                        tempLevelData.bubbleCount = dynamicLevelData.BubbleCount;
                    }

                    if (dynamicLevelData.BubbleSegmentAddition > 0)
                    {
                        tempLevelData.SegmentBubbleAdditions = dynamicLevelData.BubbleSegmentAddition;
                    }

                    if (dynamicLevelData.Star1Value > 0)
                    {
                        tempLevelData.starScore1 = dynamicLevelData.Star1Value;
                    }

                    if (dynamicLevelData.Star2Value > 0)
                    {
                        tempLevelData.starScore2 = dynamicLevelData.Star2Value;
                    }

                    if (dynamicLevelData.Star3Value > 0)
                    {
                        tempLevelData.starScore3 = dynamicLevelData.Star3Value;
                    }

                    if (string.IsNullOrEmpty(dynamicLevelData.SuperType) == false)
                    {
                        tempLevelData.SuperType = dynamicLevelData.SuperType;
                    }

                    if (dynamicLevelData.SuperFillRate >= 0.0f)
                    {
                        tempLevelData.SuperChompMatchCount = dynamicLevelData.SuperFillRate;
                    }
                }

                m_challengeLevelInfoList.Add(tempLevelData);

                levelIndex += 1;

                yield return null;
            }

            var deltaTime = Time.time - startTime;

            QuameVioLogger.Log("Done loading challenge levels in: " + deltaTime);
        }
    }
}
