using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.BubbleShooter
{
    public class BubbleFireworkLauncher : MonoBehaviour
    {
        public event Action<IBubble> BubbleLaunchedEvent;
        public event Action<IBubble> BubblePopEndedEvent;
        public void OnBubblePopped(IBubble bubble)
        {
            throw new System.NotImplementedException();
        }
        protected virtual IEnumerator SchedulePop(IBubble bubble, float delay)
        {
            throw new System.NotImplementedException();
        }
    }
}
