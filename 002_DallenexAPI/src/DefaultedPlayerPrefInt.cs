using UnityEngine;

/// <summary>
/// An int kept in PlayerPrefs under key: reading current gives the stored value, or
/// defaultValue while nothing is stored; writing current stores it.
/// </summary>
public class DefaultedPlayerPrefInt
{
	public string key;
	public int defaultValue;

	public DefaultedPlayerPrefInt(string key, int defaultValue)
	{
		this.key = key;
		this.defaultValue = defaultValue;
	}

	public int current
	{
		get { return PlayerPrefs.GetInt(key, defaultValue); }
		set
		{
			PlayerPrefs.SetInt(key, value);
			PlayerPrefs.Save();
		}
	}
}
