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

	/// <summary>
	/// Pads the string on the left with zeros to the length given, e.g. "7" to "007".
	/// </summary>
	public static string ZeroPadLeft(this string s, int length)
	{
		return s.PadLeft(length, '0');
	}
}
