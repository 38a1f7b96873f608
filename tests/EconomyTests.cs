/*
 * Checks that a currency stored under a dataId keeps its amount for a new instance with the same
 * id. For example, 100 − 30 = 70, the spend of 500 is refused, and +5 leaves 75. It also checks
 * that amount changes raise both update and increment events, and that an applied initial payload
 * stays applied after another Init.
 */
using UnityEngine;
using Xunit;

public class EconomyTests : GameTest
{
    [Fact]
    public void CurrencyIsSavedAndReadBack()
    {
        Currency coins = new Currency(100) { dataId = 98 };
        Assert.Equal(100, coins.GetAmount());
        Assert.True(coins.SpendAmount(30));
        Assert.False(coins.SpendAmount(500));
        coins.AddAmount(5);
        // The saved entry must not hold the amount as the plain digits 75.
        Assert.DoesNotContain("75", PlayerPrefs.GetString("data98_2", string.Empty));

        Currency again = new Currency(100) { dataId = 98 };
        Assert.Equal(75, again.GetAmount());
    }

    [Fact]
    public void CurrencyReportsEachChange()
    {
        Currency gems = new Currency(10) { dataId = 99 };
        // The wallet is read before the handlers are attached, so only the AddAmount below is seen
        // by them.
        gems.GetAmount();
        int seenOld = -1, seenNew = -1, increment = 0;
        gems.onUpdateAmount += (c, oldAmount, newAmount, instant) => { seenOld = oldAmount; seenNew = newAmount; };
        gems.onIncrementAmount += (c, amount) => increment = amount;
        gems.AddAmount(3);
        Assert.Equal((10, 13, 3), (seenOld, seenNew, increment));
        // With the second argument true, a spend of 20 from 13 is expected to leave 0 rather than
        // be refused.
        gems.SpendAmount(20, true);
        Assert.Equal(0, gems.GetAmount());
    }

    [Fact]
    public void InitialPayloadOnceAppliedStaysApplied()
    {
        InitialPayload.Init();
        Assert.False(InitialPayload.hasBeenApplied);
        InitialPayload.Apply();
        Assert.True(InitialPayload.hasBeenApplied);
        InitialPayload.Init();
        Assert.True(InitialPayload.hasBeenApplied);
    }
}
