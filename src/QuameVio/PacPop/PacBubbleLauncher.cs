using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.PacPop
{
    public class PacBubbleLauncher : BubbleLauncher
    {
        public void AllowBubblesToBeThrown(PacManAnimStates state)
        {
            throw new System.NotImplementedException();
        }
        public float angle { get; set; }
        public event Action<int, IPachinko> bounceActionFromShooter;
        public bool BubblesCanBeThrown { get; set; }
        public void ForceTurnBlue(bool turnBlue)
        {
            throw new System.NotImplementedException();
        }
        public Camera GameCamera { get; set; }
        public PacAttackController PacAttackController { get; set; }
        public void PlayIntro()
        {
            throw new System.NotImplementedException();
        }
        public void PlayPacManAnimation(PacManAnimStates state, Action<PacManAnimStates> callbackOnDone)
        {
            throw new System.NotImplementedException();
        }
        public bool popSuperThrownBubbleAtTop { get; set; }
        public void TriggerPachinkoComplete()
        {
            throw new System.NotImplementedException();
        }
    }
}
