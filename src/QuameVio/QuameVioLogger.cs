using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

namespace QuameVio
{
    public static class QuameVioLogger
    {
        public static void Log(string message)
        {
            Debug.Log(message);
        }
        public static void LogWarning(string message)
        {
            Debug.LogWarning(message);
        }
    }
}
