/*
 * A SuperPowerModifierBubble holding a drain effect prefab set in the inspector and handing it out
 * through GetTrailEffect, which logs an error and returns null when none is assigned.
 */
using QuameVio.BubbleShooter;
using HutongGames.PlayMaker.Actions;
using QuameVio.PacPop.PlayMaker;
using QuameVio.PacPop;
using UnityEngine;
using QuameVio;

namespace QuameVio.PacPop
{
    public class SuperDrainBubble : SuperPowerModifierBubble
    {
        [SerializeField]
        private GameObject drainEffectVFX;

        public GameObject GetTrailEffect()
        {
            if (drainEffectVFX == null)
            {
                Debug.LogError("Trail effect for super drain bubble not found");
                return null;
            }

            return this.drainEffectVFX;
        }
    }
}
