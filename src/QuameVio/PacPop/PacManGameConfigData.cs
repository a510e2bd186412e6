using System.Collections.Generic;

namespace QuameVio.PacPop
{
	/// <summary>
	/// The game config the server sends (Resources/GameConfigDefault.json holds the defaults).
	/// </summary>
	public class PacManGameConfigData
	{
		public int NumberOfLevels;
		public int NumberOfWorlds;
		/// <summary>
		/// Seconds between heart refills.
		/// </summary>
		public float HeartRefillTimer;
		/// <summary>
		/// Extra bonus-round bubbles per ghost.
		/// </summary>
		public float BonusModeExtraBubblesMultiplier;
		/// <summary>
		/// One entry per world.
		/// </summary>
		public List<ServerSideLevelDatabase.WorldSettings> WorldDatabase;
	}
}
