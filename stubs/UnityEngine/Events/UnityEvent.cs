// Stand-in for the Unity engine: UnityEvent and the UnityAction delegates.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>
    /// A list of listeners called in order by Invoke. Instantiate copies the listeners of a cloned object,
    /// retargeting those whose target is inside the copied tree (as Unity does for persistent listeners).
    /// </summary>
    [Serializable]
    public class UnityEvent
    {
        private List<UnityAction> m_calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => m_calls.Add(call);
        public void RemoveListener(UnityAction call) => m_calls.RemoveAll(c => c == call);

        public void Invoke()
        {
            foreach (UnityAction call in m_calls.ToArray())
            {
                call();
            }
        }
    }
}
