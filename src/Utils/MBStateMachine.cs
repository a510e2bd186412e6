using UnityEngine;

namespace Utils
{
    /// <summary>
    /// Enum-driven state machine on a MonoBehaviour. ChangeState ends the current state and starts
    /// the new one; UpdateState runs every frame for the current state. The machine starts in the
    /// enum's default value without calling StartState for it.
    /// </summary>
    public abstract class MBStateMachine<T> : MonoBehaviour where T : struct
    {
        private T m_state;

        protected T State
        {
            get { return m_state; }
        }

        protected virtual void Start()
        {
        }

        protected virtual void Update()
        {
            UpdateState();
        }

        protected void ChangeState(T newState)
        {
            EndState();
            m_state = newState;
            StartState();
        }

        /// <summary>
        /// Starts the current state again without ending it (used to loop an animation).
        /// </summary>
        protected void ReEnterState()
        {
            StartState();
        }

        protected abstract void StartState();

        protected abstract void UpdateState();

        protected abstract void EndState();
    }
}
