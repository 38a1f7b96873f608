/*
 * Maps each store item type to a store product identifier and a granted amount, and builds the
 * list of products the store is loaded with. GetIAPList walks every enum member except NONE, asks
 * GetIAP for its identifier and keeps only those that have one, marking three of them
 * non-consumable. GetIAPAmount is read separately, when a purchase is granted or a button label is
 * drawn. Both lookups compare enum members, so neither depends on the numbers assigned in the
 * enum.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class IAPManager {
    /// <summary>
    /// The numeric values only keep the members distinct; changing one changes neither the
    /// identifier nor the amount returned for that member.
    /// </summary>
    public enum IAP {
        NONE = 0,
        SMALL_GEMS = 25,
        MEDIUM_GEMS = 100,
        LARGE_GEMS = 200,
        HUGE_GEMS = 500,
        MASSIVE_GEMS = 3000,
        SMALL_ENERGY = 501,
        MEDIUM_ENERGY = 502,
        INFINITE_ENERGY = 503,
        FULLY_LOADED = 504
    }
    
    public static List<StoreProduct> GetIAPList()
    {
        List<StoreProduct> iapList = new List<StoreProduct>();
        
        // Enum.GetValues returns members sorted by numeric value, not by declaration order, so the
        // list follows that order.
        foreach(IAPManager.IAP iap in Enum.GetValues(typeof(IAPManager.IAP)))
        {
            if(iap == IAPManager.IAP.NONE) continue;
            
            string s = IAPManager.GetIAP(iap);
            // A type with no identifier from GetIAP is left out of the store list entirely.
            if(s.Length > 0) {
                // These three are registered as non-consumable and the rest as consumable;
                // PurchaseButton skips the amount label for the same three.
                iapList.Add(new StoreProduct(s, 
                                             (iap == IAPManager.IAP.INFINITE_ENERGY || iap == IAPManager.IAP.FULLY_LOADED || iap == IAPManager.IAP.MASSIVE_GEMS) 
                                             ? StoreProductType.NONCONSUMABLE 
                                             : StoreProductType.CONSUMABLE));
            }
        }
        
        return iapList;
    }

    public static int GetIAPAmount(IAP type)
    {
        // Any type not matched below, including NONE, yields 0.
        int amount = 0;

        if(type == IAP.SMALL_GEMS) {
            amount = 25;
        } else if(type == IAP.MEDIUM_GEMS) {
            amount = 100;
        } else if(type == IAP.LARGE_GEMS) {
            amount = 200;
        } else if(type == IAP.HUGE_GEMS) {
            amount = 500;
        } else if(type == IAP.MASSIVE_GEMS) {
            amount = 500;
        } else if(type == IAP.SMALL_ENERGY) {
            amount = 10;
        } else if(type == IAP.MEDIUM_ENERGY) {
            amount = 100;
        } else if(type == IAP.INFINITE_ENERGY) {
            // This large figure is added straight to energy by PurchaseHandler, both for this type
            // and for the FULLY_LOADED bundle.
            amount = 999999;
        } else if(type == IAP.FULLY_LOADED) {
            amount = 999999;
        }

        return amount;
    }

    public static string GetIAP(IAP type)
    {
        // Unmatched types, including NONE, return String.Empty, which GetIAPList treats as not
        // sold.
        string iap = String.Empty;

        if(type == IAP.SMALL_GEMS) {
            iap = "com.renrorel.battlemonkeys.gems1";
        } else if(type == IAP.MEDIUM_GEMS) {
            iap = "com.renrorel.battlemonkeys.gems2";
        } else if(type == IAP.LARGE_GEMS) {
            iap = "com.renrorel.battlemonkeys.gems3a";
        } else if(type == IAP.HUGE_GEMS) {
            iap = "com.renrorel.battlemonkeys.gems4";
        } else if(type == IAP.SMALL_ENERGY) {
            iap = "com.renrorel.battlemonkeys.energy1";
        } else if(type == IAP.MEDIUM_ENERGY) {
            iap = "com.renrorel.battlemonkeys.energy2";
        } else if(type == IAP.INFINITE_ENERGY) {
            iap = "com.renrorel.battlemonkeys.energy999";
        } else if(type == IAP.FULLY_LOADED) {
            iap = "com.renrorel.battlemonkeys.fullyloaded";
        }

        return iap;
    }
    
}
