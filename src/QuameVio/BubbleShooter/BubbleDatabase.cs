using System;
using System.Collections.Generic;
using UnityEngine;

namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// Bubble prefabs by bubble-type id, the id a level and the game use for each kind of bubble.
	/// </summary>
	public class BubbleDatabase : ScriptableObject
	{
		public const int COLORED_BUBBLE = 1;
		public const int FOOD_BUBBLE = 2;
		public const int LINE_CHOMP = 9;
		public const int SUPER_CHOMP = 46;
		public const int SPLIT_CHOMP = 58;
		public const int BOUNCE_CHOMP = 64;
		public const int RAINBOW = 68;
		public const int SUPER_BLAST = 69;
		public const int POWER_PELLET = 666;
		public const int BONUS_PELLET = 999;

		[Serializable]
		public class Entry
		{
			public int bubbleType;
			public GameObject prefab;
		}

		[SerializeField]
		private List<Entry> m_entries = new List<Entry>();

		/// <summary>
		/// The prefab of that bubble type, null (with an error) for an unknown type.
		/// </summary>
		public GameObject GetBubblePrefab(int bubbleType)
		{
			foreach (Entry entry in m_entries)
			{
				if (entry.bubbleType == bubbleType)
				{
					return entry.prefab;
				}
			}
			Debug.LogError("No bubble prefab for bubble type " + bubbleType);
			return null;
		}
	}
}
