using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public class Fsm
    {
        public void Event(FsmEvent fsmEvent)
        {
            throw new System.NotImplementedException();
        }
    }
}
