/*
 * Sets the stored day of the last bonus and the run length, then checks for a daily bonus twice
 * and collects what was triggered. Asserting a single bonus therefore also proves that the second
 * check on the same day gives nothing. With the shipped settings, yesterday plus a run of 1 gives
 * day 2, a gap resets the run to 1, and the run stops at 5.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RewardsTests : GameTest
{
    /// <summary>
    /// Computed once when the class loads, as whole days since the Unix epoch.
    /// </summary>
    static int today = (int)(DateTime.Now.Date - new DateTime(1970, 1, 1)).TotalDays;

    static List<DailyBonus> Check(int lastDay, int days)
    {
        PlayerPrefs.SetInt("dailyBonusDay", lastDay);
        PlayerPrefs.SetInt("dailyBonusDays", days);
        List<DailyBonus> given = new List<DailyBonus>();
        Action<DailyBonus> record = b => given.Add(b);
        DailyBonusManager.onDailyBonusTriggered += record;
        DailyBonusManager.CheckForDailyBonus();
        DailyBonusManager.CheckForDailyBonus();
        DailyBonusManager.onDailyBonusTriggered -= record;
        return given;
    }

    [Fact]
    public void DailyBonusFollowsTheRunOfDays()
    {
        LoadShippedSettings();
        Assert.Empty(Check(-1, 0));
        DailyBonus second = Assert.Single(Check(today - 1, 1));
        Assert.Equal(("coins", 100, 2), (second.type, second.amount, second.seqDays));
        // A last bonus three days back breaks the run, so the run of 4 restarts at day 1.
        Assert.Equal(1, Assert.Single(Check(today - 3, 4)).seqDays);
        // Yesterday with a run of 5 gives 5 gems at seqDays 5, not 6, so the run is capped at 5.
        DailyBonus capped = Assert.Single(Check(today - 1, 5));
        Assert.Equal(("gems", 5, 5), (capped.type, capped.amount, capped.seqDays));
    }
}
