/*
 * A UI button that buys one store item type through StoreManager and shows its price and amount.
 * OnEnable and OnDisable pair up subscriptions to the input element and to three StoreManager
 * events. Selecting the button starts a purchase, and the success or failure event restores the
 * cost label and clears isPurchasing. UpdateState draws the store's formatted price, blanks it
 * when the store has no matching product, and leaves the label alone while a purchase is pending.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[RequireComponent(typeof(InputElement))]
public class PurchaseButton : MonoBehaviour {
    public tk2dTextMesh costText;
    public tk2dTextMesh amountText;
    public IAPManager.IAP type;

    /// <summary>
    /// Set only once MakePurchase returns true; it blocks repeat taps and stops UpdateState from
    /// replacing the "..." label.
    /// </summary>
    private bool isPurchasing = false;
    
    public InputElement inputElement { 
        get { return this.GetComponent<InputElement>(); }
    }
    
    void Start()
    {
        if(this.amountText != null) {
            // The three non-consumable types keep whatever text the label already had; Commit
            // still runs for every type.
            if(this.type != IAPManager.IAP.INFINITE_ENERGY && this.type != IAPManager.IAP.FULLY_LOADED && this.type != IAPManager.IAP.MASSIVE_GEMS) {
                this.amountText.text = IAPManager.GetIAPAmount(this.type).ToString();
            }
            
            this.amountText.Commit();
        }

        // The argument is ignored, so null is passed; the price is looked up from StoreManager
        // directly.
        this.UpdateState(null);
    }
    
    void OnEnable()
    {
        this.inputElement.inputAction += this.HandleInputAction;
        // UpdateState has the event's signature, so a refreshed product list redraws the price.
        StoreManager.OnProductsUpdated += this.UpdateState;
        StoreManager.OnPurchaseFailed += this.HandlePurchaseFailed;
        StoreManager.OnPurchaseSuccess += this.HandlePurchaseSuccess;
    }

    private void HandleInputAction(InputElement element, InputElement.InputAction action, IInput input)
    {
        if(action != InputElement.InputAction.SELECT) return;

        this.StartPurchase();
    }

    public void StartPurchase()
    {
        if(this.isPurchasing) return;
        if(StoreManager.instance.MakePurchase(IAPManager.GetIAP(this.type))) {
            this.costText.text = "...";
            this.costText.Commit();

            this.isPurchasing = true;
        }
    }
    
    void EndPurchase(string message)
    {
        this.costText.text = message;
        this.costText.Commit();

        this.isPurchasing = false;
    }

    /// <summary>
    /// Unlike the success handler, no product check is made here, so any failure resets every
    /// enabled button.
    /// </summary>
    void HandlePurchaseFailed(StorePurchase purchase, string reason)
    {
        this.EndPurchase("...");
        this.UpdateState(null);
    }

    void HandlePurchaseSuccess (StorePurchase purchase) {
        // This not for us!
        if(purchase.product.id != IAPManager.GetIAP(this.type)) return;

        this.EndPurchase("Bought!");
        this.UpdateState(null);
    }

    void OnDisable()
    {
        this.inputElement.inputAction -= this.HandleInputAction;
        StoreManager.OnProductsUpdated -= this.UpdateState;
        StoreManager.OnPurchaseFailed -= this.HandlePurchaseFailed;
        StoreManager.OnPurchaseSuccess -= this.HandlePurchaseSuccess;
    }

    void UpdateState(List<StoreProduct> products)
    {
        StoreProduct prod = StoreManager.instance.GetProduct(IAPManager.GetIAP(this.type));

        // A missing product blanks the label even while a purchase is pending.
        if(prod == null) {
            this.costText.text = String.Empty;
            this.costText.Commit();
        } else if(!this.isPurchasing) {
            this.costText.text = prod.formattedPrice;
            this.costText.Commit();
        }
    }
}
