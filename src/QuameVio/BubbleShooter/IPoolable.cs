using UnityEngine;

namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// An object PoolManager keeps: prefab is its pool key, OnSpawn and OnDespawn run as it is
	/// taken from and put back in the pool.
	/// </summary>
	public interface IPoolable
	{
		GameObject gameObject { get; }
		GameObject prefab { get; set; }
		void OnSpawn();
		void OnDespawn();
	}
}
