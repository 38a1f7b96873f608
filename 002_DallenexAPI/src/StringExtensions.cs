using System.Net;

public static class StringExtensions
{
	/// <summary>
	/// Turns HTML character references such as &amp;amp; or &amp;#39; back into the characters.
	/// </summary>
	public static string DecodeHtmlChars(string s)
	{
		return WebUtility.HtmlDecode(s);
	}
}
