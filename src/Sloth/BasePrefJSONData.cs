using Newtonsoft.Json;
using UnityEngine;

namespace Sloth
{
	/// <summary>
	/// Data kept in the player prefs as JSON under its pref name, stamped with its format version.
	/// </summary>
	public abstract class BasePrefJSONData<T> where T : BasePrefJSONData<T>, new()
	{
		protected abstract string GetPrefName { get; }

		public abstract string Version { get; set; }

		public void Save()
		{
			PlayerPrefs.SetString(GetPrefName, JsonConvert.SerializeObject(this));
			PlayerPrefs.Save();
		}

		/// <summary>
		/// The saved data, or new data when none is saved.
		/// </summary>
		public static T Load()
		{
			T data = new T();
			string json = PlayerPrefs.GetString(data.GetPrefName, string.Empty);
			if (string.IsNullOrEmpty(json))
				return data;
			return JsonConvert.DeserializeObject<T>(json);
		}
	}
}
