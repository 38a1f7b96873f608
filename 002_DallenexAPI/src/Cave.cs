using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The "Cave" scene: the five monkeys in a row, the camera on the selected one, and the start of
/// the menus. It changes what the selected monkey wears: the customise arrows step through the
/// unlocked items of each slot (headItems ... addonItems), and outfits are put on or previewed.
/// </summary>
public class Cave : MonoBehaviour
{
	public BMonkey[] monkeyList = new BMonkey[0];
	public Camera mainCam;

	public List<CustomisableItem> headItems = new List<CustomisableItem>();
	public List<CustomisableItem> torsoItems = new List<CustomisableItem>();
	public List<CustomisableItem> legsItems = new List<CustomisableItem>();
	public List<CustomisableItem> feetItems = new List<CustomisableItem>();
	public List<CustomisableItem> addonItems = new List<CustomisableItem>();

	private static Cave instance;
	private const float monkeySpacing = 3f;
	private static readonly Vector3 cameraOffset = new Vector3(0, 1.5f, -6f);

	public static Cave GetInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
		// The monkeys stand in the scene; here they are made from their prefabs, one of each kind.
		if (monkeyList.Length == 0)
		{
			string[] idList = new string[] { "A", "B", "C", "D", "E" };
			monkeyList = new BMonkey[idList.Length];
			for (int i = 0; i < idList.Length; i++)
			{
				GameObject go = Instantiate(Resources.Load("BMonkey" + idList[i])) as GameObject;
				go.transform.position = new Vector3(i * monkeySpacing, 0, 0);
				monkeyList[i] = go.GetComponent<BMonkey>();
			}
		}
	}

	void Start()
	{
		PlayerProfile profile = PlayerProfile.GetInstance();
		for (int i = 0; i < monkeyList.Length; i++)
		{
			monkeyList[i].SetOutfit(profile.monkeys[i].outfit);
			monkeyList[i].RefreshCharacter();
		}
		LookAtMonkey(BMGameSettings.GetInstance().currentSelectedMonkey);
		UpdateItemLists();

		// A game over can ask for another first window than the main menu.
		if (GameModeSettings.overrideStartWindow != string.Empty)
		{
			WindowManager2.GetInstance().OpenWindow(GameModeSettings.overrideStartWindow);
			GameModeSettings.overrideStartWindow = string.Empty;
		}
		else
		{
			WindowManager2.GetInstance().GoToMainMenu();
		}
	}

	public BMonkey GetCurrentMonkey()
	{
		return monkeyList[BMGameSettings.GetInstance().currentSelectedMonkey];
	}

	private void LookAtMonkey(int id)
	{
		mainCam.transform.position = monkeyList[id].transform.position + cameraOffset;
		mainCam.transform.LookAt(monkeyList[id].transform.position + new Vector3(0, 1, 0));
	}

	/// <summary>Moves to the next monkey (dir +1) or the previous one (-1), and shows its details.</summary>
	public void ChangeCamera(int dir)
	{
		ResetToNormalOutfit();
		int id = Mathf.Clamp(BMGameSettings.GetInstance().currentSelectedMonkey + dir, 0, monkeyList.Length - 1);
		BMGameSettings.GetInstance().currentSelectedMonkey = id;
		if (PlayerProfile.GetInstance().monkeys[id].isUnlocked)
		{
			BMGameSettings.GetInstance().UpdateCurrentSelectedMonkey(id);
		}
		LookAtMonkey(id);
		UpdateItemLists();

		Window2 window = WindowManager2.GetInstance().currentWindow;
		if (window is MainMenu)
		{
			(window as MainMenu).CheckValidArrows();
			(window as MainMenu).ShowMonkeyDetails();
		}
		else if (window is MainLiteMenu)
		{
			(window as MainLiteMenu).CheckValidArrows();
			(window as MainLiteMenu).ShowMonkeyDetails();
		}
	}

	/// <summary>Fills the slot lists with the selected monkey's unlocked clothing and addons.</summary>
	public void UpdateItemLists()
	{
		headItems.Clear();
		torsoItems.Clear();
		legsItems.Clear();
		feetItems.Clear();
		addonItems.Clear();
		int characterId = Jungle.GetInstance().allMonkeySettings[BMGameSettings.GetInstance().currentSelectedMonkey].characterId;
		foreach (WearableItem item in Jungle.GetInstance().wardrobe.GetWearableItems(characterId))
		{
			if (item.isLocked) continue;
			if (item is AddonItem) addonItems.Add(item);
			else if (item.type == ItemType.HEAD) headItems.Add(item);
			else if (item.type == ItemType.TORSO) torsoItems.Add(item);
			else if (item.type == ItemType.LEGS) legsItems.Add(item);
			else feetItems.Add(item);
		}
	}

	public void ChangeHead(int dir) { ChangeSlot(headItems, dir); }
	public void ChangeTorso(int dir) { ChangeSlot(torsoItems, dir); }
	public void ChangeLegs(int dir) { ChangeSlot(legsItems, dir); }
	public void ChangeFeet(int dir) { ChangeSlot(feetItems, dir); }

	public void ChangeAddon(int dir)
	{
		Outfit outfit = GetCurrentMonkey().mainOutfit;
		int index = addonItems.IndexOf(outfit.GetAddon());
		outfit.addons.Clear();
		ChangeSlot(addonItems, dir, index);
	}

	private void ChangeSlot(List<CustomisableItem> items, int dir)
	{
		List<WearableItem> worn = GetCurrentMonkey().mainOutfit.GetAllWearableItems();
		ChangeSlot(items, dir, items.FindIndex(item => worn.Contains(item as WearableItem)));
	}

	/// <summary>Puts on the item dir steps from the one at index (wrapping round) and repaints the monkey.</summary>
	private void ChangeSlot(List<CustomisableItem> items, int dir, int index)
	{
		if (items.Count == 0) return;
		int next = ((index + dir) % items.Count + items.Count) % items.Count;
		BMonkey monkey = GetCurrentMonkey();
		monkey.mainOutfit.SetItem(items[next] as WearableItem);
		monkey.RefreshCharacter();
	}

	public void ChangeOutfit(OutfitItem outfit, bool isPreview, bool isRefresh)
	{
		Wardrobe wardrobe = Jungle.GetInstance().wardrobe;
		List<WearableItem> items = new List<WearableItem>();
		foreach (int id in outfit.clothingItems) items.Add(wardrobe.GetWearableItemById(id));
		foreach (int id in outfit.addonItems) items.Add(wardrobe.GetWearableItemById(id));
		ChangeOutfit(items, isPreview, isRefresh);
	}

	/// <summary>Puts the items on the selected monkey: for good, or only as a preview.</summary>
	public void ChangeOutfit(List<WearableItem> items, bool isPreview, bool isRefresh)
	{
		BMonkey monkey = GetCurrentMonkey();
		Outfit target = isPreview ? monkey.previewOutfit : monkey.mainOutfit;
		target.Clear(isPreview);
		foreach (WearableItem item in items)
		{
			if (item != null) target.SetItem(item);
		}
		monkey.isPreviewingOutfit = isPreview;
		if (isRefresh) monkey.RefreshCharacter();
	}

	public void ResetToNormalOutfit()
	{
		BMonkey monkey = GetCurrentMonkey();
		monkey.ResetPreviewOutfit();
		monkey.isEmptyOutfit = false;
		monkey.RefreshCharacter();
	}

	public void UnlockMonkey(int id)
	{
		monkeyList[id].DoSmallCelebrate(1);
	}

	public void GoToAchievements()
	{
		WindowManager2.GetInstance().OpenWindow("AchievementsMenu");
	}

	/// <summary>Back from the achievements: the camera returns to the monkey, and the main menu opens once that view has closed.</summary>
	public void GoToMonkeys()
	{
		LookAtMonkey(BMGameSettings.GetInstance().currentSelectedMonkey);
		StartCoroutine(OpenMainMenuWhenClosed());
	}

	private IEnumerator OpenMainMenuWhenClosed()
	{
		yield return null;
		while (WindowManager2.GetInstance().GetState() != WindowManagerState.EMPTY)
		{
			yield return null;
		}
		WindowManager2.GetInstance().GoToMainMenu();
	}
}
