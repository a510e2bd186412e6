namespace QuameVio.PacPop
{
	/// <summary>
	/// Loads the world map's worlds.
	/// </summary>
	public class MapLoader
	{
		/// <summary>
		/// True while the map is loading its worlds; the loading screen stays up until it is false.
		/// </summary>
		public static bool isLoadingWorlds { get; set; }
	}
}
