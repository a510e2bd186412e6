// Stand-in for the Unity engine: MonoBehaviour (script base class, coroutines).
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine is null)
            {
                Debug.LogError("StartCoroutine: routine is null");
                return null;
            }
            if (m_destroyed || m_gameObject is null || !m_gameObject.activeInHierarchy || m_gameObject.IsAsset)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            Engine.s_coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in Engine.s_coroutines.ToArray())
            {
                if (ReferenceEquals(c.m_owner, this) && ReferenceEquals(c.m_routine, routine))
                {
                    c.Stop();
                }
            }
        }
    }
}
