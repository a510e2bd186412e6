using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.PacPop;
using QuameVio.ServerService;

namespace Utils
{
    public class MBSingleton<T> : MonoBehaviour
    {
        public static bool Exists { get; set; }
        public static T Get { get; set; }
    }
}
