/*
 * Static entry point for scene changes: it lazily finds or creates the one LoadingScreenLoader and
 * forwards requests to it. Before loading a map or gameplay scene, it reports a loading start to
 * the analytics service. The loader's pre-load callback is relayed through the static
 * PreLoadLevelEvent, so callers can subscribe without holding a reference to the loader.
 */
using System;
using QuameVio;
using UnityEngine;
using UnityEngine.SceneManagement;

using QuameVio.BubbleShooter;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.BubbleShooter
{
    public class LoadingScreen
    {
        public const string WORLD_MAP_SCENE = "WorldMapNew";
        public const string CHALLENGE_MODE_MAP_SCENE = "WorldMapChallenge";
        public const string GAME_PLAY_SCENE = "Gameplay";
        public const string TITLE_SCENE = "Title";

        private const string path = "Loading/LoadingScreen";

        private static LoadingScreenLoader s_loader;

        public static System.Action PreLoadLevelEvent;

        private static System.Action lv;

        public static bool isLoading { get { return loader.isLoading; } }

        /// <summary>
        /// Looks in the scene first and instantiates the Resources prefab only when no loader
        /// exists. The pre-load relay is subscribed only on the instantiated path.
        /// </summary>
        private static LoadingScreenLoader loader
        {
            get
            {
                if (s_loader == null)
                {
                    s_loader = GameObject.FindObjectOfType<LoadingScreenLoader>();
                    if (s_loader == null)
                    {
                        var prefab = Resources.Load<LoadingScreenLoader>(path);
                        s_loader = GameObject.Instantiate(prefab);
                        if (s_loader == null)
                        {
                            Debug.LogError("Cannot find Loader object from the scene. Cannot find Loader from Resources folder: " + path);
                        }

                        s_loader.PreLoadLevelEvent += OnPreLevelLoad;
                    }
                }
                return s_loader;
            }
        }

        public static void LoadLevel(string levelName)
        {
            if (levelName == WORLD_MAP_SCENE || levelName == CHALLENGE_MODE_MAP_SCENE)
            {
                MBSingleton<BaseServiceLoader>.Get.GetService<PacManAnalyticsService>().MapLoadingStart();
            }

            if (levelName == GAME_PLAY_SCENE && MBSingleton<BaseServiceLoader>.Exists)
            {
                MBSingleton<BaseServiceLoader>.Get.GetService<PacManAnalyticsService>().InGameLoadingStart();
            }

            loader.LoadLevel(levelName);
        }

        /// <summary>
        /// Each call advances the loader's blank-scene step counter by at most one step.
        /// </summary>
        public static void CallUpdateFromBlankScene()
        {
            loader.UpdateFromBlankScene();
        }

        static void OnPreLevelLoad()
        {
            if (PreLoadLevelEvent != null)
                PreLoadLevelEvent.Invoke();
        }
    }
}
