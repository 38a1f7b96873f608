using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// The fields of an AuthWWW request, sent url-encoded as the body of a POST.
/// </summary>
public class AuthWWWForm
{
	private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

	public void Add(string key, string value)
	{
		fields.Add(new KeyValuePair<string, string>(key, value ?? String.Empty));
	}

	public void Add(string key, int value)
	{
		Add(key, value.ToString());
	}

	public byte[] GetData()
	{
		StringBuilder body = new StringBuilder();
		foreach (KeyValuePair<string, string> field in fields)
		{
			if (body.Length > 0) body.Append('&');
			body.Append(Uri.EscapeDataString(field.Key)).Append('=').Append(Uri.EscapeDataString(field.Value));
		}
		return Encoding.UTF8.GetBytes(body.ToString());
	}
}
