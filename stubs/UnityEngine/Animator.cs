// Stand-in for the Unity engine: Animator (parameters kept, states entered by Play calling their behaviours), AnimatorStateInfo, StateMachineBehaviour.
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

        public void SetBool(string name, bool value)
        {
            m_parameters[name] = value;
            StateBehaviour transition = value ? m_transitions.Find(t => t.state != m_state && t.parameter == name) : null;
            if (transition != null)
            {
                Play(transition.state);
            }
        }
        public bool GetBool(string name) { return m_parameters.TryGetValue(name, out object v) && v is bool b && b; }
        public void SetInteger(string name, int value) { m_parameters[name] = value; }
        public int GetInteger(string name) { return m_parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
        public void SetFloat(string name, float value) { m_parameters[name] = value; }
        public float GetFloat(string name) { return m_parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
        public void SetTrigger(string name) { m_triggers.Add(name); }
        public void ResetTrigger(string name) { m_triggers.Remove(name); }

        /// <summary>Whether a trigger was set and not reset (never consumed: there is no state machine).</summary>
        public bool IsTriggerSet(string name) { return m_triggers.Contains(name); }

        [Serializable]
        private class StateBehaviour
        {
            public string state;
            public StateMachineBehaviour behaviour;
            public string parameter;
        }

        private List<StateBehaviour> m_stateBehaviours = new List<StateBehaviour>();
        private List<StateBehaviour> m_transitions = new List<StateBehaviour>();
        [NonSerialized] private string m_state;

        /// <summary>Host-only: puts a behaviour on a state of the controller, as the controller asset would.</summary>
        public void AddStateBehaviour(string stateName, StateMachineBehaviour behaviour)
        {
            m_stateBehaviours.Add(new StateBehaviour { state = stateName, behaviour = behaviour });
        }

        /// <summary>Host-only: a transition of the controller, taken when the bool parameter is set true.</summary>
        public void AddTransition(string boolParameter, string stateName)
        {
            m_transitions.Add(new StateBehaviour { state = stateName, parameter = boolParameter });
        }

        /// <summary>The state last entered (null before any).</summary>
        public string currentState { get { return m_state; } }

        /// <summary>Leaves the current state (OnStateExit of its behaviours) and enters the named one (OnStateEnter).</summary>
        public void Play(string stateName)
        {
            if (m_state != null)
            {
                foreach (StateBehaviour sb in m_stateBehaviours.FindAll(b => b.state == m_state))
                {
                    sb.behaviour.OnStateExit(this, new AnimatorStateInfo(), 0);
                }
            }
            m_state = stateName;
            foreach (StateBehaviour sb in m_stateBehaviours.FindAll(b => b.state == stateName))
            {
                sb.behaviour.OnStateEnter(this, new AnimatorStateInfo(), 0);
            }
        }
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
