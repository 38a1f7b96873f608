using System.Net;
using System.Text;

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

	/// <summary>
	/// The MD5 hash of the string's UTF-8 bytes as 32 lower-case hex digits.
	/// </summary>
	public static string MD5(this string s)
	{
		byte[] hash = System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(s));
		StringBuilder hex = new StringBuilder();
		foreach (byte b in hash) hex.Append(b.ToString("x2"));
		return hex.ToString();
	}
}
