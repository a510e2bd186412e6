using System;
using UnityEngine;

namespace QuameVio.PacPop
{
	/// <summary>
	/// A ghost of the bonus round; a pellet that touches it eats it.
	/// </summary>
	public class PacBonusGhost : MonoBehaviour
	{
		public event Action<PacBonusGhost> KilledEvent;

		public bool isDead { get; private set; }

		public void KillGhost()
		{
			if (isDead)
			{
				return;
			}

			isDead = true;
			if (KilledEvent != null)
			{
				KilledEvent(this);
			}
			Destroy(gameObject);
		}
	}
}
