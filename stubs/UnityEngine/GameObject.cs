// Stand-in for the Unity engine: GameObject (components, hierarchy activity, layer, tag, messages, prefabs).
//
// PREFABS (host-only): GameObject.CreatePrefab(name) returns a GameObject that is an asset outside every
// scene. Components added to it, and to children created with new GameObject and then parented under it
// with SetParent (parent first, then add components), get no messages (Awake, OnEnable, Start, Update...)
// and are never found by FindObjectOfType. Instantiate of the prefab (or of one of its components) makes a
// live copy in the active scene, which receives Awake/OnEnable at once and Start on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal Transform m_transform;
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal int m_layer;
        internal string m_tag = "Untagged";
        internal SceneData m_scene;      // meaningful on root objects only
        internal bool m_isAsset;         // meaningful on root objects only
        internal bool m_pendingDestroy;

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_isAsset = asset;
            if (!asset)
            {
                m_scene = SceneManager.CreationScene;
            }
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            Engine.RegisterGameObject(this);
        }

        /// <summary>Host-only: creates a prefab asset, outside any scene (see the file header).</summary>
        public static GameObject CreatePrefab(string name) => new GameObject(name, true);

        public GameObject gameObject => this;
        public Transform transform => m_transform;
        /// <summary>
        /// Any int is stored as the layer here; Unity accepts only layers 0 to 31 and logs an error
        /// for other values.
        /// </summary>
        public int layer { get => m_layer; set => m_layer = value; }
        /// <summary>
        /// Any string is stored as the tag here, and null becomes Untagged; Unity accepts only tags
        /// defined in the project and throws for any other.
        /// </summary>
        public string tag { get => m_tag; set => m_tag = value ?? "Untagged"; }
        /// <summary>
        /// This is a plain string comparison, so an undefined tag just gives false here; Unity
        /// reports an error for a tag that is not defined.
        /// </summary>
        public bool CompareTag(string tag) => m_tag == tag;
        internal GameObject Root => m_transform.root.gameObject;
        internal bool IsAsset => Root.m_isAsset;

        /// <summary>Active in the hierarchy, in a scene, not destroyed: takes part in the frame.</summary>
        internal bool IsLive => !m_destroyed && activeInHierarchy && !IsAsset;
        public bool activeSelf => m_activeSelf;

        public bool activeInHierarchy
        {
            get
            {
                if (!m_activeSelf)
                {
                    return false;
                }
                Transform p = m_transform.m_parent;
                return p is null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value || m_destroyed)
            {
                return;
            }
            m_activeSelf = value;
            Engine.RefreshActivation(this, true);
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (m_destroyed)
            {
                return null;
            }
            if (componentType == typeof(Transform))
            {
                return m_transform;
            }
            if (componentType == typeof(RectTransform) || typeof(EventSystems.UIBehaviour).IsAssignableFrom(componentType))
            {
                EnsureRectTransform();
                if (componentType == typeof(RectTransform))
                {
                    return m_transform;
                }
            }
            if (componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType))
            {
                Debug.LogError("AddComponent: cannot add " + componentType.Name);
                return null;
            }
            // Unlike Unity, this stub adds no components named by RequireComponent attributes and
            // makes no DisallowMultipleComponent check, so a second copy of such a type is simply
            // appended.
            Component c = (Component)Cloner.CreateInstance(componentType);
            c.m_gameObject = this;
            m_components.Add(c);
            Engine.RefreshActivation(this, false);
            return c;
        }

        internal void EnsureRectTransform()
        {
            if (m_transform is RectTransform)
            {
                return;
            }
            RectTransform rt = new RectTransform();
            rt.m_gameObject = this;
            m_transform.CopyInto(rt);
            m_components[0] = rt;
            m_transform.m_destroyed = true;
            m_transform = rt;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> result = new List<T>();
            foreach (Component c in m_components)
            {
                if (c is T t)
                {
                    result.Add(t);
                }
            }
            return result.ToArray();
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> result = new List<T>();
            CollectInChildren(this, includeInactive, result);
            return result.ToArray();
        }

        private static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> result)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.m_components)
            {
                if (c is T t)
                {
                    result.Add(t);
                }
            }
            foreach (Transform child in go.m_transform.m_children)
            {
                CollectInChildren(child.gameObject, includeInactive, result);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_transform; !(t is null); t = t.m_parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        // ---- messages ----

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in m_components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_destroyed)
                {
                    received |= Engine.SendMessageTo(mb, methodName, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }
    }
}
