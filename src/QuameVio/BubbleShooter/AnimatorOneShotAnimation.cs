using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.BubbleShooter
{
    public class AnimatorOneShotAnimation : MonoBehaviour
    {
        public void DispatchEndEvent()
        {
            throw new System.NotImplementedException();
        }
        public void DispatchStartEvent()
        {
            throw new System.NotImplementedException();
        }
        public bool hidden { get; set; }
    }
}
