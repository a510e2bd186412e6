using UnityEngine;

namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// The normal coloured bubble.
	/// </summary>
	public class ColoredBubble : ColoredBubbleBase
	{
		private static readonly BubbleColorMask[] s_colors =
		{
			BubbleColorMask.blue, BubbleColorMask.green, BubbleColorMask.orange, BubbleColorMask.purple,
			BubbleColorMask.red, BubbleColorMask.teal, BubbleColorMask.yellow
		};

		/// <summary>
		/// Shows the art of its own colour again, fully opaque.
		/// </summary>
		public virtual void Normalize()
		{
			RefreshArt();
			SpriteRenderer sprite = bubbleArt != null ? bubbleArt.GetComponentInChildren<SpriteRenderer>() : null;
			if (sprite != null)
			{
				Color c = sprite.color;
				c.a = 1f;
				sprite.color = c;
			}
		}

		/// <summary>
		/// Takes one of the real colours at random.
		/// </summary>
		public virtual void Randomize()
		{
			bubbleColorMask = s_colors[Random.Range(0, s_colors.Length)];
		}

		/// <summary>
		/// Sets the art again after colour-blind mode was switched.
		/// </summary>
		public void SetBubbleArtForColorBlindMode()
		{
			RefreshArt();
		}
	}
}
