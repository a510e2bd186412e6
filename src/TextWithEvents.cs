using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// Label for marked-up text: links written as &lt;a href="target"&gt;words&lt;/a&gt; are kept
/// in links and shown as their words, and every other tag is dropped.
/// </summary>
public class TextWithEvents : UnityEngine.UI.Text
{
	public class Link
	{
		public string target;
		public string words;
	}

	private static readonly Regex s_linkPattern = new Regex("<a\\s+href\\s*=\\s*\"([^\"]*)\"[^>]*>(.*?)</a>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
	private static readonly Regex s_tagPattern = new Regex("<[^>]*>");

	private List<Link> m_links = new List<Link>();

	public List<Link> links
	{
		get { return m_links; }
	}

	public void ParseStringAndClean(string text)
	{
		m_links.Clear();

		foreach (Match match in s_linkPattern.Matches(text))
		{
			m_links.Add(new Link() { target = match.Groups[1].Value, words = s_tagPattern.Replace(match.Groups[2].Value, string.Empty) });
		}

		this.text = s_tagPattern.Replace(text, string.Empty);
	}
}
