/*
 * Pools instances of chosen prefabs. Awake initializes each ObjectCache and stores itself in a
 * static field. Spawn takes the next object from the cache whose prefab matches, positions and
 * activates it, and falls back to Instantiate when no cache matches or no Spawner exists. Destroy2
 * deactivates objects that came from a cache and destroys all others.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class Spawner : MonoBehaviour {
	
	public static Spawner spawner;
	
	public ObjectCache[] caches;
	
	
	private Dictionary<GameObject, bool> activeCachedObjects;
	
	void Awake ()
	{
		spawner = this;
		
		int totalCacheSize = 0;
		
		for(int i=0; i< caches.Length; i++)
		{
			caches[i].Initialize();
			totalCacheSize += caches[i].cacheSize;
		}
		
		activeCachedObjects = new Dictionary<GameObject, bool>();
	}
	
	public static GameObject Spawn (GameObject prefab, Vector3 position, Quaternion rotation ) 
	{
		ObjectCache targetCache = null;
		
		if(spawner)
		{
			for(int i=0; i< spawner.caches.Length; i++)
			{
				// If more than one cache holds the same prefab, the last match is used.
				if(spawner.caches[i].prefab ==prefab)
				{
					targetCache = spawner.caches[i];
				}
			}
		}
		
		if(targetCache==null)
		{
			return Instantiate(prefab, position, rotation) as GameObject;
		}
		else
		{
			GameObject objToReturn = targetCache.GetNextObjectInCache();
			objToReturn.transform.position = position;
			objToReturn.transform.rotation = rotation;
			objToReturn.SetActive(true);
			spawner.activeCachedObjects[objToReturn] = true;
			return objToReturn;
		}
	}
	
	public static void Destroy2( GameObject objectToDestroy )
	{
		if(spawner && spawner.activeCachedObjects.ContainsKey(objectToDestroy) )
		{
			Debug.Log ("--1");
			objectToDestroy.SetActive(false);
			spawner.activeCachedObjects[objectToDestroy] = false;
		}
		else
		{
			Debug.Log ("--2");
			Destroy (objectToDestroy);
		}
	}
}
