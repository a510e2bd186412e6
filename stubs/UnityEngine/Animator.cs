// Stand-in for the Unity engine: Animator (bool transitions, states entered by Play calling their behaviours), AnimatorStateInfo, StateMachineBehaviour.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
    }

    /// <summary>Setting a bool parameter true takes the controller's transition on it.</summary>
    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value)
        {
            StateBehaviour transition = value ? m_transitions.Find(t => t.state != m_state && t.parameter == name) : null;
            if (transition != null)
            {
                Play(transition.state);
            }
        }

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
