/*
 * Holds the player's progress (match stats, four currencies, five monkey profiles, unlocked
 * customisable item ids and achievements) and keeps it in step with the Dallenex server.
 * GetInstance builds the profile once, and Init creates the currencies, loads the stored item ids
 * from PlayerPrefs and subscribes to currency, monkey and login events. A currency change calls
 * Sync at once unless auto-sync is off, while a monkey change only sets a flag that
 * CheckQueuedSync later turns into one Sync. Sync starts DoSync as a coroutine to send a
 * SyncUserRequest, and isPopulatingFromDallenex keeps a second sync from starting until
 * OnSyncComplete runs. PopulateFromJSON and ConvertToJSON map the profile to and from server JSON,
 * and additions not yet synced are kept in an EarnedCurrencyStore and re-added on login.
 */
using System;
using JungleGem;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DallenexAPI;
using Ionic.Zlib;

/// <summary>
/// Implements IJSONEncodable through PopulateFromJSON and ConvertToJSON, so the keys they use, such
/// as "gems1", "unlocked_items" and "monkeyN_xp", must stay the same in both.
/// </summary>
public class PlayerProfile : IJSONEncodable
{
    public int played;
    public int won;
    public int rating;

    public int streak;
    public int kills;
    public int damageDealt;

    /// <summary>
    /// When true, currency updates no longer call Sync; CheckLogIn sets it while it re-adds the
    /// stored amounts.
    /// </summary>
    public bool isDisabledAutoSync;

    /// <summary>
    /// Always five slots, because ConvertToJSON indexes 0 to 4 by hand, while Init, Reset and
    /// PopulateFromJSON loop over Length.
    /// </summary>
    public MonkeyProfile[] monkeys = new MonkeyProfile[5];

    public Currency coins;
    public Currency gems1;
    public Currency gems2;
    public Currency energy;

    public AchievementManager achievementManager;

    private int dataId = 1; //used for local saving, so you change it when you change the profile data structure

    /// <summary>
    /// Records additions to coins, gems1 and energy since the last successful sync; OnSyncComplete
    /// clears it on success and CheckLogIn re-adds whatever is left.
    /// </summary>
    private EarnedCurrencyStore earnedCurrencyStore;

    /// <summary>
    /// True while a sync request is in flight and while PopulateFromJSON runs; Sync does nothing in
    /// that window, so those calls are dropped rather than queued.
    /// </summary>
    private bool isPopulatingFromDallenex = false;
    private bool isQueuedSync = false;
    private bool isGiveInfiniteEnergy = false;
    /// <summary>
    /// While true, OnAddCurrency records nothing, so amounts re-added from the store in CheckLogIn
    /// are not counted twice; only OnSyncComplete clears it.
    /// </summary>
    private bool isUpdatingEarnedCurrency = false;

    public string debugStr = "";

    private static PlayerProfile instance;

    public List<int> availableCustomisableItemIds = new List<int>();

    private string _username = "YOU";

    //extra payload string field on server we can save custom data to
    //format {"gems":105,"energy":15,...}
    private string extraPayload = "";

    public PlayerProfile()
    {

    }

    /// <summary>
    /// Creates the profile and runs Init on the first call only; every later call returns the same
    /// object.
    /// </summary>
    public static PlayerProfile GetInstance()
    {
        if (instance == null)
        {
            instance = new PlayerProfile();
            instance.Init();
        }
        return instance;
    }

    private void Init()
    {
        earnedCurrencyStore = (EarnedCurrencyStore)ScriptableObject.CreateInstance(typeof(EarnedCurrencyStore));

        // The "check1" key lets this block run once per device: if "doneCaveIntro" is already 1 at
        // that moment, the flag and "hI" are set so energy starts at 999999 below.
        if (PlayerPrefs.GetInt("check1", 0) == 0)
        {
            int tempInt = PlayerPrefs.GetInt("doneCaveIntro", 0);
            if (tempInt == 1)
            {
                isGiveInfiniteEnergy = true;
                PlayerPrefs.SetInt("hI", 1);
            }
            PlayerPrefs.SetInt("check1", 1);
        }
        Debug.Log("---isGiveInfiniteEnergy:"+isGiveInfiniteEnergy);

        // The dataId values set here (1, 11, 12, 13) are what OnAddCurrency switches on to choose
        // a field of the earned store.
        coins = new Currency((int)GameSettings.instance.definition.startCoins);
        coins.dataId = 1;
        // The delegate reads coins each time it is invoked, so it gives the current amount and not
        // the starting one.
        ReflectiveStrings.Add("[Coins]", delegate ()
        {
            return coins.GetAmount().ToString();
        }
        );

        for (int i = 0; i < monkeys.Length; i++)
        {
            // Monkey i takes the xpStart of the settings entry at the same index, so
            // allMonkeySettings needs at least five entries.
            monkeys[i] = new MonkeyProfile(i, 3 + i, GameSettings.instance.definition.allMonkeySettings[i].xpStart);
        }

        gems1 = new Currency((int)GameSettings.instance.definition.startGems1);
        gems1.dataId = 11; 
        gems1.tapjoyID = "YOUR_TAPJOY_GEMS_CURRENCY_ID";
        ReflectiveStrings.Add("[Gems]", delegate ()
        {
            return gems1.GetAmount().ToString();
        }
        );

        gems2 = new Currency((int)GameSettings.instance.definition.startGems2);
        gems2.dataId = 12;
        ReflectiveStrings.Add("[Gems2]", delegate ()
        {
            return gems2.GetAmount().ToString();
        }
        );

        int energyAmount = (int)GameSettings.instance.definition.startEnergy;
        // When "hI" or "hF" is 1, or the flag above is set, energy is built with 999999 and set to
        // 999999 again; IsInfiniteEnergy reads any amount above 99999 as infinite.
        if (PlayerPrefs.GetInt("hI", 0) == 1 ||
            PlayerPrefs.GetInt("hF", 0) == 1 ||
            isGiveInfiniteEnergy)
        {
            energyAmount = 999999;
        }
        energy = new Currency(energyAmount);
        if (PlayerPrefs.GetInt("hI", 0) == 1 ||
            PlayerPrefs.GetInt("hF", 0) == 1 ||
            isGiveInfiniteEnergy)
        {
            energy.SetAmount(999999, true);
        }
        energy.dataId = 13;
        energy.tapjoyID = "YOUR_TAPJOY_ENERGY_CURRENCY_ID";
        ReflectiveStrings.Add("[Energy]", delegate ()
        {
            return energy.GetAmount().ToString();
        }
        );

        // Runs before any handler is attached and only fills availableCustomisableItemIds.
        GetStoredProfile();

        // Handlers are attached only after the starting amounts and the 999999 energy are in
        // place, so those first values start no sync and add nothing to the earned store.
        coins.onUpdateAmount += OnUpdateCurrency;
        gems1.onUpdateAmount += OnUpdateCurrency;
        gems2.onUpdateAmount += OnUpdateCurrency;
        energy.onUpdateAmount += OnUpdateCurrency;
        coins.onIncrementAmount += OnAddCurrency;
        gems1.onIncrementAmount += OnAddCurrency;
        gems2.onIncrementAmount += OnAddCurrency;
        energy.onIncrementAmount += OnAddCurrency;

        for (int i = 0; i < monkeys.Length; i++)
            monkeys[i].onUpdated +=  OnUpdateMonkey;

        achievementManager = AchievementManager.GetInstance();

        DallenexClientAPI.OnUserLoginStateChange += OnUserLoginStateChange;
        DallenexClientAPI.OnUserLoginEvent += OnUserLoginEvent;

        // Writes the "check1" and "hI" flags to disk now instead of waiting for a later save.
        PlayerPrefs.Save();
    }

    void OnUpdateCurrency(Currency currency, int oldAmount, int newAmount, bool isInstant)
    {
        if (!isDisabledAutoSync)
        {
            Sync();
        }
    }

    /// <summary>
    /// Copies each addition into the earned store by dataId: coins go to coins, 11 to gems and 13
    /// to energy, while gems2 (12) and any other id are not recorded.
    /// </summary>
    void OnAddCurrency(Currency currency, int addAmount)
    {
        if (!isUpdatingEarnedCurrency)
        {
            switch (currency.dataId)
            {
                case 1:
                    earnedCurrencyStore.UpdateCoins(addAmount);
                    break;
                case 11:
                    earnedCurrencyStore.UpdateGems(addAmount);
                    break;
                case 12:
                    break;
                case 13:
                    earnedCurrencyStore.UpdateEnergy(addAmount);
                    break;
            }
        }
    }

    void OnUpdateMonkey()
    {
        // Monkey changes only mark a sync as pending, so several changes made before the next
        // CheckQueuedSync call lead to a single Sync.
        isQueuedSync = true;
    }

    public void CheckQueuedSync()
    {
        if (isQueuedSync)
        {
            // The flag is cleared before Sync, so a monkey change made after this point queues
            // another sync.
            isQueuedSync = false;
            Sync();
        }
    }

    void OnUserLoginStateChange(DallenexClientAPI.LoginChangeState state, User user)
    {
        switch (state)
        {
            case DallenexClientAPI.LoginChangeState.LOGGED_IN:                
                // The coroutine runs on JobManager because this class has no base class and cannot
                // start coroutines itself.
                JobManager.instance.StartCoroutine(PlayerProfile.GetInstance().CheckLogIn());
                break;
            case DallenexClientAPI.LoginChangeState.LOGGED_OUT:
                // On logout the profile goes back to its defaults.
                Reset();
                break;
        }       
    }

    void OnUserLoginEvent(DallenexClientAPI.LoginType type, User user)
    {
        switch (type)
        {
            case DallenexClientAPI.LoginType.LOGIN:
                break;
            case DallenexClientAPI.LoginType.REGISTER:
                // A newly registered account drops any earned amounts still held in the store.
                earnedCurrencyStore.Clear();
                break;
        }       
    }

    /// <summary>
    /// Resets currencies, monkeys, item ids, wardrobe locks and achievements in memory; the ids
    /// stored in PlayerPrefs stay as they are until SetStoredProfile runs again.
    /// </summary>
    private void Reset()
    {
        coins.ResetAmount();
        gems1.ResetAmount();
        gems2.ResetAmount();
        energy.ResetAmount();

        for (int i = 0; i < monkeys.Length; i++)
            monkeys[i].Reset();

        availableCustomisableItemIds.Clear();
        Jungle.GetInstance().wardrobe.LockAllItems();

        achievementManager.Reset();
    }

    /// <summary>
    /// Adds only ids that are not yet in the list, then SetStoredProfile saves the list locally and
    /// calls Sync.
    /// </summary>
    public void AddAvailableCustomisableItems(List<CustomisableItem> newItems)
    {
        foreach (CustomisableItem item in newItems)
        {
            if (!availableCustomisableItemIds.Contains(item.id))
            {
                availableCustomisableItemIds.Add(item.id);
            }
        }
        SetStoredProfile();
    }

    /// <summary>
    /// Reverses SetStoredProfile: base64-decode, drop the first and last character, base64-decode
    /// again, drop the trailing "*" and split on commas. Returns true only when the key held data,
    /// and a value that is not valid base64 makes FromBase64String throw.
    /// </summary>
    bool GetStoredProfile()
    {
        string data = PlayerPrefs.GetString("data1" + dataId, "");
        if (data != "")
        {
            System.Text.Encoding utf8 = System.Text.Encoding.UTF8;
            byte[] bytes = Convert.FromBase64String(data);
            string sstr = utf8.GetString(bytes, 0, bytes.Length);
            string goodData = sstr.Substring(1, sstr.Length - 2);
            byte[] bytes2 = Convert.FromBase64String(goodData);
            string sstr2 = utf8.GetString(bytes2, 0, bytes2.Length);
            string sstr3 = sstr2.Substring(0, sstr2.Length - 1);
            string[] idStrings = sstr3.Split(new char[] { ',' }); //save strings as 0,1, etc.

            int i = 0;
            // Trace: "4,7," splits into "4", "7" and "", and len = Length - 1 skips that last
            // empty piece; an id that fails to parse or is already in the list is skipped.
            int len = idStrings.Length - 1;
            for (; i < len; i++)
            {
                if (idStrings[i] != "") //some saved null strings as well
                {
                    int id = 0;
                    bool success = int.TryParse(idStrings[i], out id);
                    if (success && !availableCustomisableItemIds.Contains(id))
                    {
                        availableCustomisableItemIds.Add(id);
                    }
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Example: ids [4, 7] give "4,7,*", which is base64-encoded, wrapped as "y" + that + "c",
    /// base64-encoded again and saved under "data1" + dataId, i.e. "data11". An empty list saves
    /// just "*" inside the same wrapping.
    /// </summary>
    void SetStoredProfile()
    {
        string pstr = "";
        int i = 0;
        int len = availableCustomisableItemIds.Count;
        for (; i < len; i++)
        {
            pstr += availableCustomisableItemIds[i] + ",";
        }
        System.Text.Encoding utf8 = System.Text.Encoding.UTF8;
        string pstr2 = pstr + "*";
        byte[] bytes = utf8.GetBytes(pstr2);
        string str = System.Convert.ToBase64String(bytes);
        byte[] bytes2 = utf8.GetBytes("y" + str + "c");
        string str2 = System.Convert.ToBase64String(bytes2);
        PlayerPrefs.SetString("data1" + dataId, str2);

        // Ends with Sync so the server receives the same item list.
        Sync();
    }

    /// <summary>
    /// Deletes keys "data10" to "data19", one for each dataId from 0 to 9; the current dataId 1
    /// gives "data11", which is among them.
    /// </summary>
    void ClearEverything()
    {
        for (int i = 0; i < 10; i++)
        {
            PlayerPrefs.DeleteKey("data1" + i);
        }
    }

    /// <summary>
    /// Waits 0.2 s after login. If the earned store is not empty, it re-adds those coins, gems and
    /// energy with auto-sync off and recording paused, then makes one Sync.
    /// </summary>
    public IEnumerator CheckLogIn()
    {
        Debug.Log("Playerprofile.CheckLogIn");

        bool isDoSync = false;

        yield return new WaitForSeconds(0.2f);

        //if have data stored, it means the game crahsed without uploading this data
        if (!earnedCurrencyStore.IsEmpty()){
            // This stays true until OnSyncComplete, so the re-added amounts are never written back
            // into the store they came from.
            isUpdatingEarnedCurrency = true;
            isDisabledAutoSync = true; //prevent unneccessary data upload here
            coins.AddAmount(earnedCurrencyStore.coins);
            gems.AddAmount(earnedCurrencyStore.gems);  
            energy.AddAmount(earnedCurrencyStore.energy);         
            isDoSync = true;
        }

        if (isDoSync)
        {
            isDisabledAutoSync = false;
            Sync();
        }
    }

    public void Sync()
    {
        // Starts at most one upload, and only when the API exists and the user is logged in; in
        // any other case the call does nothing and is not retried.
        if (!isPopulatingFromDallenex && DallenexClientAPI.instance != null && DallenexClientAPI.instance.isLoggedIn)
        {
            isPopulatingFromDallenex = true;
            JobManager.instance.StartCoroutine(DoSync());
        }
    }

    IEnumerator DoSync()
    {
        // After a short delay the request is sent, and OnSyncComplete receives its result.
        yield return new WaitForSeconds(0.1f);
        // upload local user data
        DallenexClientAPI.instance.HandleRequest<SyncUserRequest,SyncUserRequestResult>(
            new SyncUserRequest(),
            OnSyncComplete
        );
    }

    /// <summary>
    /// Runs whatever the outcome, but clears the earned store only on SUCCESS, so a failed upload
    /// keeps the amounts for the next CheckLogIn.
    /// </summary>
    void OnSyncComplete( SyncUserRequest request, SyncUserRequestResult result, RequestState state){
        Debug.Log("OnSyncComplete - result:"+result);
        isPopulatingFromDallenex = false;
        Debug.Log("---state.result:"+state.result);
        if (state.result == RequestState.Result.SUCCESS) {
            earnedCurrencyStore.Clear();
        }
        isUpdatingEarnedCurrency = false;
    }

    /// <summary>
    /// gems is another name for gems1, used by CheckLogIn and PopulateFromJSON.
    /// </summary>
    public Currency gems
    {
        get
        {
            return gems1;
        }
    }

    public string username
    {
        // Returns the logged-in user's name from the API, and otherwise the local value, which
        // starts as "YOU"; the setter only changes that local value.
        get{
            if (DallenexClientAPI.instance != null)
            {
                if (DallenexClientAPI.instance.isLoggedIn)
                {
                    return DallenexClientAPI.instance.userManager.localUser.username;
                }else{
                    return _username;
                }
            }
            else{
                return _username;
            }
        }
        set
        {
            _username = value;
        }
    }

    /// <summary>
    /// Overwrites the stats, and each currency takes the server value or keeps its own amount when
    /// the key is missing. The isPopulatingFromDallenex flag makes any Sync called while it is set
    /// do nothing.
    /// </summary>
    public void PopulateFromJSON(JSONWrapper json)
    {
        Debug.Log("PlayerProfile.PopulateFromJSON - json:"+json.ToString());

        isPopulatingFromDallenex = true;

        json.Get("played", ref played);
        json.Get("won", ref won);
        json.Get("rating", ref rating);
        json.Get("streak", ref streak);
        json.Get("kills", ref kills);
        json.Get("damage_dealt", ref damageDealt);    

        coins.SetAmount(json.GetInt("coins", coins.GetAmount()), true);
        gems1.SetAmount(json.GetInt("gems1", gems1.GetAmount()), true);
        gems2.SetAmount(json.GetInt("gems2", gems2.GetAmount()), true);
        energy.SetAmount(json.GetInt("energy", energy.GetAmount()), true);   

        extraPayload = "";
        json.Get("extra_payload", ref extraPayload);

        // An empty wrapper stands in when there is no payload, so the three GetInt calls below
        // return their default of 0.
        JSONWrapper payloadJson = new JSONWrapper();

        if (extraPayload.Length > 0)
        {
            payloadJson = new JSONWrapper(extraPayload);
        }

        // Example: an extra_payload of {"coins":50} gives addableCoins 50, which is added on top
        // of the server amount; the check at the end then clears the payload and syncs.
        int addableCoins = payloadJson.GetInt("coins", 0);
        int addableGems = payloadJson.GetInt("gems", 0);
        int addableEnergy = payloadJson.GetInt("energy", 0);

        coins.AddAmount(addableCoins);
        gems.AddAmount(addableGems);
        energy.AddAmount(addableEnergy);


        string achievementsString = json.GetString("achievements", "");

        if (achievementsString.Length > 0)
        {
            string[] achievements = achievementsString.Split(new char[] { ',' });
            achievementManager.UpdateAchievements(achievements);
        }

        string unlockedItemsString = json.GetString("unlocked_items", "");

        // The list is replaced rather than merged: "3,9" gives [3, 9], and an entry that is not a
        // number makes int.Parse throw.
        availableCustomisableItemIds = new List<int>();
        if (unlockedItemsString.Length > 0)
        {
            string[] unlockedItemStrings = unlockedItemsString.Split(new char[] { ',' });
            for (int i = 0, count = unlockedItemStrings.Length; i < count; i++)
            {
                availableCustomisableItemIds.Add(int.Parse(unlockedItemStrings[i]));
            }
        }

        for (int i = 0; i < monkeys.Length; i++)
        {
            MonkeyProfile monkey = monkeys[i];

            // Monkey i reads keys numbered i + 1; when a key is missing it counts as locked, with
            // startXP, empty outfit data and celebration 0.
            monkey.Populate
            (
              json.GetInt("monkey" + (i + 1) + "_unlocked", 0) == 1,
              json.GetInt("monkey" + (i + 1) + "_xp", monkey.startXP),
              json.GetString("monkey" + (i + 1) + "_data", ""),
              json.GetInt("monkey" + (i + 1) + "_celebration", 0)
            );
        }

        isPopulatingFromDallenex = false;

        // The wardrobe is updated only after the flag is cleared and every list is filled.
        Jungle.GetInstance().wardrobe.ApplyUnlockedItems(availableCustomisableItemIds);
        Jungle.GetInstance().wardrobe.CheckAchievements(achievementManager.achievements);

        if (addableCoins > 0 || addableGems > 0 || addableEnergy > 0)
        {
            // Clearing extraPayload before Sync means ConvertToJSON now writes an empty
            // extra_payload.
            extraPayload = "";
            Sync();
        }
    }

    /// <summary>
    /// Builds the JSON by joining strings. Only extra_payload goes through JSONEncode;
    /// achievements, item ids and outfit data are put between quotes exactly as they are, and the
    /// last key has no trailing comma.
    /// </summary>
    public string ConvertToJSON()
    {
        Debug.Log("PlayerProfile.ConvertToJSON");

        string data = "{";
        data += "\"coins\":" + coins.GetAmount() + ",";
        data += "\"gems1\":" + gems1.GetAmount() + ",";
        data += "\"gems2\":" + gems2.GetAmount() + ",";
        data += "\"energy\":" + energy.GetAmount() + ",";

        data += "\"extra_payload\":" + JSONWrapper.JSONEncode(extraPayload) + ",";

        data += "\"achievements\":\"" + achievementManager.ExportAchievements() + "\",";

        // Example: [3, 9] gives "3,9", the same form PopulateFromJSON splits on commas.
        string unlockedItemsString = "";
        for (int i = 0; i < availableCustomisableItemIds.Count; i++)
        {
            if (unlockedItemsString != "")
            {
                unlockedItemsString += ",";
            }
            unlockedItemsString += availableCustomisableItemIds[i];
        }
        data += "\"unlocked_items\":\"" + unlockedItemsString + "\",";

        data += "\"monkey1_unlocked\":" + (monkeys[0].isUnlocked ? 1 : 0) + ",";
        data += "\"monkey2_unlocked\":" + (monkeys[1].isUnlocked ? 1 : 0) + ",";
        data += "\"monkey3_unlocked\":" + (monkeys[2].isUnlocked ? 1 : 0) + ",";
        data += "\"monkey4_unlocked\":" + (monkeys[3].isUnlocked ? 1 : 0) + ",";
        data += "\"monkey5_unlocked\":" + (monkeys[4].isUnlocked ? 1 : 0) + ",";

        data += "\"monkey1_xp\":" + (monkeys[0].xp) + ",";
        data += "\"monkey2_xp\":" + (monkeys[1].xp) + ",";
        data += "\"monkey3_xp\":" + (monkeys[2].xp) + ",";
        data += "\"monkey4_xp\":" + (monkeys[3].xp) + ",";
        data += "\"monkey5_xp\":" + (monkeys[4].xp) + ",";

        data += "\"monkey1_data\":\"" + (monkeys[0].outfit.GetData()) + "\",";
        data += "\"monkey2_data\":\"" + (monkeys[1].outfit.GetData()) + "\",";
        data += "\"monkey3_data\":\"" + (monkeys[2].outfit.GetData()) + "\",";
        data += "\"monkey4_data\":\"" + (monkeys[3].outfit.GetData()) + "\",";
        data += "\"monkey5_data\":\"" + (monkeys[4].outfit.GetData()) + "\",";

        data += "\"monkey1_celebration\":" + (monkeys[0].celebration) + ",";
        data += "\"monkey2_celebration\":" + (monkeys[1].celebration) + ",";
        data += "\"monkey3_celebration\":" + (monkeys[2].celebration) + ",";
        data += "\"monkey4_celebration\":" + (monkeys[3].celebration) + ",";
        data += "\"monkey5_celebration\":" + (monkeys[4].celebration) + "";
        data += "}";

        Debug.Log("JSON:" + data);

        return data;
    }

    public bool IsInfiniteEnergy()
    {
        // Any amount above 99999 counts as infinite, so the 999999 set in Init passes.
        return energy.GetAmount() > 99999;
    }
}
