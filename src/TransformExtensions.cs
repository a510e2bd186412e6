using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

public static class TransformExtensions
{
    public static void ParentToAndReset(this Transform transform, Transform parent)
    {
        throw new System.NotImplementedException();
    }
}
