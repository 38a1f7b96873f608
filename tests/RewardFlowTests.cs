/*
 * Loads the shipped settings and sets the daily bonus so it was last given yesterday with a run of
 * 1. Checking it then opens the alert and credits 100 coins, and a remote "coins" action with
 * payload "100" adds another 100. An earned achievement shows its toast, and a newly created
 * manager reads it back as complete.
 */
using System;
using UnityEngine;
using Xunit;

public class RewardFlowTests : GameTest
{
    [Fact]
    public void DailyBonusAndRemoteActionCreditTheWalletAndShowTheirAlert()
    {
        LoadShippedSettings();
        Jungle.GetInstance();
        Currency coins = PlayerProfile.GetInstance().coins;
        int before = coins.GetAmount();
        // Days since the Unix epoch minus one, which is yesterday as the day count the bonus keys
        // store.
        PlayerPrefs.SetInt("dailyBonusDay", (int)(DateTime.Now.Date - new DateTime(1970, 1, 1)).TotalDays - 1);
        PlayerPrefs.SetInt("dailyBonusDays", 1);
        DailyBonusManager.CheckForDailyBonus();
        Engine.Run(0.5f);
        Assert.NotNull(Engine.Find("AlertDailyBonusMenu"));
        Assert.Equal(before + 100, coins.GetAmount());

        RemoteActionManager.HandleRemoteAction(new RemoteAction { type = "coins", payload = "100" });
        Assert.Equal(before + 200, coins.GetAmount());
    }

    [Fact]
    public void EarnedAchievementShowsItsToastAndIsKept()
    {
        LoadShippedSettings();
        AchievementManager.GetInstance().RecordAchievement(AchievementType.TRIPLE_KILL);
        Engine.Run(0.5f);
        Assert.NotNull(Engine.Find("AchievementAlertMenu"));
        // A new AchievementManager, as the next start would create, must read the achievement back
        // as complete, so it was saved.
        AchievementManager next = new GameObject("next start").AddComponent<AchievementManager>();
        Assert.True(next.GetAchievement(AchievementType.TRIPLE_KILL).IsComplete());
    }
}
