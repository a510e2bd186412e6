using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.PacPop
{
    public class ChampionshipModeGhost : BaseBubble
    {
        public void ForcePop()
        {
            throw new System.NotImplementedException();
        }
        public bool IsInHouse { get; set; }
        public bool IsVulnerable { get; set; }
    }
}
