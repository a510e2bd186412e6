using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.BubbleShooter
{
    public class BaseGameplayHUD : MonoBehaviour
    {
        public void Init(Camera uiCamera, BubbleShooter bubbleShooter)
        {
            throw new System.NotImplementedException();
        }
        public bool isOn { get; set; }
    }
}
