using System;
using UnityEngine;

namespace QuameVio.PacPop
{
	/// <summary>
	/// One wave of the bonus round: the ghosts to shoot (placed where their prefabs stand) and the
	/// pacman that runs its path while the wave lasts.
	/// </summary>
	[Serializable]
	public class BonusModeWave
	{
		public GameObject[] ghosts = new GameObject[0];
		public BonusPacman pacman;
	}
}
