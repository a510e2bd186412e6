// Stand-in for the Unity engine: Component and Behaviour (the enabled switch).
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject m_gameObject;
        [NonSerialized] internal bool m_awoken;
        public GameObject gameObject => m_gameObject;
        public Transform transform => m_gameObject is null ? null : m_gameObject.m_transform;
        internal override string GetNameInternal() => m_gameObject is null ? base.GetNameInternal() : m_gameObject.name;

        internal override void SetNameInternal(string value)
        {
            if (m_gameObject is null)
            {
                base.SetNameInternal(value);
            }
            else
            {
                m_gameObject.name = value;
            }
        }

        /// <summary>Called by the engine once, when the object first takes part in a scene (before Awake).</summary>
        internal virtual void OnEngineAwake()
        {
        }

        public T GetComponent<T>() => m_gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => m_gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => m_gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => m_gameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => m_gameObject.GetComponentInParent<T>();
        public void SendMessage(string methodName, SendMessageOptions options) => m_gameObject.SendMessage(methodName, options);
    }

    public class Behaviour : Component
    {
        [NonSerialized] internal bool m_enabled = true;
        [NonSerialized] internal bool m_enabledSent;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                {
                    return;
                }
                m_enabled = value;
                if (!(m_gameObject is null))
                {
                    Engine.RefreshActivation(m_gameObject, false);
                }
            }
        }

        /// <summary>True after OnEnable and before OnDisable: enabled on an active object in a scene.</summary>
        public bool isActiveAndEnabled => m_enabledSent && !m_destroyed;
    }
}
