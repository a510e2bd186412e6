using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;

namespace QuameVio.PacPop
{
	/// <summary>
	/// A ghost peg of the pachinko field under the board. A dropped bubble passing through its
	/// trigger is noted until it falls into a zone, which removes the note.
	/// </summary>
	public class PachinkoGhost : BaseBubble
	{
		private static readonly HashSet<int> s_bubblesPassed = new HashSet<int>();

		public static void RemoveBubbleInfo(int bubbleId, IPachinko pachinko)
		{
			if (s_bubblesPassed.Remove(bubbleId))
			{
				Debug.Log("pachinko: bubble " + bubbleId + " fell into zone " + pachinko.pachinkoID);
			}
		}

		public void OnTriggerEnter2D(Collider2D other)
		{
			BaseBubble bubble = other.GetComponent<BaseBubble>();
			if (bubble != null && bubble.isDropped)
			{
				s_bubblesPassed.Add(bubble.id);
			}
		}
	}
}
