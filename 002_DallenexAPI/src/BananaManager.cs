/*
 * Spawns one banana from the Jungle's banana prefab at each holder, parented to that holder, and
 * later destroys every banana it spawned.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bananas the monkey holds during its banana-bomb move.
/// </summary>
public class BananaManager : MonoBehaviour
{
	public Transform[] holders;
	/// <summary>
	/// Each CreateBananas call appends to this list, so two calls without a DestroyBananas between
	/// them leave both sets listed, and they are destroyed together.
	/// </summary>
	private List<GameObject> bananas = new List<GameObject>();

	public void CreateBananas()
	{
		GlobalObjectData banana = Jungle.GetInstance().banana;
		foreach (Transform holder in holders)
		{
			GameObject b = Spawner.Spawn(banana.prefab, holder.position, holder.rotation);
			b.transform.parent = holder;
			bananas.Add(b);
		}
	}

	public void DestroyBananas()
	{
		foreach (GameObject b in bananas)
		{
			Spawner.Destroy2(b);
		}
		bananas.Clear();
	}
}
