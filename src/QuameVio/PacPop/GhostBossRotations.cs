using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.PacPop
{
    public enum GhostBossRotations
    {
        Disabled,
        Left,
        O_Once,
        R_Once,
        Random_Each,
        Random_Once,
        Right,
    }
}
