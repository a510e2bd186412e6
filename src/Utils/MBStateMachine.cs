using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.PacPop;
using QuameVio.ServerService;

namespace Utils
{
    public abstract class MBStateMachine<T> : MonoBehaviour
    {
        public void ChangeState(T newState)
        {
            throw new System.NotImplementedException();
        }
        protected virtual void EndState()
        {
            throw new System.NotImplementedException();
        }
        public void ReEnterState()
        {
            throw new System.NotImplementedException();
        }
        protected virtual void Start()
        {
            throw new System.NotImplementedException();
        }
        protected virtual void StartState()
        {
            throw new System.NotImplementedException();
        }
        public T State { get; set; }
        protected virtual void UpdateState()
        {
            throw new System.NotImplementedException();
        }
    }
}
