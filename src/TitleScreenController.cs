using UnityEngine;

/// <summary>
/// Title scene controller; holds the shape of the territory's EULA response.
/// </summary>
public class TitleScreenController : MonoBehaviour
{
	/// <summary>
	/// The EULA answer for the player's territory.
	/// </summary>
	[System.Serializable]
	public class CResponseEula
	{
		public CTexts texts;
	}

	/// <summary>
	/// The EULA texts in the territory's language.
	/// </summary>
	[System.Serializable]
	public class CTexts
	{
		public string short_eula;
		public string agree;
		public string play;
		public string agreement;
	}
}
