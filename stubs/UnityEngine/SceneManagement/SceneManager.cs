// Stand-in for the Unity engine: SceneManager, Scene and LoadSceneMode (scenes are builders the host registers).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Only Single exists here; Unity's LoadSceneMode also has Additive.
    /// </summary>
    public enum LoadSceneMode
    {
        Single = 0
    }

    internal sealed class SceneData
    {
        private static int s_nextHandle = 0;
        internal readonly string name;
        internal readonly int handle = ++s_nextHandle;
        internal SceneData(string name) => this.name = name;
    }

    /// <summary>
    /// Only name, handle and root objects are given here; Unity's Scene also has IsValid, isLoaded,
    /// path and buildIndex.
    /// </summary>
    public struct Scene
    {
        internal readonly SceneData m_data;
        internal Scene(SceneData data) => m_data = data;
        public string name => m_data?.name;
        public int handle => m_data is null ? 0 : m_data.handle;
        public GameObject[] GetRootGameObjects()
        {
            List<GameObject> roots = new List<GameObject>();
            if (m_data is null)
            {
                return roots.ToArray();
            }
            foreach (GameObject go in Engine.s_gameObjects)
            {
                if (!go.m_destroyed && !go.m_isAsset && go.m_transform.m_parent is null && ReferenceEquals(go.m_scene, m_data))
                {
                    roots.Add(go);
                }
            }
            return roots.ToArray();
        }

        public static bool operator ==(Scene a, Scene b) => ReferenceEquals(a.m_data, b.m_data);
        public static bool operator !=(Scene a, Scene b) => !ReferenceEquals(a.m_data, b.m_data);
        public override bool Equals(object other) => other is Scene s && s == this;
        public override int GetHashCode() => handle;
    }

    /// <summary>
    /// Scenes are builders the host registers with RegisterScene(name, build). Loading a scene runs its
    /// builder with that scene as the target of new GameObjects and with messages held back; then Awake and
    /// OnEnable go to the new objects, then sceneLoaded is raised (Start follows on the next frame).
    /// Single mode first destroys the objects of every loaded scene except DontDestroyOnLoad ones.
    /// LoadScene is immediate (the host calls it between frames). Before any load, objects go to a scene
    /// named "Untitled".
    /// </summary>
    public class SceneManager
    {
        private static readonly Dictionary<string, Action> s_builders = new Dictionary<string, Action>();
        private static readonly List<SceneData> s_loaded = new List<SceneData>();
        private static readonly List<AsyncOperation> s_operations = new List<AsyncOperation>();
        private static SceneData s_active;
        private static SceneData s_building;
        private static SceneData s_dontDestroy;
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static SceneData ActiveData
        {
            get
            {
                if (s_active is null)
                {
                    s_active = new SceneData("Untitled");
                    s_loaded.Add(s_active);
                }
                return s_active;
            }
        }

        internal static SceneData CreationScene => s_building ?? ActiveData;

        internal static SceneData DontDestroyScene
        {
            get
            {
                if (s_dontDestroy is null)
                {
                    s_dontDestroy = new SceneData("DontDestroyOnLoad");
                }
                return s_dontDestroy;
            }
        }

        /// <summary>Host-only: registers the builder that creates a scene's objects.</summary>
        public static void RegisterScene(string name, Action build) => s_builders[name] = build;

        public static Scene GetActiveScene() => new Scene(ActiveData);

        public static Scene GetSceneByName(string name)
        {
            foreach (SceneData sd in s_loaded)
            {
                if (sd.name == name)
                {
                    return new Scene(sd);
                }
            }
            return new Scene(null);
        }

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (!s_builders.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been registered");
                return;
            }
            DoLoad(sceneName, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (!s_builders.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been registered");
                return null;
            }
            AsyncOperation op = new AsyncOperation();
            op.m_finish = () => DoLoad(sceneName, mode);
            s_operations.Add(op);
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            SceneData sd = scene.m_data;
            if (sd is null || !s_loaded.Contains(sd) || s_loaded.Count < 2)
            {
                Debug.LogWarning("Scene to unload is invalid or the last loaded scene");
                return null;
            }
            AsyncOperation op = new AsyncOperation();
            op.m_finish = () => UnloadNow(sd);
            s_operations.Add(op);
            return op;
        }

        internal static void Tick()
        {
            foreach (AsyncOperation op in s_operations.ToArray())
            {
                if (op.Tick())
                {
                    s_operations.Remove(op);
                }
            }
        }

        private static void DoLoad(string name, LoadSceneMode mode)
        {
            SceneData sd = new SceneData(name);
            if (mode == LoadSceneMode.Single)
            {
                SceneData unused = ActiveData;
                foreach (SceneData old in s_loaded.ToArray())
                {
                    UnloadNow(old);
                }
            }
            s_loaded.Add(sd);
            if (mode == LoadSceneMode.Single)
            {
                s_active = sd;
            }
            SceneData previous = s_building;
            s_building = sd;
            Engine.s_suspend++;
            try
            {
                s_builders[name]();
            }
            catch (Exception e)
            {
                Engine.LogException(e);
            }
            finally
            {
                Engine.s_suspend--;
                s_building = previous;
            }
            Engine.WakeScene(sd);
            sceneLoaded?.Invoke(new Scene(sd), mode);
        }

        private static void UnloadNow(SceneData sd)
        {
            if (!s_loaded.Contains(sd))
            {
                return;
            }
            foreach (GameObject go in new Scene(sd).GetRootGameObjects())
            {
                Engine.DestroyNow(go);
            }
            Engine.s_gameObjects.RemoveAll(g => g.m_destroyed);
            s_loaded.Remove(sd);
            if (ReferenceEquals(s_active, sd))
            {
                s_active = s_loaded.Count > 0 ? s_loaded[0] : null;
            }
        }

        internal static void Reset()
        {
            s_builders.Clear();
            s_loaded.Clear();
            s_operations.Clear();
            s_active = null;
            s_building = null;
            s_dontDestroy = null;
            sceneLoaded = null;
        }
    }
}
