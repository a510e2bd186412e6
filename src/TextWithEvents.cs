using System.Text.RegularExpressions;

/// <summary>
/// Label for marked-up text: tags are dropped and the words between them shown.
/// </summary>
public class TextWithEvents : UnityEngine.UI.Text
{
	private static readonly Regex s_tagPattern = new Regex("<[^>]*>");

	public void ParseStringAndClean(string text)
	{
		this.text = s_tagPattern.Replace(text, string.Empty);
	}
}
