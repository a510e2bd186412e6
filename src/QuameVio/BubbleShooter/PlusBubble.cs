using UnityEngine;

namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// A coloured bubble worth extra shots: when it pops the queue gets m_extraBubbles more, and
	/// its trail effect flies to the queue.
	/// </summary>
	public class PlusBubble : ColoredBubble
	{
		[SerializeField]
		private int m_extraBubbles = 5;
		[SerializeField]
		private GameObject m_trailEffect;

		/// <summary>
		/// The effect flown to the queue; may be null.
		/// </summary>
		public GameObject GetTrailEffect()
		{
			return m_trailEffect;
		}

		public override void Pop()
		{
			bool willPop = !isPopped && isPoppable;
			base.Pop();
			if (willPop)
			{
				FindObjectOfType<BubbleQueue>().bubbleCount += m_extraBubbles;
			}
		}
	}
}
