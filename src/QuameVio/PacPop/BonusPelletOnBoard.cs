using QuameVio.BubbleShooter;
using UnityEngine;

namespace QuameVio.PacPop
{
	// Helper Class for the Bonus Level ----------
	public class BonusPelletOnBoard : MonoBehaviour, IPoolable
	{
		#region IPoolable

		public GameObject prefab { get; set; }

		public virtual void OnSpawn()
		{
			// This space intentionally left blank.
		}

		public virtual void OnDespawn()
		{
			// This space intentionally left blank.
		}
		#endregion
	}
}
