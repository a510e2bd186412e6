using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public abstract class FsmStateAction
    {
        public void Finish()
        {
            throw new System.NotImplementedException();
        }
        public Fsm Fsm { get; set; }
        public virtual void OnEnter()
        {
            throw new System.NotImplementedException();
        }
        public virtual void OnUpdate()
        {
            throw new System.NotImplementedException();
        }
    }
}
