using System;
using UnityEngine;
using QuameVio.BubbleShooter;

namespace QuameVio.PacPop
{
	/// <summary>
	/// A food bubble without a colour (fruit). Popped, it asks where to fly
	/// (RequestFlyToPosition) and sends a fly-to effect there.
	/// </summary>
	public class ColorlessFoodBubble : BaseBubble
	{
		public event Action<ColorlessFoodBubble> RequestFlyToPosition;

		[SerializeField]
		private GameObject m_artPrefab;
		[SerializeField]
		private GameObject m_flyToEffectPrefab;

		public Vector3 FlyToPosition { get; set; }
		public Action FlyToCallback { get; set; }

		public override void OnSpawn()
		{
			base.OnSpawn();
			SetArt(m_artPrefab, artPlacement);
		}

		public override void Pop()
		{
			bool wasPopped = isPopped;
			// The pop takes the bubble off the board, and the shooter stops listening then, so its
			// handler is kept from before.
			Action<ColorlessFoodBubble> requestFlyToPosition = RequestFlyToPosition;
			base.Pop();
			if (wasPopped || !isPopped)
			{
				return;
			}
			if (requestFlyToPosition != null)
			{
				requestFlyToPosition(this);
			}
			GameObject flyToEffect = PoolManager.GetInstance(m_flyToEffectPrefab);
			flyToEffect.transform.position = transform.position;
			flyToEffect.GetComponent<PacFriendFlyToEffect>().Init(FlyToPosition, FlyToCallback);
		}
	}
}
