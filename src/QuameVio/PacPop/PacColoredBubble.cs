using UnityEngine;
using QuameVio.BubbleShooter;

namespace QuameVio.PacPop
{
	/// <summary>
	/// The coloured bubble of this game.
	/// </summary>
	public class PacColoredBubble : ColoredBubble
	{
		/// <summary>
		/// Its pooled pop effect prefab.
		/// </summary>
		public GameObject GetPopEffect()
		{
			return popEffectPrefab;
		}
	}
}
