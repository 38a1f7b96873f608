/*
 * Boots the game from its first scene and plays the Cave as a player would. It checks windows by
 * type, objects by name, and the profile's coins, unlocks and items. The last fact serves the
 * settings from the test backend, with a chimp outfit pack that is missing at first and later
 * placed on the backend. Its finally block reloads the shipped settings so that later tests start
 * from them.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>The start, the Cave and its menus, run as the game runs them from the first scene.</summary>
public class CaveTests : GameTest
{
    [Fact]
    public void StartReachesTheMainMenuInTheCave()
    {
        Boot();
        Assert.IsType<MainMenu>(WindowManager2.GetInstance().currentWindow);
        Assert.Equal(5, Cave.GetInstance().monkeyList.Length);
    }

    [Fact]
    public void UnlockingAMonkeyNeedsTheCoins()
    {
        Boot();
        // One step right selects monkey index 1, whose unlock is checked below.
        Tap("rightSelectButton");
        Assert.Equal(1, BMGameSettings.GetInstance().currentSelectedMonkey);
        Currency coins = PlayerProfile.GetInstance().coins;
        coins.SetAmount(10, true);
        Tap("unlockButton");
        // With 10 coins the purchase must stop at the not-enough-coins alert.
        Tap("coinButton");
        Assert.NotNull(Engine.Find("AlertNotEnoughCoinsMenu"));
        Assert.False(PlayerProfile.GetInstance().monkeys[1].isUnlocked);

        WindowManager2.GetInstance("Alerts").CloseWindow();
        Engine.Run(1f);
        coins.SetAmount(1500, true);
        Tap("coinButton");
        Assert.True(PlayerProfile.GetInstance().monkeys[1].isUnlocked);
        // 1500 less the unlock leaves 500, so the unlock costs 1000 coins.
        Assert.Equal(500, coins.GetAmount());
    }

    [Fact]
    public void BoughtOutfitIsWornAndKept()
    {
        Boot();
        PlayerProfile.GetInstance().coins.SetAmount(300, true);
        Tap("customiseButton");
        Tap("inputButton");
        Tap("buyButton1");
        Tap("yesButton");
        Engine.Run(1f);
        OutfitItem explorer = (OutfitItem)Jungle.GetInstance().wardrobe.GetCustomiseableItemById(107);
        Assert.False(explorer.isLocked);
        Assert.Contains(107, PlayerProfile.GetInstance().availableCustomisableItemIds);
        // 300 less the outfit's price leaves 50, so outfit 107 costs 250.
        Assert.Equal(50, PlayerProfile.GetInstance().coins.GetAmount());
        Assert.Equal(4, Cave.GetInstance().GetCurrentMonkey().mainOutfit.GetAllWearableItems().Count);
        Assert.Equal("103`101`102`104", new MonkeyProfile(0, 3, 10).outfit.GetData());
    }

    [Fact]
    public void StartLoadLocalOutfitsLoadsEachMonkeysCorePack()
    {
        Wardrobe wardrobe = Jungle.GetInstance().wardrobe;
        wardrobe.Init();
        // The wardrobe is initialised first. The engine then runs for 3 s before every monkey type
        // must have both outfits and animations.
        Jungle.GetInstance().StartLoadLocalOutfits();
        Engine.Run(3f);
        foreach (MonkeyType type in System.Enum.GetValues(typeof(MonkeyType)))
        {
            Assert.NotEmpty(wardrobe.GetOutfits(type));
            Assert.NotEmpty(wardrobe.GetAnimations(type));
        }
    }

    [Fact]
    public void AchievementsViewGoesBackToTheMainMenu()
    {
        Boot();
        Tap("achievementsButton");
        Assert.IsType<AchievementsMenu>(WindowManager2.GetInstance().currentWindow);
        Tap("backButton");
        Engine.Run(1f);
        Assert.IsType<MainMenu>(WindowManager2.GetInstance().currentWindow);
    }

    [Fact]
    public void SceneSwitchGoesThroughLoadingWithTimeRunning()
    {
        Boot();
        // Time is stopped before the switch. The loader must bring timeScale back to 1 and remove
        // Loading within 2 s.
        Time.timeScale = 0;
        SceneLoader.GetInstance().LoadScene("Cave");
        Engine.Step();
        Assert.NotNull(Engine.Find("Loading"));
        Engine.Run(2f);
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Engine.Find("Loading"));
        Assert.IsType<MainMenu>(WindowManager2.GetInstance().currentWindow);
    }

    [Fact]
    public void LiteBuildOpensTheLiteMainMenu()
    {
        // isLite is set on the shared Jungle instance, so the finally block resets it even when
        // the fact fails.
        Jungle.GetInstance().isLite = true;
        try
        {
            Boot();
            Assert.IsType<MainLiteMenu>(WindowManager2.GetInstance().currentWindow);
        }
        finally
        {
            Jungle.GetInstance().isLite = false;
        }
    }

    [Fact]
    public void OutfitUpdateThatFailsKeepsItsFlagAndDownloadNowBringsTheServersPack()
    {
        // The served settings flag the chimp's outfits as new, at an address where the server holds nothing yet.
        string file = "chimp-" + System.Guid.NewGuid().ToString("N") + ".json";
        JsonNode settings = JsonNode.Parse(((TextAsset)Resources.Load("GameSettings", typeof(TextAsset))).text);
        settings["monkeys"][1]["isNew"] = true;
        settings["monkeys"][1]["url"] = Backend.url + "outfits/[platform]/" + file;
        // The route and the url are set before Boot, so the game's settings request reaches them.
        Backend.Route("outfit-update-settings", (request, body) => (200, settings.ToJsonString()));
        GameSettings.url = Backend.url + "outfit-update-settings";
        try
        {
            Boot();
            BMonkeySettings chimp = GameSettings.instance.definition.allMonkeySettings[1];
            // Tap returns the printed output. Accepting the update must fail with a 404 and keep
            // the flag.
            Assert.Contains("   error:404 Not Found", Tap("yesButton", 3f));
            Assert.True(chimp.isNew);
            Tap("okButton");

            // The chimp is unlocked directly, so it can be selected and customised without coins.
            PlayerProfile.GetInstance().monkeys[1].isUnlocked = true;
            Tap("rightSelectButton");
            Tap("customiseButton", 2f);
            // The server now holds the chimp's pack with a new outfit, and without its dances.
            JsonNode pack = JsonNode.Parse(File.ReadAllText(Path.Combine(Engine.resourcesPath, "Outfits", "BMonkeyB-Core.json")));
            // Outfit 211 is added as locked, so the shop must show it under titleLocked.
            pack["components"][0]["fields"]["outfits"].AsArray().Add(JsonNode.Parse("{\"id\": 211, \"name\": \"Safari\", \"clothingItems\": [201, 202], \"addonItems\": [], \"isLocked\": true}"));
            pack["components"].AsArray().RemoveAt(1);
            Directory.CreateDirectory(Path.Combine(Backend.dataFolder, "outfits", "Standalone"));
            // Written under Standalone, the file sits where the url's [platform] token is expected
            // to resolve.
            File.WriteAllText(Path.Combine(Backend.dataFolder, "outfits", "Standalone", file), pack.ToJsonString());
            string shown = Tap("downloadNowButton", 3f);
            Assert.Contains("titleLocked: SAFARI", shown);
            Assert.DoesNotContain("Exception", shown);
            Assert.False(chimp.isNew);

            // The dances are still missing, so Download Now shows again, and the dances' tab shows an empty list.
            shown = Tap("downloadNowButton", 3f) + Tap("animationsTabButton") + Tap("clothingTabButton");
            Assert.DoesNotContain("Exception", shown);
            Assert.True(Engine.Find("tabStateClothing").activeSelf);
            // Each redraw replaces the list it drew before.
            int lists = 0;
            // Counts only the direct children of mainPanel that have that name.
            foreach (Transform child in Engine.Find("mainPanel").transform)
            {
                if (child.gameObject.name == "CustomisableItems_CLOTHING") lists++;
            }
            Assert.Equal(1, lists);
        }
        finally
        {
            LoadShippedSettings();
        }
    }
}
