/*
 * Extension that switches a particle system's emission via enableEmission.
 */
using UnityEngine;

public static class ParticleSystemExtensions
{
    public static void SetEmissionEnabled(this ParticleSystem particleSystem, bool enabled)
    {
        particleSystem.enableEmission = enabled;
    }
}
