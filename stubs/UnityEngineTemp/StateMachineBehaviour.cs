using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            throw new System.NotImplementedException();
        }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            throw new System.NotImplementedException();
        }
    }
}
