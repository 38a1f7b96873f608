using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps one live copy of each StaticScript: the prefab of the script's name under Resources, made on
/// first use and kept across scenes.
/// </summary>
public static class ResourceScriptManager
{
	private static Dictionary<Type, StaticScript> instances = new Dictionary<Type, StaticScript>();

	public static T GetInstance<T>(bool create) where T : StaticScript
	{
		StaticScript script;
		instances.TryGetValue(typeof(T), out script);
		if (script == null && create)
		{
			GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(typeof(T).Name));
			UnityEngine.Object.DontDestroyOnLoad(go);
			script = go.GetComponent<T>();
			instances[typeof(T)] = script;
		}
		return (T)script;
	}
}
