/*
 * Map segment component implementing IPoolable: it keeps an assignable prefab reference, returns
 * its own GameObject, and has empty overridable spawn/despawn hooks.
 */
using UnityEngine;

namespace QuameVio.BubbleShooter
{
	public class WorldMapSegment : MonoBehaviour, IPoolable
	{

		public virtual void OnSpawn() {}
		
		public virtual void OnDespawn() {}

		#region IPoolable implementation

		public GameObject prefab
		{
			get;
			set;
		}

		GameObject IPoolable.gameObject
		{
			get
			{
				return this.gameObject;
			}
		}

		#endregion
	}
}
