using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.PacPop
{
    public class PacAnimBubbleShooterExtension : MonoBehaviour
    {
        public void EnabledPacTimeout(bool enabled)
        {
            throw new System.NotImplementedException();
        }
        public void EndOfTurnMatchAnimCheck()
        {
            throw new System.NotImplementedException();
        }
        public void Hide(bool hide)
        {
            throw new System.NotImplementedException();
        }
        public void Init(PacBubbleLauncher pacBubbleLauncher)
        {
            throw new System.NotImplementedException();
        }
        public int PacManWowBubbleCount { get; set; }
        public void PlayPacManAnimation(PacManAnimStates state, Action<PacManAnimStates> callbackOnDone)
        {
            throw new System.NotImplementedException();
        }
        public void RunPacManAnimationBubblesLeftCheck(int bubblesLeft, bool force)
        {
            throw new System.NotImplementedException();
        }
        public SuperType SuperActiveType { get; set; }
        public void SuperEndOfTurn()
        {
            throw new System.NotImplementedException();
        }
    }
}
