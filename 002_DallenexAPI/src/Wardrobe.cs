using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every customisable item of every monkey, gathered from the content packs, with the textures
/// and clips they use. It keeps which items are locked; the profile keeps which were bought.
/// </summary>
public class Wardrobe : MonoBehaviour
{
	public AssetBundle[] bundles = new AssetBundle[5];
	public Texture2D[] clanIcons = new Texture2D[0];
	public Shader shader;

	private List<CustomisableItem> items = new List<CustomisableItem>();
	private Dictionary<int, List<Texture2D>> textures = new Dictionary<int, List<Texture2D>>();
	private Dictionary<int, List<AnimationClip>> clips = new Dictionary<int, List<AnimationClip>>();

	public void Init()
	{
		items.Clear();
		textures.Clear();
		clips.Clear();
	}

	public void AddWearableItemPack(WearableItemPack pack)
	{
		AddItems(pack.characterId, pack.outfits);
		AddItems(pack.characterId, pack.items);
		AddItems(pack.characterId, pack.addons);
		Of(textures, pack.characterId).AddRange(pack.textures);
	}

	public void AddAnimationPack(AnimationPack pack)
	{
		AddItems(pack.characterId, pack.animations);
		Of(clips, pack.characterId).AddRange(pack.clips);
	}

	private void AddItems(int characterId, CustomisableItem[] newItems)
	{
		foreach (CustomisableItem item in newItems)
		{
			item.characterId = characterId;
			items.Add(item);
		}
	}

	private static List<T> Of<T>(Dictionary<int, List<T>> byMonkey, int characterId)
	{
		List<T> list;
		if (!byMonkey.TryGetValue(characterId, out list))
		{
			list = new List<T>();
			byMonkey[characterId] = list;
		}
		return list;
	}

	public void RemoveItemsByMonkey(int characterId)
	{
		items.RemoveAll(item => item.characterId == characterId);
		textures.Remove(characterId);
		clips.Remove(characterId);
	}

	public void ApplyUnlockedItems(List<int> ids)
	{
		foreach (CustomisableItem item in items)
		{
			if (ids.Contains(item.id)) item.isLocked = false;
		}
	}

	/// <summary>Locks again every item that has a price; free items stay open.</summary>
	public void LockAllItems()
	{
		foreach (CustomisableItem item in items)
		{
			item.isLocked = item.costs.Length > 0;
		}
	}

	/// <summary>The items that the achievement of that id pays for, unlocked now that it is done.</summary>
	public List<CustomisableItem> CheckAchievementId(string achievementId)
	{
		List<Achievement> achievements = PlayerProfile.GetInstance().achievementManager.achievements;
		List<CustomisableItem> unlocked = items.FindAll(item => System.Array.Exists(item.costs, cost =>
			cost.type == ItemCostType.ACHIEVEMENT && cost.val < achievements.Count && achievements[cost.val].id == achievementId));
		foreach (CustomisableItem item in unlocked) item.isLocked = false;
		return unlocked;
	}

	public void CheckAchievements(List<Achievement> achievements)
	{
		foreach (CustomisableItem item in items)
		{
			foreach (ItemCost cost in item.costs)
			{
				if (cost.type == ItemCostType.ACHIEVEMENT && cost.val < achievements.Count && achievements[cost.val].IsComplete())
				{
					item.isLocked = false;
				}
			}
		}
	}

	public CustomisableItem GetCustomiseableItemById(int id)
	{
		return items.Find(item => item.id == id);
	}

	public WearableItem GetWearableItemById(int id)
	{
		return GetCustomiseableItemById(id) as WearableItem;
	}

	public AnimationItem GetAnimationItemById(int id)
	{
		return GetCustomiseableItemById(id) as AnimationItem;
	}

	/// <summary>The outfits of one kind of monkey, in their order of weight.</summary>
	public List<CustomisableItem> GetOutfits(MonkeyType type)
	{
		return OfType<OutfitItem>(type);
	}

	public List<CustomisableItem> GetAnimations(MonkeyType type)
	{
		return OfType<AnimationItem>(type);
	}

	private List<CustomisableItem> OfType<T>(MonkeyType type) where T : CustomisableItem
	{
		List<CustomisableItem> found = items.FindAll(item => item is T && item.characterId == (int)type);
		// OrderBy is stable, so items of equal weight keep their pack order.
		return new List<CustomisableItem>(System.Linq.Enumerable.OrderBy(found, item => item.orderWeight));
	}

	/// <summary>The wearables of one monkey, for the customise arrows.</summary>
	public List<WearableItem> GetWearableItems(int characterId)
	{
		List<WearableItem> found = new List<WearableItem>();
		foreach (CustomisableItem item in items)
		{
			if (item is WearableItem && item.characterId == characterId) found.Add(item as WearableItem);
		}
		return found;
	}

	public Texture2D GetTextureByName(int monkeyId, string name)
	{
		return Of(textures, monkeyId).Find(texture => texture != null && texture.name == name);
	}

	public AnimationClip GetAnimationByName(int monkeyId, string name)
	{
		return Of(clips, monkeyId).Find(clip => clip != null && clip.name == name);
	}
}
