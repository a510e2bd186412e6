/*
 * Runs scene transitions as a persistent singleton. LoadLevel plays a popup intro, then either
 * reloads gameplay directly or routes through a scene named Blank. While in Blank, each
 * UpdateFromBlankScene call advances one ELoadingSteps step: clearing the pool, unloading the
 * previous scene, unloading assets, collecting garbage, raising the pre-load event, and finally
 * loading the target with a progress slider. FinishLoading plays the popup outro and clears
 * isLoading, which also toggles the UI blocker. The static scene names and step counter are shared
 * between these coroutines, so only one load may run at a time.
 */
using System.Collections;
using QuameVio;
using QuameVio.PacPop;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using scene = UnityEngine.SceneManagement.Scene;

namespace QuameVio.BubbleShooter
{
    public class LoadingScreenLoader : MonoBehaviour
    {
        /// <summary>
        /// Values start at 1 so that the counter, reset to 0, matches eCleanUpPool after its first
        /// increment.
        /// </summary>
        protected enum ELoadingSteps
        {
            eCleanUpPool = 1,
            eUnloadScene,
            eWaitToUnloadScene,
            eUnloadAssets,
            eCallGC,
            ePreloadEvent,
            eLoadScene
        }

        public static string m_prevScene = string.Empty;
        static string m_newScene = string.Empty;

        /// <summary>
        /// Holds the current blank-scene step; both UpdateFromBlankScene and the unload coroutine
        /// increment it.
        /// </summary>
        static int m_frameCounter;

        public static void Log(string sLog)
        {
        }

        static LoadingScreenLoader instance;

        public System.Action PreLoadLevelEvent;

        private bool m_isLoading;
        public bool isLoading
        {
            get
            {
                return m_isLoading;
            }
            private set
            {
                m_isLoading = value;
                uiBlocker.enabled = m_isLoading;
            }
        }

        [SerializeField] AnimatorPopup popup;
        [SerializeField] GraphicRaycaster uiBlocker;
        [SerializeField] Slider m_slider;

        bool locked = false;

        void Awake()
        {
            // A second loader destroys itself, so the first one, which is kept across scenes,
            // stays the only instance.
            if (instance != null)
            {
                Destroy(gameObject);
                return;
            }
            m_slider.value = 0f;
            instance = this;
            DontDestroyOnLoad(gameObject);
        }

        float m_startTime;
        float m_endTime;

        public void LoadLevel(string levelName)
        {
            Log("poppac: LoadLevel " + levelName);

            if (isLoading)
            {
                Debug.LogWarning("You cannot load multiple levels simultaneously. YOU ARE DOING IT WRONG.");
                return;
            }

            m_slider.value = 0f;

            Application.backgroundLoadingPriority = ThreadPriority.Normal;

            Log("poppac: StartCoroutine LoadLevel");
            // StartCoroutine runs the coroutine synchronously up to its first yield, so isLoading
            // is already true when this call returns.
            StartCoroutine(LoadLevelCoroutine(levelName));
        }

        IEnumerator LoadLevelCoroutine(string levelName)
        {
            m_slider.value = 0f;

            var prevTimeSinceStartup = Time.realtimeSinceStartup;
            isLoading = true;
            locked = true;
            popup.IntroEndEvent += OnTransitionInEnded;
            popup.isOn = true;

            Log("poppac: Coroutine LoadLevel 1 - ");
            var timer = 0f;
            WaitForEndOfFrame endOfFrameWait = new WaitForEndOfFrame();
            // Waits for the popup intro to end, but for at most about half a second of frame time,
            // so a missing IntroEndEvent cannot hold up loading.
            while (locked && timer < 0.5f)
            {
                yield return endOfFrameWait;
                timer += Time.deltaTime;
            }

            Log("poppac: Coroutine LoadLevel 2 - ");
            yield return endOfFrameWait;

            // A gameplay reload skips the blank scene and its ePreloadEvent step, so only it
            // raises the event here.
            if (PreLoadLevelEvent != null && levelName == LoadingScreen.GAME_PLAY_SCENE && SceneManager.GetActiveScene().name == levelName)
            {
                Log("poppac: Coroutine LoadLevel 3 - ");
                PreLoadLevelEvent.Invoke();
            }

            Log("poppac: Coroutine LoadLevel 4 - ");

            // Recorded before any scene change, so the blank-scene steps know which scene to
            // unload and which one to load.
            m_prevScene = SceneManager.GetActiveScene().name;
            m_newScene = levelName;
            m_frameCounter = 0;

            Log("poppac: Coroutine LoadLevel 5 - " + m_prevScene + "/" + levelName);

            StartCoroutine(CRLoadSceneAsync());
        }

        IEnumerator CRLoadSceneAsync()
        {
            WaitForEndOfFrame endOfFrameWait = new WaitForEndOfFrame();
            yield return endOfFrameWait;

            //For preloading last used gameplay scene
            if (m_prevScene == m_newScene && m_newScene == LoadingScreen.GAME_PLAY_SCENE)
            {
                Log("poppac: Coroutine LoadLevel 6 - ");
                m_slider.value = 1f;
                // Subscribed before the load starts, so FinishLoading runs from sceneLoaded. This
                // path never enters Blank, so the step counter goes unused.
                SceneManager.sceneLoaded += HandleSceneLoadedEvent;
                AsyncOperation tempOperation = SceneManager.LoadSceneAsync(LoadingScreen.GAME_PLAY_SCENE);
                yield return endOfFrameWait;

                while (!tempOperation.isDone)
                {
                    yield return endOfFrameWait;
                }

                Log("poppac: Coroutine LoadLevel 6 - E");
            }
            else
            {
                Log("poppac: Coroutine LoadLevel 7 - ");
                // Loading Blank replaces the active scene, and the rest of the work then happens
                // in the UpdateFromBlankScene steps.
                AsyncOperation tempOperation = SceneManager.LoadSceneAsync("Blank");
                yield return endOfFrameWait;

                while (!tempOperation.isDone)
                {
                    yield return endOfFrameWait;
                }

                Log("poppac: Coroutine LoadLevel 7 - E");
            }
        }

        public void UpdateFromBlankScene()
        {
            Log("poppac: UpdateFromBlankScene - O " + m_frameCounter);
            // At eUnloadScene, calls wait for the unload coroutine to bump the counter; at
            // eLoadScene, the sequence is finished and further calls do nothing. For example,
            // counter 1 goes to 2 and starts the unload. Calls at 2 return until the unload
            // finishes and sets 3. The next call then makes 4 and unloads assets, so
            // eWaitToUnloadScene never runs a case of its own.
            if (m_frameCounter == (int)ELoadingSteps.eUnloadScene || m_frameCounter == (int)ELoadingSteps.eLoadScene)
            {
                return;
            }

            m_frameCounter++;
            Log("poppac: UpdateFromBlankScene - S " + m_frameCounter);

            switch ((ELoadingSteps)m_frameCounter)
            {
                case ELoadingSteps.eCleanUpPool:
                    PoolManager.CleanUpPool();
                    break;
                case ELoadingSteps.eUnloadScene:
                    StartCoroutine(CRUnloadSceneAsyncAndUpdate(m_prevScene));
                    break;
                case ELoadingSteps.eUnloadAssets:
                    Resources.UnloadUnusedAssets();
                    break;
                case ELoadingSteps.eCallGC:
                    System.GC.Collect();
                    break;
                case ELoadingSteps.ePreloadEvent:
                    if (PreLoadLevelEvent != null)
                        PreLoadLevelEvent.Invoke();
                    break;
                case ELoadingSteps.eLoadScene:
                    StartCoroutine(LoadSceneWithProgress(m_newScene));
                    break;
            }
            Log("poppac: UpdateFromBlankScene - E " + m_frameCounter);
        }

        protected IEnumerator CRUnloadSceneAsyncAndUpdate(string sSceneName)
        {
            WaitForEndOfFrame endOfFrameWait = new WaitForEndOfFrame();
            AsyncOperation tempOperation = null;

            yield return endOfFrameWait;

            try
            {
                // Any exception is swallowed and the counter still advances, so a failed unload
                // does not halt the step sequence.
                tempOperation = SceneManager.UnloadSceneAsync(sSceneName);
            }
            catch (System.Exception e)
            {
                tempOperation = null;
                Log("poppac: UpdateFromBlankScene - E " + e.Message);
            }

            if (tempOperation != null)
            {
                while (!tempOperation.isDone)
                {
                    yield return endOfFrameWait;
                }
            }
            m_frameCounter++;
        }

        IEnumerator LoadSceneWithProgress(string sceneName)
        {
            WaitForEndOfFrame endOfFrameWait = new WaitForEndOfFrame();

            yield return endOfFrameWait;

            AsyncOperation tempOperation = SceneManager.LoadSceneAsync(sceneName);

            m_slider.value = 0f;
            yield return endOfFrameWait;

            while (!tempOperation.isDone)
            {
                float curValue = tempOperation.progress;
                // Progress only ever raises the slider, never lowers it, so the bar does not jump
                // backward.
                if (curValue >= m_slider.value)
                {
                    m_slider.value = curValue;
                }
                yield return endOfFrameWait;
            }

            m_slider.value = 1f;
            yield return FinishLoading();
        }

        void HandleSceneLoadedEvent(scene scene, LoadSceneMode loadMode)
        {
            // Unsubscribes first, so the handler runs once per reload even if more scenes load
            // later.
            SceneManager.sceneLoaded -= HandleSceneLoadedEvent;
            StartCoroutine(FinishLoading());
        }

        IEnumerator FinishLoading()
        {
            WaitForEndOfFrame endOfFrameWait = new WaitForEndOfFrame();

            // Map scenes stay covered by the popup until MapLoader reports that its worlds are
            // loaded.
            if (m_newScene == LoadingScreen.WORLD_MAP_SCENE || m_newScene == LoadingScreen.CHALLENGE_MODE_MAP_SCENE)
            {
                while (MapLoader.isLoadingWorlds)
                {
                    yield return endOfFrameWait;
                }
            }

            locked = true;
            popup.OutroEndEvent += OnTransitionOutEnded;
            popup.isOn = false;

            var timer = 0f;
            // Uses the same half-second cap as the intro wait.
            while (locked && timer < 0.5f)
            {
                yield return endOfFrameWait;
                timer += Time.deltaTime;
            }
            yield return endOfFrameWait;

            // Restores the low background loading priority that LoadLevel raised to Normal.
            Application.backgroundLoadingPriority = ThreadPriority.Low;
            isLoading = false;
        }

        void OnTransitionInEnded(IPopup obj)
        {
            popup.IntroEndEvent -= OnTransitionInEnded;
            locked = false;

            m_startTime = Time.time;
        }

        void OnTransitionOutEnded(IPopup obj)
        {
            m_slider.value = 0f;

            popup.OutroEndEvent -= OnTransitionOutEnded;
            locked = false;

            m_endTime = Time.time;

            // Spans from the end of the intro to the end of the outro, measured in scaled game
            // time.
            var laodTime = m_endTime - m_startTime;
            QuameVioLogger.Log("scene load time: " + laodTime);
        }

    }
}
