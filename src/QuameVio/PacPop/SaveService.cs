using Newtonsoft.Json;
using QuameVio.GameLib.Scripts;
using UnityEngine;

namespace QuameVio.PacPop
{
	/// <summary>
	/// Keeps the player's data in the player prefs: read on first use, written when the service is
	/// destroyed.
	/// </summary>
	public class SaveService : MonoBehaviour
	{
		private const string PREF_NAME = "PlayerData";

		private PlayerData m_playerData;
		public PlayerData playerData
		{
			get
			{
				if (m_playerData == null)
				{
					string saved = PlayerPrefs.GetString(PREF_NAME, string.Empty);
					m_playerData = string.IsNullOrEmpty(saved) ? new PlayerData() : JsonConvert.DeserializeObject<PlayerData>(saved);
				}
				return m_playerData;
			}
		}

		/// <summary>
		/// The data is written when the service goes with its scene.
		/// </summary>
		void OnDestroy()
		{
			if (m_playerData != null)
			{
				PlayerPrefs.SetString(PREF_NAME, JsonConvert.SerializeObject(m_playerData));
				PlayerPrefs.Save();
			}
		}
	}
}
