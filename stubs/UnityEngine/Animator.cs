// Stand-in for the Unity engine: Animator (parameters kept, no playback), AnimatorStateInfo, StateMachineBehaviour.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
    }

    /// <summary>Keeps its parameters so callers and the host can read back what was set.</summary>
    public class Animator : Behaviour
    {
        [NonSerialized] private readonly Dictionary<string, object> m_parameters = new Dictionary<string, object>();
        [NonSerialized] private readonly HashSet<string> m_triggers = new HashSet<string>();

        public void SetBool(string name, bool value) { m_parameters[name] = value; }
        public bool GetBool(string name) { return m_parameters.TryGetValue(name, out object v) && v is bool b && b; }
        public void SetInteger(string name, int value) { m_parameters[name] = value; }
        public int GetInteger(string name) { return m_parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
        public void SetFloat(string name, float value) { m_parameters[name] = value; }
        public float GetFloat(string name) { return m_parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
        public void SetTrigger(string name) { m_triggers.Add(name); }
        public void ResetTrigger(string name) { m_triggers.Remove(name); }

        /// <summary>Whether a trigger was set and not reset (never consumed: there is no state machine).</summary>
        public bool IsTriggerSet(string name) { return m_triggers.Contains(name); }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }
}
