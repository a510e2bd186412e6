using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.BubbleShooter
{
    public class BubbleLauncher : MonoBehaviour
    {
        public BubbleLauncher.AimLineMode aimLineMode { get; set; }
        public Board board { get; set; }
        public BubbleQueue bubbleQueue { get; set; }
        public event Action<IBubble> BubbleThrownEvent;
        public float shootingSpeed { get; set; }
        public enum AimLineMode
        {
            basic,
            infinite,
        }
    }
}
