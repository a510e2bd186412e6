using UnityEngine;

namespace QuameVio.PacPop
{
	public class SuperFillBubble : SuperPowerModifierBubble
	{
		[SerializeField]
		private GameObject fillEffectVFX;

		/// <summary>
		/// Returns null and logs an error when no fill effect is assigned.
		/// </summary>
		public GameObject GetTrailEffect()
		{
			if (fillEffectVFX == null)
			{
				Debug.LogError("Trail effect for super fill bubble not found");
				return null;
			}

			return fillEffectVFX;
		}
	}
}
