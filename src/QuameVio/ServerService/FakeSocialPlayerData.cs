using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.PacPop;
using Utils;

namespace QuameVio.ServerService
{
    public class FakeSocialPlayerData
    {
        public string FacebookID { get; set; }
        public int HighestLevelCompleted { get; set; }
        public string Name { get; set; }
        public Texture2D ProfileImage { get; set; }
        public int Score { get; set; }
    }
}
