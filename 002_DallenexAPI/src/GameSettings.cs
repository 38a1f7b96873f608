using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the game settings. Init asks the settings service for the settings JSON, sending the
/// additionalProperties along; the definition keeps the answer in PlayerPrefs. When the service
/// can't be reached the last saved answer is used, and before any was saved the defaults that
/// ship with the game (Resources/GameSettings.json). gameSettingsUpdated is raised after each load.
/// </summary>
public class GameSettings : MonoBehaviour
{
	public static string url = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("BACKEND_PORT") ?? "8642") + "/settings";

	public static Dictionary<string, string> additionalProperties = new Dictionary<string, string>();

	public static event Action gameSettingsUpdated;

	private static GameSettings _instance;

	public GameSettingsDefinition definition = new GameSettingsDefinition();
	public BuildSettings buildSettings = new BuildSettings();

	private float lastUpdateTime;

	public static GameSettings instance
	{
		get { return _instance; }
	}

	public double secondsSinceLastUpdate
	{
		get { return Time.realtimeSinceStartup - lastUpdateTime; }
	}

	public static void Init()
	{
		if (_instance == null)
		{
			GameObject go = new GameObject("GameSettings");
			DontDestroyOnLoad(go);
			_instance = go.AddComponent<GameSettings>();
		}
		_instance.RefreshGameSettings();
	}

	public void RefreshGameSettings()
	{
		StartCoroutine(Load());
	}

	IEnumerator Load()
	{
		string query = string.Empty;
		foreach (KeyValuePair<string, string> p in additionalProperties)
		{
			query += (query.Length == 0 ? "?" : "&") + Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value);
		}
		WWW www = new WWW(url + query);
		yield return www;

		if (www.error == null && new JSONWrapper(www.text).IsValid())
		{
			definition.UpdateJSON(www.text);
		}
		else
		{
			Debug.Log("GameSettings: no settings from " + url + " (" + www.error + "), using the saved ones");
			definition.editorRaw = (Resources.Load("GameSettings", typeof(TextAsset)) as TextAsset).text;
			definition.UpdateJSON();
		}
		lastUpdateTime = Time.realtimeSinceStartup;

		if (gameSettingsUpdated != null)
		{
			gameSettingsUpdated();
		}
	}
}
