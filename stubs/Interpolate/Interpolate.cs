using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

public class Interpolate
{
    public static float Linear(float start, float distance, float elapsedTime, float duration)
    {
        throw new System.NotImplementedException();
    }
}
