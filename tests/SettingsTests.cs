/*
 * Checks where game settings come from: a service response is parsed into
 * GameSettings.instance.definition and its raw text is saved under the RawSettingsJSON preference,
 * and without the service that saved copy is read before the shipped asset in Resources. Each test
 * edits the preference and then reloads, so SetString must come before LoadShippedSettings. The
 * last test shows a tracking component waiting for settings to load before it reports.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
    [Fact]
    public void SettingsComeFromTheServiceAndAreSaved()
    {
        LoadSettings(Backend.url + "settings");
        GameSettingsDefinition d = GameSettings.instance.definition;
        // The four lengths are compared as one tuple, so a failure shows all of them together.
        Assert.Equal((5, 10, 3, 5), (d.allMonkeySettings.Length, d.xpLevels.Length, d.singleRewards.Length, d.dailyBonuses.Length));
        Assert.True(d.rankLevels[d.rankLevels.Length - 1].isFinalRank);
        Assert.Equal("127.0.0.1", d.mpIP);
        Assert.Equal(1000, d.allMonkeySettings[1].coinCost);
        // Later loads fall back to the raw saved text, not the parsed definition, so the test
        // checks that a known key appears in it.
        Assert.Contains("\"xpLevels\"", PlayerPrefs.GetString("RawSettingsJSON", ""));
    }

    [Fact]
    public void WithoutTheServiceTheSavedCopyThenTheShippedDefaultsAreUsed()
    {
        LoadShippedSettings();
        Assert.Equal(1, GameSettings.instance.definition.playerPrefsVersion);
        Assert.Equal(200, (int)GameSettings.instance.definition.startCoins);

        // The saved copy starts from the shipped asset, so every other field stays valid and only
        // the two changed values show which source was read.
        JSONWrapper saved = new JSONWrapper((Resources.Load("GameSettings", typeof(TextAsset)) as TextAsset).text);
        saved.Put("playerPrefsVersion", 7);
        saved.Put("startCoins", 50);
        PlayerPrefs.SetString("RawSettingsJSON", saved.ToString());
        // With the preference set, the same load now reads 7 and 50 from it instead of the asset's
        // 1 and 200.
        LoadShippedSettings();
        Assert.Equal(7, GameSettings.instance.definition.playerPrefsVersion);
        Assert.Equal(50, (int)GameSettings.instance.definition.startCoins);
    }

    [Fact]
    public void SettingsWithoutRanksStillLoadTheFieldsAfterThem()
    {
        JSONWrapper saved = new JSONWrapper((Resources.Load("GameSettings", typeof(TextAsset)) as TextAsset).text);
        // Two shapes of missing ranks are tried: the key removed here, then an empty list below.
        // In both cases the later field energyPerVideo must still be read, giving 4 and then 6.
        saved.data.Remove("rankLevels");
        saved.Put("energyPerVideo", 4);
        PlayerPrefs.SetString("RawSettingsJSON", saved.ToString());
        LoadShippedSettings();
        Assert.Equal(4, GameSettings.instance.definition.energyPerVideo);

        saved.data["rankLevels"] = new List<object>();
        saved.Put("energyPerVideo", 6);
        PlayerPrefs.SetString("RawSettingsJSON", saved.ToString());
        LoadShippedSettings();
        Assert.Equal(6, GameSettings.instance.definition.energyPerVideo);

        // Deleting the preference and reloading puts the shared settings back to the shipped
        // defaults, so later tests do not see the edited copy.
        PlayerPrefs.DeleteKey("RawSettingsJSON");
        LoadShippedSettings();
    }

    [Fact]
    public void TrackingItemIsSentOnceItsSettingsArrive()
    {
        RawplotImpression impression = null;
        string printed = Output(() =>
        {
            GameObject go = new GameObject("tracked");
            // The object is built inactive so that the tracking name is set before the component
            // becomes active.
            go.SetActive(false);
            impression = go.AddComponent<RawplotImpression>();
            impression.trackingName = "GameOver";
            go.SetActive(true);
            LoadShippedSettings();
            Engine.Run(0.1f);
        });
        Assert.True(printed.Contains("[Rawplot] Track name=GameOver campaignID=1 interactionID=1"), printed);
        // After sending, the component is gone, which Unity's overloaded == reports as null.
        Assert.True(impression == null);
    }
}
