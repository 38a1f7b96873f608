/*
 * Drives the store windows through WindowManager2 the way a player would, then checks the wallet
 * and preferences. Open initialises StoreManager with the IAP list before the window opens, then
 * runs the engine for a second so the window finishes showing. The purchase test skips the windows
 * and calls CompletePurchase directly, after initialising both StoreManager and PurchaseHandler.
 */
using UnityEngine;
using Xunit;

/// <summary>The stores, purchases, restore, not-enough alerts and options, run as the game runs them.</summary>
public class StoreWindowTests : GameTest
{
    /// <summary>
    /// p may stay null for windows that take no parameters.
    /// </summary>
    static void Open(string manager, string window, Window2Params p = null)
    {
        StoreManager.instance.Init(IAPManager.GetIAPList());
        WindowManager2.GetInstance(manager).OpenWindow(window, p);
        Engine.Run(1);
    }

    [Fact]
    public void GemPackIsRefusedAndWalletUnchanged()
    {
        int gems = PlayerProfile.GetInstance().gems.GetAmount();
        Open("Default", "GetGemsMenu");
        // A refused purchase shows up in the tap's log as a cancellation, and the gem count must
        // stay at the value read before opening.
        string log = Tap("SmallGems", 0.5f);
        Assert.Contains("cancelled", log);
        Assert.Equal(gems, PlayerProfile.GetInstance().gems.GetAmount());
    }

    [Fact]
    public void PaidPacksAreCreditedAndTheBundleOnlyOnce()
    {
        StoreManager.instance.Init(IAPManager.GetIAPList());
        PurchaseHandler.instance.Init();
        int gems = PlayerProfile.GetInstance().gems.GetAmount();
        StoreManager.instance.CompletePurchase(IAPManager.GetIAP(IAPManager.IAP.LARGE_GEMS));
        // The large pack adds 200 gems, so 30 would become 230.
        Assert.Equal(gems + 200, PlayerProfile.GetInstance().gems.GetAmount());

        StoreManager.instance.CompletePurchase(IAPManager.GetIAP(IAPManager.IAP.FULLY_LOADED));
        int afterBundle = PlayerProfile.GetInstance().gems.GetAmount();
        // A second bundle purchase must add nothing. Infinite energy and the
        // hasBoughtFullyLoadedInApp flag show that the first one was applied.
        StoreManager.instance.CompletePurchase(IAPManager.GetIAP(IAPManager.IAP.FULLY_LOADED));
        Assert.Equal(afterBundle, PlayerProfile.GetInstance().gems.GetAmount());
        Assert.True(PlayerProfile.GetInstance().IsInfiniteEnergy());
        Assert.Equal(1, PlayerPrefs.GetInt("hasBoughtFullyLoadedInApp", 0));
    }

    [Fact]
    public void RestoreDialogClosesWhenTheStoreAnswers()
    {
        Open("Default", "OptionsSmallMenu");
        Tap("restoreButton", 0.5f);
        // Once the store replies, no alert may be left on the Alerts manager, and the options
        // window must again be current on the default manager.
        Assert.Null(WindowManager2.GetInstance("Alerts").currentWindow);
        Assert.Equal("OptionsSmallMenu", WindowManager2.GetInstance().currentWindow.name);
    }

    [Fact]
    public void RestoreIsReachedByKeysToo()
    {
        Open("Default", "OptionsSmallMenu");
        // From Sound On down the column to Restore Purchases.
        Assert.Contains("[Billing] restore started", Keys(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return));
        Assert.Null(WindowManager2.GetInstance("Alerts").currentWindow);
    }

    [Fact]
    public void FreeEnergyWithoutVideoShowsTheNoVideosAlert()
    {
        // The alert opens on the Alerts manager with default params. With no video available,
        // tapping free energy replaces it with the no-videos alert, which is why there is an extra
        // second of running.
        Open("Alerts", "AlertNotEnoughEnergyMenu", new AlertNotEnoughEnergyMenuParams());
        Tap("freeEnergyButton", 0.5f);
        Engine.Run(1);
        Assert.Equal("AlertNoVideosAvailableMenu", WindowManager2.GetInstance("Alerts").currentWindow.name);
    }
}
