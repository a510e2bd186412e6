using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;

namespace QuameVio.PacPop
{
	/// <summary>
	/// A ghost peg of the pachinko field under the board. A dropped bubble passing through its
	/// trigger is noted (how many ghosts it touched on the way down) until it falls into a zone,
	/// which removes the note.
	/// </summary>
	public class PachinkoGhost : BaseBubble
	{
		private static readonly Dictionary<int, int> s_ghostHits = new Dictionary<int, int>();

		public static int GetGhostHits(int bubbleId)
		{
			int hits;
			return s_ghostHits.TryGetValue(bubbleId, out hits) ? hits : 0;
		}

		public static void RemoveBubbleInfo(int bubbleId, IPachinko pachinko)
		{
			if (s_ghostHits.Remove(bubbleId))
			{
				Debug.Log("pachinko: bubble " + bubbleId + " fell into zone " + pachinko.pachinkoID);
			}
		}

		public void OnTriggerEnter2D(Collider2D other)
		{
			BaseBubble bubble = other.GetComponent<BaseBubble>();
			if (bubble != null && bubble.isDropped)
			{
				s_ghostHits[bubble.id] = GetGhostHits(bubble.id) + 1;
			}
		}
	}
}
