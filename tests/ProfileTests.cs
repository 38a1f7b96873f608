/*
 * Checks that adding to a wallet that was never read builds on the amount another instance saved:
 * 40 + 100 = 140, which is also what a third instance reads back. It also checks that a new
 * player's monkeys start with their XP from the settings.
 */
using UnityEngine;
using Xunit;

public class ProfileTests : GameTest
{
    [Fact]
    public void AddingToAnUnreadWalletKeepsTheSavedAmount()
    {
        new Currency(200) { dataId = 1 }.SetAmount(40, true);
        Currency coins = new Currency(200) { dataId = 1 };
        coins.AddAmount(100);
        Assert.True(coins.CanSpend(140));
        Assert.Equal(140, new Currency(200) { dataId = 1 }.GetAmount());
    }

    [Fact]
    public void ANewPlayersMonkeysStartWithTheirStartXp()
    {
        foreach (MonkeyProfile monkey in PlayerProfile.GetInstance().monkeys)
            Assert.Equal(GameSettings.instance.definition.allMonkeySettings[monkey.id].xpStart, monkey.xp);
    }
}
