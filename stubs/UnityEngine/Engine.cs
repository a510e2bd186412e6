// Stand-in for the Unity engine: Engine, the host-only frame loop (RunFrame, Reset) and the object registry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Host-only. RunFrame(deltaTime) plays one Unity frame:
    /// time and input advance; pending scene operations progress; Start for behaviours that have not
    /// started; FixedUpdate (once); Update; coroutines resumed (null, WaitForSeconds, nested routines,
    /// AsyncOperation); LateUpdate; 2D trigger enter/stay/exit; OnGUI; WaitForEndOfFrame coroutines;
    /// then the objects destroyed during the frame go (OnDisable/OnDestroy). Reset() forgets everything.
    /// Exceptions thrown by messages and coroutines are logged ("Error: ...") and kept in Engine.exceptions.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> s_gameObjects = new List<GameObject>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        internal static readonly List<Object> s_pendingDestroy = new List<Object>();
        internal static bool s_inFrame;
        internal static bool s_inEndOfFrame;
        internal static int s_suspend;
        private static readonly Dictionary<(Type, string, int), MethodInfo> s_methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Exceptions thrown by messages and coroutines (they are also logged).</summary>
        public static readonly List<Exception> exceptions = new List<Exception>();

        public static void RunFrame(float deltaTime)
        {
            if (s_inFrame)
            {
                throw new InvalidOperationException("Engine.RunFrame called from inside a frame");
            }
            s_inFrame = true;
            try
            {
                Time.Advance(deltaTime);
                Input.BeginFrame();
                SceneManager.Tick();
                foreach (MonoBehaviour mb in LiveBehaviours())
                {
                    if (!mb.m_started && mb.m_enabledSent && !mb.m_destroyed)
                    {
                        mb.m_started = true;
                        Call(mb, "Start");
                    }
                }
                // FixedUpdate runs exactly once per RunFrame here, whatever the deltaTime, whereas
                // Unity runs it zero or more times per frame to keep pace with its fixed timestep.
                CallAll("FixedUpdate");
                CallAll("Update");
                ResumeCoroutines(false);
                CallAll("LateUpdate");
                // Trigger messages are sent after LateUpdate here, whereas Unity sends them during
                // its physics step, right after FixedUpdate.
                Physics2D.UpdateTriggers();
                GUI.BeginFrame();
                // OnGUI is called once per frame here, whereas Unity calls it at least twice per
                // frame, once for layout and once for repaint, plus once for each input event.
                foreach (MonoBehaviour mb in LiveBehaviours())
                {
                    if (mb.m_enabledSent && !mb.m_destroyed)
                    {
                        Call(mb, "OnGUI");
                    }
                }
                GUI.EndFrame();
                s_inEndOfFrame = true;
                ResumeCoroutines(true);
                s_inEndOfFrame = false;
                ProcessDestroys();
                Input.EndFrame();
            }
            finally
            {
                s_inFrame = false;
                s_inEndOfFrame = false;
            }
        }

        /// <summary>Host-only: forgets every scene, object, coroutine, time, input and registry.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_gameObjects)
            {
                go.m_destroyed = true;
                foreach (Component c in go.m_components)
                {
                    c.m_destroyed = true;
                }
            }
            foreach (Coroutine c in s_coroutines)
            {
                c.m_done = true;
            }
            s_gameObjects.Clear();
            s_coroutines.Clear();
            s_pendingDestroy.Clear();
            s_inFrame = false;
            s_inEndOfFrame = false;
            s_suspend = 0;
            exceptions.Clear();
            Time.Reset();
            Input.Reset();
            GUI.Reset();
            Random.Reset();
            Application.Reset();
            Physics2D.Reset();
            SceneManager.Reset();
            Resources.Reset();
            PlayerPrefs.ForgetCache();
        }

        internal static void RegisterGameObject(GameObject go)
        {
            s_gameObjects.Add(go);
        }

        internal static void LogException(Exception e)
        {
            exceptions.Add(e);
            Console.WriteLine("Error: " + e);
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            (Type, string, int) key = (type, name, argc);
            if (s_methods.TryGetValue(key, out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; !(t is null) && t != typeof(MonoBehaviour) && found is null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argc)
                    {
                        found = m;
                        break;
                    }
                }
            }
            s_methods[key] = found;
            return found;
        }

        internal static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 0);
            if (!(m is null))
            {
                Invoke(mb, m, null);
            }
        }

        internal static void Call(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 1);
            if (!(m is null))
            {
                Invoke(mb, m, new[] { arg });
            }
        }

        private static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                // Any message that returns an IEnumerator is started as a coroutine here, Awake
                // and Update included, whereas Unity does this only for some messages, such as
                // Start.
                object r = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
                if (r is IEnumerator routine && !mb.m_destroyed && mb.gameObject.IsLive)
                {
                    mb.StartCoroutine(routine);
                }
            }
            catch (Exception e)
            {
                LogException(e);
            }
        }

        internal static bool SendMessageTo(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 1);
            if (!(m is null) && (value is null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
            {
                Invoke(mb, m, new[] { value });
                return true;
            }
            m = FindMethod(mb.GetType(), name, 0);
            if (!(m is null))
            {
                Invoke(mb, m, null);
                return true;
            }
            return false;
        }

        private static void CallAll(string name)
        {
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (mb.m_started && mb.m_enabledSent && !mb.m_destroyed)
                {
                    Call(mb, name);
                }
            }
        }

        /// <summary>A snapshot of the enabled behaviours on live objects.</summary>
        internal static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in s_gameObjects.ToArray())
            {
                if (!go.IsLive)
                {
                    continue;
                }
                foreach (Component c in go.m_components)
                {
                    if (c is MonoBehaviour mb && mb.m_enabledSent && !mb.m_destroyed)
                    {
                        list.Add(mb);
                    }
                }
            }
            return list;
        }

        internal static IEnumerable<Object> FindLive(Type type)
        {
            foreach (GameObject go in s_gameObjects.ToArray())
            {
                if (!go.IsLive)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                }
                foreach (Component c in go.m_components.ToArray())
                {
                    if (!c.m_destroyed && type.IsInstanceOfType(c))
                    {
                        yield return c;
                    }
                }
            }
        }

        // ---- activation ----

        internal static List<GameObject> Subtree(GameObject go)
        {
            List<GameObject> list = new List<GameObject>();
            AddSubtree(go, list);
            return list;
        }

        private static void AddSubtree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.m_transform.m_children.ToArray())
            {
                AddSubtree(child.gameObject, list);
            }
        }

        /// <summary>Sends Awake/OnEnable/OnDisable as the object's activity requires.</summary>
        internal static void RefreshActivation(GameObject go, bool recursive)
        {
            if (s_suspend > 0 || go.m_destroyed)
            {
                return;
            }
            if (!recursive)
            {
                RefreshOne(go);
                return;
            }
            foreach (GameObject g in Subtree(go))
            {
                RefreshOne(g);
            }
        }

        private static void RefreshOne(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                if (c.m_destroyed || go.m_destroyed)
                {
                    continue;
                }
                bool live = go.IsLive;
                if (live && !c.m_awoken)
                {
                    c.m_awoken = true;
                    c.OnEngineAwake();
                    if (c is MonoBehaviour awake)
                    {
                        Call(awake, "Awake");
                    }
                    live = go.IsLive;
                }
                if (c is Behaviour b && !b.m_destroyed)
                {
                    bool want = live && b.m_enabled && b.m_awoken;
                    if (want && !b.m_enabledSent)
                    {
                        b.m_enabledSent = true;
                        if (b is MonoBehaviour mb)
                        {
                            Call(mb, "OnEnable");
                        }
                    }
                    else if (!want && b.m_enabledSent)
                    {
                        b.m_enabledSent = false;
                        if (b is MonoBehaviour mb)
                        {
                            Call(mb, "OnDisable");
                        }
                    }
                }
            }
            if (!go.m_destroyed && !go.IsLive)
            {
                StopCoroutines(go);
            }
        }

        private static void StopCoroutines(GameObject go)
        {
            foreach (Coroutine c in s_coroutines.ToArray())
            {
                if (!c.m_done && ReferenceEquals(c.m_owner.m_gameObject, go))
                {
                    c.Stop();
                }
            }
        }

        /// <summary>Sends Awake/OnEnable to the objects of a freshly built scene.</summary>
        internal static void WakeScene(SceneData scene)
        {
            foreach (GameObject go in s_gameObjects.ToArray())
            {
                if (!go.m_destroyed && go.m_transform.m_parent is null && ReferenceEquals(go.m_scene, scene) && !go.m_isAsset)
                {
                    RefreshActivation(go, true);
                }
            }
        }

        // ---- coroutines ----

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in s_coroutines.ToArray())
            {
                if (c.m_done)
                {
                    continue;
                }
                MonoBehaviour owner = c.m_owner;
                if (owner.m_destroyed || !owner.m_gameObject.IsLive)
                {
                    c.Stop();
                    continue;
                }
                if (c.Ready(endOfFrame))
                {
                    c.Step();
                }
            }
            s_coroutines.RemoveAll(c => c.m_done);
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj)
        {
            if (!Object.IsAlive(obj))
            {
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed; destroy the GameObject instead.");
                return;
            }
            if (obj is GameObject go)
            {
                if (go.m_pendingDestroy)
                {
                    return;
                }
                go.m_pendingDestroy = true;
            }
            s_pendingDestroy.Add(obj);
        }

        private static void ProcessDestroys()
        {
            while (s_pendingDestroy.Count > 0)
            {
                Object[] batch = s_pendingDestroy.ToArray();
                s_pendingDestroy.Clear();
                foreach (Object o in batch)
                {
                    DestroyNow(o);
                }
            }
            s_gameObjects.RemoveAll(g => g.m_destroyed);
            s_coroutines.RemoveAll(c => c.m_done);
        }

        internal static void DestroyNow(Object o)
        {
            if (o.m_destroyed)
            {
                return;
            }
            if (o is GameObject go)
            {
                List<GameObject> all = Subtree(go);
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.m_components.ToArray())
                    {
                        Disable(c);
                    }
                    StopCoroutines(g);
                }
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.m_components.ToArray())
                    {
                        if (c is MonoBehaviour mb && mb.m_awoken && !mb.m_destroyed)
                        {
                            Call(mb, "OnDestroy");
                        }
                    }
                }
                foreach (GameObject g in all)
                {
                    g.m_destroyed = true;
                    foreach (Component c in g.m_components)
                    {
                        c.m_destroyed = true;
                    }
                }
                Transform parent = go.m_transform.m_parent;
                if (!(parent is null))
                {
                    parent.m_children.Remove(go.m_transform);
                }
            }
            else if (o is Component comp)
            {
                Disable(comp);
                foreach (Coroutine c in s_coroutines.ToArray())
                {
                    if (ReferenceEquals(c.m_owner, comp))
                    {
                        c.Stop();
                    }
                }
                if (comp is MonoBehaviour mb && mb.m_awoken)
                {
                    Call(mb, "OnDestroy");
                }
                comp.m_destroyed = true;
                comp.m_gameObject?.m_components.Remove(comp);
            }
            else
            {
                o.m_destroyed = true;
            }
        }

        private static void Disable(Component c)
        {
            if (c is Behaviour b && b.m_enabledSent && !b.m_destroyed)
            {
                b.m_enabledSent = false;
                if (b is MonoBehaviour mb)
                {
                    Call(mb, "OnDisable");
                }
            }
        }
    }
}
