/*
 * Persistent game-wide singleton, created from the "Jungle" Resources prefab, that holds the
 * wardrobe and weapon data. On first access it hooks settings updates, remote actions, daily
 * bonuses and earned-currency events. These add currency to the player profile and open reward
 * alerts. It also maps XP and score to levels and ranks, and applies item cost overrides. Outfits
 * are loaded either from Resources or from downloaded asset bundles; after a bundle replaces a
 * character's assets, that character's saved outfit is restored. Static helpers open options,
 * restart training and show trial info.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Jungle : MonoBehaviour
{
    public Wardrobe wardrobe;
    public GlobalObjectData shotgun;
    public GlobalObjectData mace;
    public GlobalObjectData shield;
    public GlobalObjectData blowPipe;
    public GlobalObjectData blowDart;
    public GlobalObjectData gatlingGun;
    public GlobalObjectData banana;
    [HideInInspector]
    public bool isNewCharacterDataAvailable;
    public JungleAndroidSubTarget androidSubTarget;
    public bool isLite = false;
    public bool isFullyLoaded = false;
    public bool isAmazon;
    public bool isPaused = false;
	public static bool isTrialExpired = false;
	public static string trialInfo = string.Empty;
	

    private static Jungle instance;
    /// <summary>
    /// Replaced by the settings array whenever CheckCharacterAssetBundles runs.
    /// </summary>
    public BMonkeySettings[] allMonkeySettings = new BMonkeySettings[5];
    public AILevel[] aiLevels = new AILevel[3];

    public string debugStr = string.Empty;

    public static Jungle GetInstance()
    {
        if (instance == null)
        {
            // Event subscriptions and wardrobe setup happen only here, on first creation, and
            // DontDestroyOnLoad keeps the object across scenes.
            GameObject go = Instantiate(Resources.Load("Jungle", typeof(GameObject))) as GameObject;
            instance = go.GetComponent<Jungle>();
            instance.wardrobe.Init();
            GameSettings.gameSettingsUpdated += instance.OnGameSettingsUpdated;
            RemoteActionManager.onRemoteAction += instance.OnRemoteAction;
            DailyBonusManager.onDailyBonusTriggered += instance.OnDailyBonusTriggered;
            TapjoyHandler.onCurrencyEarnedEvent += instance.OnCurrencyEarnedEvent;
            DontDestroyOnLoad(go);
        }

        return instance;
    }

    public void OnDailyBonusTriggered(DailyBonus bonus)
    {
        // Bonus types other than the three known strings fall back to ENERGY.
        DailyBonusType type = DailyBonusType.ENERGY;
        switch (bonus.type)
        {
            case "energy":
                type = DailyBonusType.ENERGY;
                break;
            case "coins":
                type = DailyBonusType.COINS;
                break;
            case "gems":
                type = DailyBonusType.GEMS;
                break;
        }

        WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertDailyBonusMenu", new AlertDailyBonusMenuParams { type = type, amount = bonus.amount, isFirst = bonus.isFirst });
    }

    public void OnCurrencyEarnedEvent(string currencyID, int amount)
    {
        // A currency id that matches none of the three adds nothing but still opens the alert as
        // COINS.
        DailyBonusType type = DailyBonusType.COINS;
        if (PlayerProfile.GetInstance().coins.tapjoyID == currencyID)
        {
            type = DailyBonusType.COINS;
            PlayerProfile.GetInstance().coins.AddAmount(amount);
        }
        else if (PlayerProfile.GetInstance().gems.tapjoyID == currencyID)
        {
            type = DailyBonusType.GEMS;
            PlayerProfile.GetInstance().gems.AddAmount(amount);
        }
        else if (PlayerProfile.GetInstance().energy.tapjoyID == currencyID)
        {
            type = DailyBonusType.ENERGY;
            PlayerProfile.GetInstance().energy.AddAmount(amount);
        }
        WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertAwardedMenu", new AlertAwardedMenuParams { type = type, rewardAmount = amount });
    }

    /// <summary>
    /// Steps up while xp meets the threshold, capped at the last index, so it returns the count of
    /// thresholds met. For example, thresholds 0, 100, 250 with xp 150 step 0, then 1, then stop at
    /// 250, returning 2.
    /// </summary>
    public int GetXPLevel(int xp)
    {
        XPLevel[] levels = GameSettings.instance.definition.xpLevels;
        int xpLevel = 0;
        while (xp >= levels[xpLevel].xpRequired)
        {
            if (xpLevel < levels.Length - 1)
            {
                xpLevel++;
            }
            else
            {
                break;
            }
        }
        return xpLevel;
    }

    /// <summary>
    /// Returns the highest rank whose requiredScore is met. For example, thresholds 0, 1000, 2000
    /// and score 1500 stop at index 2 and return levels[1]. At or above the last threshold, the
    /// extra increment before break makes index-1 the last rank. The score must reach
    /// levels[0].requiredScore, or the index becomes -1.
    /// </summary>
    public Rank GetRankLevel(int score)
    {
        Rank[] levels = GameSettings.instance.definition.rankLevels;
        int rankLevel = 0;
        while (score >= levels[rankLevel].requiredScore)
        {
            if (rankLevel < levels.Length - 1)
            {
                rankLevel++;
            }
            else
            {
                rankLevel++;
                break;
            }
        }
        return levels[rankLevel - 1];
    }

    /// <summary>
    /// After new settings arrive, recomputes the new-character flag, asks an open main menu to
    /// check for updates, and reapplies cost overrides.
    /// </summary>
    void OnGameSettingsUpdated()
    {
        isNewCharacterDataAvailable = CheckCharacterAssetBundles();
        if (WindowManager2.GetInstance().currentWindow != null && WindowManager2.GetInstance().currentWindow is MainMenu)
        {
            (WindowManager2.GetInstance().currentWindow as MainMenu).CheckForNewUpdates();
        }
        UpdateItemCosts();
    }

    public void UpdateItemCosts()
    {
        // Overrides for ids missing from the wardrobe are skipped; an expiration of 0 leaves the
        // item's current expiration.
        int count = GameSettings.instance.definition.overrideCosts.Length;
        for (int i = 0; i < count; i++)
        {
            OverrideItemCost c = GameSettings.instance.definition.overrideCosts[i];
            CustomisableItem item = wardrobe.GetCustomiseableItemById(c.itemId);
            if (item != null)
            {
                item.costs = c.costs;
                if (c.expiration != 0)
                {
                    item.expiration = c.expiration;
                }
                item.orderWeight = c.weight;
            }
        }
    }
    void OnRemoteAction(RemoteAction action)
    {
        Debug.Log("---action.type:" + action.type);
        Debug.Log("---action.payload:" + action.payload);
        // Currency payloads must parse as integers, and anything else is ignored. "review" does
        // nothing, and "internal" with "fullyloaded" starts that purchase.
        switch (action.type)
        {
            case "coins":
                int a = 0;
                bool succ = Int32.TryParse(action.payload, out a);
                if (succ)
                {
                    PlayerProfile.GetInstance().coins.AddAmount(a);
                }
                break;
            case "gems":
                int g = 0;
                bool succ1 = Int32.TryParse(action.payload, out g);
                if (succ1)
                {
                    PlayerProfile.GetInstance().gems.AddAmount(g);
                }
                break;
            case "energy":
                int e = 0;
                bool succ2 = Int32.TryParse(action.payload, out e);
                if (succ2)
                {
                    PlayerProfile.GetInstance().energy.AddAmount(e);
                }
                break;
            case "review":
                break;
            case "internal":
                if (action.payload == "fullyloaded")
                {
                    StoreManager.instance.MakePurchase(IAPManager.GetIAP(IAPManager.IAP.FULLY_LOADED));
                }
                break;
        }
    }

    public void StartLoadLocalOutfits()
    {
        StartCoroutine(LoadLocalOutfits(null, 0, 0));
    }

    public IEnumerator LoadLocalOutfits(UIMaskQuad progBar, float startVal, float barFactor)
    {
        string[] idList = new string[] { "A", "B", "C", "D", "E" };
        // Loads the five core outfit prefabs by letter, waiting half a second after each.
        for (int i = 0; i < idList.Length; i++)
        {
            GameObject coreGO = Resources.Load("Outfits/BMonkey" + idList[i] + "-Core") as GameObject;
            wardrobe.AddWearableItemPack(coreGO.GetComponent<WearableItemPack>());
            wardrobe.AddAnimationPack(coreGO.GetComponent<AnimationPack>());
            yield return new WaitForSeconds(.5f);
        }
    }

    /// <summary>
    /// Points allMonkeySettings at the settings array and reports whether any entry is flagged new.
    /// </summary>
    public bool CheckCharacterAssetBundles()
    {
        allMonkeySettings = GameSettings.instance.definition.allMonkeySettings;

        bool isNew = false;
        for (int i = 0; i < allMonkeySettings.Length; i++)
        {
            if(allMonkeySettings[i].isNew)
            {
                isNew = true;
            }
        }
        return isNew;
    }

    public void StartLoadCharacterAssetBundles()
    {
        StartCoroutine(LoadCharacterAssetBundles(null, 0, 0));
    }


    public IEnumerator LoadCharacterAssetBundles(UIMaskQuad progBar, float startVal, float barFactor)
    {
        Debug.Log("Jungle.LoadCharacterAssetBundles()");
        // Only entries flagged new are queued; with none, the coroutine ends at once.
        bool isNew = CheckCharacterAssetBundles();
        if (isNew)
        {
            int len = allMonkeySettings.Length;
            Queue<BMonkeySettings> itemQueue = new Queue<BMonkeySettings>();
            for(int l =0; l < len; l ++)
            {
                if(allMonkeySettings[l].isNew)
                {
                    itemQueue.Enqueue(allMonkeySettings[l]);
                }
            }
            int total = itemQueue.Count;
            int count = 0;
            // Each bundle gets an equal share of the bar. For example, with 4 bundles each is
            // 0.25, and the second one at 50% gives 1*0.25 + 0.25*0.5 = 0.375, shown as startVal +
            // 0.375*barFactor.
            float each = 1f / total;

            while (itemQueue.Count > 0)
            {
                BMonkeySettings nextItem = itemQueue.Dequeue();
                string savedOutfit = string.Empty;
                bool isResetting = false;
                // If the character already has a bundle, it is unloaded with its loaded assets,
                // and the current outfit is saved and cleared. The character's wardrobe items are
                // then removed before the download.
                if (wardrobe.bundles[nextItem.characterId] != null)
                {
                    isResetting = true;
                    wardrobe.bundles[nextItem.characterId].Unload(true);
                    savedOutfit = Cave.GetInstance().monkeyList[nextItem.characterId].mainOutfit.GetData();
                    Cave.GetInstance().monkeyList[nextItem.characterId].mainOutfit.Clear(false);
                }
                wardrobe.RemoveItemsByMonkey(nextItem.characterId);

                string[] stringSeparators = new string[] { "[platform]" };
                // Replaces each "[platform]" marker with "Standalone", so "bundles/[platform]/a"
                // becomes "bundles/Standalone/a".
                string[] urlParts = nextItem.url.Split(stringSeparators, StringSplitOptions.None);
                string url = string.Join("Standalone", urlParts);

                // A random query value is appended to the URL, and the settings version is passed
                // as the cache version.
                WWW www = WWW.LoadFromCacheOrDownload(url + "?rnd=" + UnityEngine.Random.Range(0, 999999), nextItem.version);
                
                float per;
                while ( !www.isDone )
                {
                    per = count * each + each * www.progress;
                    if (progBar != null)
                    {
                        progBar.UpdateValue(startVal + per * barFactor);
                    }
                    yield return null;
                }

                // Once done, the bar is set to the exact end of this bundle's share.
                per = count * each + each;
                if(progBar != null)
                {
                	progBar.UpdateValue(startVal + per * barFactor);
				}

                // On error, only a log is written and isNew stays true; count still advances so
                // the bar keeps moving.
                if (www.error != null)
                {
                    Debug.Log("   error:" + www.error);
                }
                else
                {
                    wardrobe.bundles[nextItem.characterId] = www.assetBundle;

                    WearableItemPack pack = ((GameObject)www.assetBundle.mainAsset).GetComponent<WearableItemPack>();

                    if (pack != null)
                    {
                        debugStr += "AddWearableItemPack - pack:" + pack.name + "\n";
                        wardrobe.AddWearableItemPack(pack);
                    }

                    AnimationPack animationPack = ((GameObject)www.assetBundle.mainAsset).GetComponent<AnimationPack>();
                    if (animationPack != null)
                    {
                        wardrobe.AddAnimationPack(animationPack);
                    }
                    // Cleared only after a successful load, so a failed bundle is still reported
                    // as new on the next check.
                    nextItem.isNew = false;

                    if (isResetting)
                    {
                        Cave.GetInstance().monkeyList[nextItem.characterId].SetBaseTexture();
                    }

                    // A saved outfit is reapplied. The selected monkey is refreshed now; others
                    // are flagged to refresh later.
                    if (savedOutfit != string.Empty)
                    {
                        Cave.GetInstance().monkeyList[nextItem.characterId].mainOutfit.LoadData(savedOutfit);
                        if (nextItem.characterId == BMGameSettings.GetInstance().currentSelectedMonkey)
                        {
                            Cave.GetInstance().monkeyList[nextItem.characterId].RefreshCharacter();
                        }
                        else
                        {
                            PlayerProfile.GetInstance().monkeys[nextItem.characterId].isNeedingRefresh = true;
                        }
                    }
                }
                count++;
            }
            // Cleared after the loop even if some downloads failed.
            isNewCharacterDataAvailable = false;
        }
        else
        {
            yield break;
        }
    }

    public static void ShowOptions()
    {
        if (WindowManager2.GetInstance("Alerts").currentWindow != null && WindowManager2.GetInstance("Alerts").currentWindow.name == "AlertTestGameMenu")
        {
            WindowManager2.GetInstance("Alerts").CloseWindow();
        }
        // A time scale of 0 pauses time-driven gameplay while options are open.
        Time.timeScale = 0;
        WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertOptionsMenu");
    }

    public static void ReplayTraining()
    {
        GameModeSettings.mode = GameMode.TRAINING;
        SceneLoader.GetInstance().LoadScene("Game");
    }
	
	
	/// <summary>
	/// Always stores the text, but updates the label only when the instance exists and the current
	/// window is the main menu.
	/// </summary>
	public static void SetTrialInfo(string in_trialInfo)
	{
		trialInfo = in_trialInfo;
		if(instance != null && WindowManager2.GetInstance().currentWindow != null && WindowManager2.GetInstance().currentWindow is MainMenu)
		{
			(WindowManager2.GetInstance().currentWindow as MainMenu).singlePlayerTrialLabel.text = trialInfo;
			(WindowManager2.GetInstance().currentWindow as MainMenu).singlePlayerTrialLabel.Commit();
		}
	}
}
