using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.BubbleShooter
{
    public class AnimatorPopup : MonoBehaviour, IPopup
    {
        public event Action<IPopup> IntroEndEvent;
        public bool isOn { get; set; }
        protected virtual void OnDisable()
        {
            throw new System.NotImplementedException();
        }
        protected virtual void OnEnable()
        {
            throw new System.NotImplementedException();
        }
        protected virtual void OnIntroEnd()
        {
            throw new System.NotImplementedException();
        }
        protected virtual void OnIntroStart()
        {
            throw new System.NotImplementedException();
        }
        protected virtual void OnOutroEnd()
        {
            throw new System.NotImplementedException();
        }
        protected virtual void OnOutroStart()
        {
            throw new System.NotImplementedException();
        }
        public event Action<IPopup> OutroEndEvent;
    }
}
