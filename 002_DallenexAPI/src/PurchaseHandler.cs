/*
 * Grants the in-game reward for a completed store purchase. While enabled, it listens to
 * StoreManager.OnPurchaseSuccess and finds the IAP type whose identifier matches the purchased
 * product. For that type it shows an alert, adds energy or gems to the PlayerProfile, tracks the
 * event through Rawplot when the game settings define a matching item, and syncs the profile. Auto
 * sync is held off while amounts change, then cleared just before one explicit Sync. PlayerPrefs
 * is saved after every success event, whether or not a type matched.
 */
using UnityEngine;
using System;

public class PurchaseHandler : StaticScript {
    private string dLabel = String.Empty;
    
    /// <summary>
    /// The instance comes from ResourceScriptManager.GetInstance, which is passed whether the
    /// application is playing.
    /// </summary>
    public static PurchaseHandler instance {
        get {
            return ResourceScriptManager.GetInstance<PurchaseHandler>(Application.isPlaying);
        }
    }
    
    public void Init()
    {
    }
    
    void OnEnable()
    {
        StoreManager.OnPurchaseSuccess += this.HandleProductPurchaseSuccess;
    }
    
    void OnDisable()
    {
        StoreManager.OnPurchaseSuccess -= this.HandleProductPurchaseSuccess;
    }

    void HandleProductPurchaseSuccess(StorePurchase purchase)
    {
        // The loop checks every member and does not stop at the first match.
        foreach(IAPManager.IAP iap in Enum.GetValues(typeof(IAPManager.IAP))) {
            if(purchase.product.id == IAPManager.GetIAP(iap)) {
                Debug.Log("HandleProductPurchaseSuccess() - Purchased: " + iap + " Gem Value: " + IAPManager.GetIAPAmount(iap), this);
                // Kept true until the whole grant below is done, then cleared right before the
                // explicit Sync.
                PlayerProfile.GetInstance().isDisabledAutoSync = true;
                
                
                RawplotItem rawplotItem = new RawplotItem();
                int n = IAPManager.GetIAPAmount(iap);
                this.dLabel = this.dLabel + "am:"+n+", g:"+PlayerProfile.GetInstance().gems.GetAmount();
                
                if(iap == IAPManager.IAP.INFINITE_ENERGY) {
                    // The "hI" flag makes the alert, energy grant and tracking happen only while
                    // it is 0; once set, later success events for this type add nothing.
                    if(PlayerPrefs.GetInt("hI", 0) == 0) {
                        WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertAwardedInfEnergyMenu");
                        PlayerPrefs.SetInt("hI", 1);
                        
                        PlayerProfile.GetInstance().energy.AddAmount(n);
                        
                        if(GameSettings.instance.definition.GetRawplotItem(ref rawplotItem, "GetEnergy_CompletePurchase")) {
                            rawplotItem.intParamOne = n.ToString();
                            Rawplot.Track(rawplotItem);
                        }
                    }
                } else if(iap == IAPManager.IAP.MEDIUM_ENERGY || iap == IAPManager.IAP.SMALL_ENERGY) {
                    // Small and medium energy are granted on every success; for example,
                    // SMALL_ENERGY shows the alert and adds 10.
                    WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertAwardedMenu", new AlertAwardedMenuParams {
                        type = DailyBonusType.ENERGY,
                        rewardAmount = n
                    });
                
                    PlayerProfile.GetInstance().energy.AddAmount(n);
                
                    if(GameSettings.instance.definition.GetRawplotItem(ref rawplotItem, "GetEnergy_CompletePurchase")) {
                        rawplotItem.intParamOne = n.ToString();
                        Rawplot.Track(rawplotItem);
                    }
                } else if(iap == IAPManager.IAP.FULLY_LOADED) {
                    // "hF" gates the bundle the same way. It grants the INFINITE_ENERGY amount
                    // (999999) as energy and fullyLoadedGems from game settings as gems, not n as
                    // gems.
                    if(PlayerPrefs.GetInt("hF", 0) == 0) {
                        WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertAwardedInfEnergyMenu");
                        PlayerPrefs.SetInt("hF", 1);
                        WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertAwardedMenu", new AlertAwardedMenuParams {
                            type = DailyBonusType.GEMS,
                            rewardAmount = GameSettings.instance.definition.fullyLoadedGems
                        });
                        
                        PlayerProfile.GetInstance().energy.AddAmount(IAPManager.GetIAPAmount(IAPManager.IAP.INFINITE_ENERGY));
                        PlayerProfile.GetInstance().gems.AddAmount(GameSettings.instance.definition.fullyLoadedGems);
                        
                        if(GameSettings.instance.definition.GetRawplotItem(ref rawplotItem, "GetFullyLoaded_CompletePurchase")) {
                            // The tracked value is n, the 999999 from GetIAPAmount for
                            // FULLY_LOADED, not the gem count.
                            rawplotItem.intParamOne = n.ToString();
                            Rawplot.Track(rawplotItem);
                        }
                        
                        PlayerPrefs.SetInt("hasBoughtFullyLoadedInApp", 1);
                    }                    
                } else {
                    // Every other matched type lands here and is treated as gems; for example,
                    // MEDIUM_GEMS shows the alert and adds 100.
                    WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertAwardedMenu", new AlertAwardedMenuParams {
                        type = DailyBonusType.GEMS,
                        rewardAmount = n
                    });
                    
                    PlayerProfile.GetInstance().gems.AddAmount(n);

                    if(GameSettings.instance.definition.GetRawplotItem(ref rawplotItem, "GetGems_CompletePurchase")) {
                        rawplotItem.intParamOne = n.ToString();
                        Rawplot.Track(rawplotItem);
                    }
                }

                PlayerProfile.GetInstance().isDisabledAutoSync = false;
                PlayerProfile.GetInstance().Sync();
            }
        }

        // Writes the once-only flags and any other changed prefs to disk after the loop.
        PlayerPrefs.Save();
    }
}
