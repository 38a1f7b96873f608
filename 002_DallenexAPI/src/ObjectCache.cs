using System;
using UnityEngine;

/// <summary>
/// A pool of inactive copies of one prefab for Spawner: Initialize makes cacheSize copies, and
/// GetNextObjectInCache hands them out in turn, reusing the oldest when all are out.
/// </summary>
[Serializable]
public class ObjectCache
{
	public GameObject prefab;
	public int cacheSize = 10;

	private GameObject[] objects;
	private int cacheIndex;

	public void Initialize()
	{
		objects = new GameObject[cacheSize];
		for (int i = 0; i < cacheSize; i++)
		{
			objects[i] = UnityEngine.Object.Instantiate(prefab) as GameObject;
			objects[i].SetActive(false);
			objects[i].name = objects[i].name + i;
		}
	}

	public GameObject GetNextObjectInCache()
	{
		GameObject next = objects[cacheIndex];
		cacheIndex = (cacheIndex + 1) % objects.Length;
		next.SetActive(false);
		return next;
	}
}
