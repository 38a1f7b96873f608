/*
 * Holds game settings with inline defaults that a JSON document can overwrite. UpdateJSON(string)
 * records the text in editorRaw and in a DefaultedPlayerPrefString under "RawSettingsJSON". It
 * then calls the parameterless UpdateJSON, which rebuilds _data from that string and falls back to
 * an empty settings object when nothing is there. Only when text exists does it read
 * videoPriorities and the fields in UpdatePartialJSON. The Default* fields pair a name with a
 * default value, and none of these methods assigns them.
 */
using UnityEngine;
using System;

[System.Serializable]
public class GameSettingsDefinition

{
 public int playerPrefsVersion;
 public int purchaseMode;
 public bool isMultiplayerEnabled = true;
 public string multiplayerDisableMessage = "Monkey repairs, back soon!";
 public int multiplayerLiteCount;
	public string helpURL ="http://www.renrorel.example";
 public string mpIP = "203.0.113.77";

 public bool areHintsEnabled = true;
 public int tileSelectMode;
 public int straightToMultiplayer;

 public int dailyBonusMaxDays = 5;
 public bool isDailyFirst;
 /// <summary>
 /// These sizes only hold until a JSON update. UpdatePartialJSON replaces each array with the
 /// lookup result cast by as, which yields null when the lookup does not return an array of that
 /// exact type.
 /// </summary>
 public DailyBonusDef[] dailyBonuses = new DailyBonusDef[5];

 public DefaultInt startCoins = new DefaultInt{name="startCoins", defaultedValue=200};
 public DefaultInt startGems1 = new DefaultInt{name="startGems1", defaultedValue=10};
 public DefaultInt startGems2 = new DefaultInt{name="startGems2", defaultedValue=10};
 public DefaultInt startEnergy = new DefaultInt{name="startEnergy", defaultedValue=5};

 public BMonkeySettings[] allMonkeySettings = new BMonkeySettings[5];
 public XPLevel[] xpLevels = new XPLevel[10];
 public Rank[] rankLevels = new Rank[10];
 public SingleReward[] singleRewards = new SingleReward[3];

 public OverrideItemCost[] overrideCosts = new OverrideItemCost[100];

 public string macFullyLoadedGemsLabel = "Bonus Gems";
 public string macFullyLoadedLink = string.Empty;
 public bool isFullyLoadedInApp;
 public int fullyLoadedGems;

 public int energyPerVideo;
 public DefaultFloat timeBetweenAlerts = new DefaultFloat{name="timeBetweenAlerts", defaultedValue=30};
 public DefaultFloat timeBetweenMatchingAlerts = new DefaultFloat{name="timeBetweenMatchingAlerts", defaultedValue=900};
 public DefaultInt defaultImpressionAlertCount = new DefaultInt{name="defaultImpressionAlertCount", defaultedValue=3};
 public DefaultInt defaultAlertMaxCount = new DefaultInt{name="defaultAlertMaxCount", defaultedValue=1};
 public DefaultBool alertsEnabled = new DefaultBool{name="alertsEnabled"};
 public DefaultBool tapJoyEnabled = new DefaultBool{name="tapJoyEnabled", defaultedValue=true};
 public DefaultBool playHavenEnabled = new DefaultBool{name="playHavenEnabled", defaultedValue=true};
 public DefaultBool FAADEnabled = new DefaultBool{name="FAADEnabled", defaultedValue=true};
 public DefaultBool urbanAirshipEnabled = new DefaultBool{name="urbanAirshipEnabled", defaultedValue=true};
 public DefaultString moreGamesURL = new DefaultString{name="moreGamesURL", defaultedValue="itms-apps://itunes.com/apps/renrorel"};
 public DefaultString moreGamesType = new DefaultString{name="moreGamesType", defaultedValue="external"};
 public JSONWrapper videoProviderPriorities = new JSONWrapper();
 public DefaultString currentNews = new DefaultString{name="currentNews", defaultedValue=string.Empty};
 public DefaultBool showFeaturedTapjoyPopup = new DefaultBool{name="showFeaturedTapjoyPopup", defaultedValue=true};
 public DefaultBool chartboostEnabled = new DefaultBool{name="chartboostEnabled", defaultedValue=true};
 public DefaultBool flurryEnabled = new DefaultBool{name="flurryEnabled", defaultedValue=true};
 public DefaultBool vungleEnabled = new DefaultBool{name="vungleEnabled", defaultedValue=true};
 public DefaultBool adColonyEnabled = new DefaultBool{name="adColonyEnabled", defaultedValue=true};

 public DefaultBool usePurchaseValidationExternal = new DefaultBool{name="usePurchaseValidationExternal"};
 public DefaultBool usePurchaseValidationLocalDuplication = new DefaultBool{name="usePurchaseValidationLocalDuplication"};

 public DefaultString crashLogURL = new DefaultString{name="crashLogURL", defaultedValue="http://crashreports.example/mobile/crash/log_crash.php"};

 /// <summary>
 /// Rebuilt on every UpdateJSON call, bound to the "RawSettingsJSON" key with editorRaw as its
 /// fallback value.
 /// </summary>
 private DefaultedPlayerPrefString raw;
[HideInInspector]
 public string editorRaw;
 private JSONWrapper _data = new JSONWrapper();

 public DefaultBool rawplotEnabled = new DefaultBool{name="rawplotEnabled"};
 public DefaultInt rawplotCampaignID = new DefaultInt{name="rawplotCampaignID", defaultedValue=-1};
 public DefaultInt rawplotViewInteractionID = new DefaultInt{name="rawplotViewInteractionID", defaultedValue=-1};

 /// <summary>
 /// Scalar fields are passed by ref, so each field's current value, its inline default on first
 /// load, is what Get receives.
 /// </summary>
 private void UpdatePartialJSON ()
	{
  _data.Get("playerPrefsVersion", ref playerPrefsVersion);
  _data.Get("purchaseMode", ref purchaseMode);

  _data.Get("isMultiplayerEnabled", ref isMultiplayerEnabled);
  _data.Get("multiplayerDisableMessage", ref multiplayerDisableMessage);
  _data.Get("multiplayerLiteCount", ref multiplayerLiteCount);

  _data.Get("helpURL", ref helpURL);
  _data.Get("mpIP", ref mpIP);

  _data.Get("areHintsEnabled", ref areHintsEnabled);
  _data.Get("tileSelectMode", ref tileSelectMode);
  _data.Get("straightToMultiplayer", ref straightToMultiplayer);

  _data.Get("dailyBonusMaxDays", ref dailyBonusMaxDays);
  dailyBonuses = _data.Get("dailyBonuses", typeof(DailyBonusDef)) as DailyBonusDef[];

  // The JSON keys do not always match the field names: "monkeys" fills allMonkeySettings and
  // "itemCosts" fills overrideCosts.
  allMonkeySettings = _data.Get("monkeys", typeof(BMonkeySettings)) as BMonkeySettings[];
  xpLevels = _data.Get("xpLevels", typeof(XPLevel)) as XPLevel[];
  rankLevels = _data.Get("rankLevels", typeof(Rank)) as Rank[];
  // The last remote rank, if there is one, is flagged as final.
  if(rankLevels != null && rankLevels.Length > 0) rankLevels[rankLevels.Length-1].isFinalRank = true;
  singleRewards = _data.Get("singleRewards", typeof(SingleReward)) as SingleReward[];

  overrideCosts = _data.Get("itemCosts", typeof(OverrideItemCost)) as OverrideItemCost[];

  _data.Get("macFullyLoadedGemsLabel", ref macFullyLoadedGemsLabel);
  _data.Get("macFullyLoadedLink", ref macFullyLoadedLink);
  _data.Get("isFullyLoadedInApp", ref isFullyLoadedInApp);
  _data.Get("fullyLoadedGems", ref fullyLoadedGems);

  _data.Get("energyPerVideo", ref energyPerVideo);
 }

 /// <summary>
 /// Builds a new RemoteAction on every read from the current moreGamesType and moreGamesURL.
 /// </summary>
 public RemoteAction moreGamesAction
 {
  get
  {
   return new RemoteAction()
   {
    type = moreGamesType,
    payload = moreGamesURL
   };
  }
 }

 /// <summary>
 /// Returns the live wrapper, but UpdateJSON replaces it with a new instance, so a reference taken
 /// before a later update keeps pointing at the old data.
 /// </summary>
 public JSONWrapper data
	{
  get
  {
   return _data;
  }
 }

 /// <summary>
 /// editorRaw is set first because the DefaultedPlayerPrefString built here and in the
 /// parameterless overload uses it as the default. Both current and defaultValue are then set to
 /// the new text before the rebuild.
 /// </summary>
 public virtual void UpdateJSON (string jsonString)
	{
		editorRaw = jsonString;

  raw = new DefaultedPlayerPrefString("RawSettingsJSON", editorRaw);
		raw.current = jsonString;
		raw.defaultValue = jsonString;
		UpdateJSON();
	}

 public void UpdateJSON ()
	{
		// Recreated so that a direct call to this overload reads whatever the key currently holds,
		// with editorRaw as the fallback.
		raw = new DefaultedPlayerPrefString("RawSettingsJSON", editorRaw);

		// Reset before the empty check, so with no stored text, data still has a "settings" root
		// and every field keeps its previous value.
		_data = new JSONWrapper("{\"settings\":{}}");
		if (string.IsNullOrEmpty(raw.current))
			return;

		_data = new JSONWrapper((string)raw);

  // The video priorities are read before the partial update, which covers the remaining fields.
  _data.Get("videoPriorities", ref videoProviderPriorities);

  UpdatePartialJSON();
	}
}
