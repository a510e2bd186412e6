using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.PacPop
{
    public class PacManGameConfigData
    {
        public float BonusModeExtraBubblesMultiplier { get; set; }
        public float HeartRefillTimer { get; set; }
        public int NumberOfLevels { get; set; }
        public int NumberOfWorlds { get; set; }
        public List<ServerSideLevelDatabase.WorldSettings> WorldDatabase { get; set; }
    }
}
