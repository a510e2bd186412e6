using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.PacPop
{
    public class BoosterType
    {
        public enum EditorBoosterTypesInGame
        {
            Rainbow = 1,
            SuperAim = 2,
            SuperBlast = 3,
        }
        public enum EditorBoosterTypesPreGame
        {
            ObstacleSwap,
            PlusTenBubbles,
            RainbowPellet,
            SuperPellet,
        }
    }
}
