using UnityEngine;

/// <summary>
/// A string kept in PlayerPrefs under key: reading current gives the stored value, or
/// defaultValue while nothing is stored; writing current stores it.
/// </summary>
public class DefaultedPlayerPrefString
{
	public string key;
	public string defaultValue;

	public DefaultedPlayerPrefString(string key, string defaultValue)
	{
		this.key = key;
		this.defaultValue = defaultValue;
	}

	public string current
	{
		get { return PlayerPrefs.GetString(key, defaultValue); }
		set
		{
			PlayerPrefs.SetString(key, value);
			PlayerPrefs.Save();
		}
	}

	public static explicit operator string(DefaultedPlayerPrefString pref)
	{
		return pref.current;
	}
}
