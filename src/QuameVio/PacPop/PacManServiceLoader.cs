using System.IO;
using Newtonsoft.Json;
using QuameVio.ServerService;
using UnityEngine;

namespace QuameVio.PacPop
{
	/// <summary>
	/// The game's service loader: adds the level database service and reads the game config.
	/// </summary>
	public class PacManServiceLoader : BaseServiceLoader
	{
		private static readonly JsonSerializerSettings s_replaceSettings = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace };

		protected override void Awake()
		{
			base.Awake();
			if (Get == this)
			{
				AddService(new ServerSideLevelDatabase());
			}
		}

		/// <summary>
		/// The shipped default game config with whatever the server sent laid over it, so a value
		/// the server left out keeps its default. Never null.
		/// </summary>
		public PacManGameConfigData SafelyGetServerGameData()
		{
			TextAsset defaultFile = Resources.Load<TextAsset>(Path.GetFileNameWithoutExtension(ABGroupInfo.DEFAULT_GAME_CONFIG_FILE));
			PacManGameConfigData gameConfigData = JsonConvert.DeserializeObject<PacManGameConfigData>(defaultFile.text);

			if (ServiceExists<IServerService>())
			{
				string serverData = GetService<IServerService>().GameConfigData;
				if (string.IsNullOrEmpty(serverData) == false)
				{
					JsonConvert.PopulateObject(serverData, gameConfigData, s_replaceSettings);
				}
			}
			return gameConfigData;
		}
	}
}
