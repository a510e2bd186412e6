using System;

namespace QuameVio.ServerService
{
	/// <summary>
	/// The game's server: it sends the game config.
	/// </summary>
	public interface IServerService
	{
		/// <summary>
		/// Raised each time new game config data has arrived.
		/// </summary>
		event Action GameConfigDataUpdatedEvent;

		/// <summary>
		/// The game config as JSON, as the server sent it; null until it has arrived.
		/// </summary>
		string GameConfigData { get; }
	}
}
