using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What a monkey wears: one wearable item a slot (head, torso, legs, feet) and its addons. It is
/// stored as the item ids joined by "`"; ids the wardrobe doesn't hold yet are kept as they are.
/// onUpdated is raised when an item is put on.
/// </summary>
public class Outfit
{
	public List<AddonItem> addons = new List<AddonItem>();
	public bool isEmpty = true;
	public event Action onUpdated;

	private Dictionary<ItemType, WearableItem> slots = new Dictionary<ItemType, WearableItem>();
	private List<string> unknownIds = new List<string>();
	private List<GameObject> activeAddons = new List<GameObject>();

	/// <summary>Puts the item on, in place of what was in its slot; an addon goes with the others.</summary>
	public void SetItem(WearableItem item)
	{
		Add(item);
		if (onUpdated != null) onUpdated();
	}

	private void Add(WearableItem item)
	{
		if (item is AddonItem) addons.Add(item as AddonItem);
		else slots[item.type] = item;
		isEmpty = false;
	}

	/// <summary>Takes everything off; with isDestroyAddons the addon models shown are destroyed too.</summary>
	public void Clear(bool isDestroyAddons)
	{
		if (isDestroyAddons) DestroyActiveAddons();
		slots.Clear();
		addons.Clear();
		unknownIds.Clear();
		isEmpty = true;
	}

	public AddonItem GetAddon()
	{
		return addons.Count > 0 ? addons[0] : null;
	}

	public List<WearableItem> GetAllWearableItems()
	{
		return new List<WearableItem>(slots.Values);
	}

	public string GetData()
	{
		List<string> ids = new List<string>();
		foreach (WearableItem item in slots.Values) ids.Add(item.id.ToString());
		foreach (AddonItem item in addons) ids.Add(item.id.ToString());
		ids.AddRange(unknownIds);
		return string.Join("`", ids.ToArray());
	}

	public void LoadData(string data)
	{
		LoadData(data.Split(new char[] { '`' }, StringSplitOptions.RemoveEmptyEntries));
	}

	public void LoadData(string[] data)
	{
		Clear(false);
		foreach (string id in data)
		{
			int itemId;
			WearableItem item = int.TryParse(id, out itemId) ? Jungle.GetInstance().wardrobe.GetWearableItemById(itemId) : null;
			if (item != null)
			{
				Add(item);
			}
			else if (id.Length > 0)
			{
				unknownIds.Add(id);
			}
		}
	}

	public void AddActiveAddon(GameObject addon)
	{
		activeAddons.Add(addon);
	}

	public void DestroyActiveAddons()
	{
		foreach (GameObject addon in activeAddons) UnityEngine.Object.Destroy(addon);
		activeAddons.Clear();
	}

	public void HideActiveAddons()
	{
		foreach (GameObject addon in activeAddons) addon.SetActive(false);
	}

	public void ShowActiveAddons()
	{
		foreach (GameObject addon in activeAddons) addon.SetActive(true);
	}
}
