using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

public static class ParticleSystemExtensions
{
    public static void SetEmissionEnabled(this ParticleSystem particleSystem, bool enabled)
    {
        particleSystem.enableEmission = enabled;
    }
}
