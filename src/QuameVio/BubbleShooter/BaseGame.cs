using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.BubbleShooter
{
    public abstract class BaseGame : MonoBehaviour
    {
        public BubbleShooter bubbleShooter { get; set; }
        public BaseGameplayHUD gameplayHud { get; set; }
        public void Init()
        {
            throw new System.NotImplementedException();
        }
        protected virtual BaseGameplayHUD InitializeHUD()
        {
            throw new System.NotImplementedException();
        }
        protected virtual void StartGame()
        {
            throw new System.NotImplementedException();
        }
    }
}
