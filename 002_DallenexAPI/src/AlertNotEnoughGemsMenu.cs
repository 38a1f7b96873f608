/*
 * Handles a gem shortfall. "Yes" either looks for a direct purchase or opens the store, depending
 * on GameSettings.purchaseMode, and "No" closes the window and runs noFunc. With purchaseMode 1,
 * StartDirectPurchase works out how many gems are missing. It picks the first IAPManager.IAP value
 * whose number covers that gap, and falls back to the store when type is NONE. GoToStore runs
 * yesFunc if one is given, and otherwise opens the gems menu through the default WindowManager2.
 * The buttons and the selector ids "Yes" and "No" share these methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AlertNotEnoughGemsMenu : Window2
{
    public InputElement yesButton;

    public InputElement noButton;

    public MenuSelector menuSelector;

    private AlertNotEnoughGemsMenuParams param;

    /// <summary>
    /// Guards StartDirectPurchase; when true, the method does nothing.
    /// </summary>
    private bool isPurchasing;

    /// <summary>
    /// IAP chosen by the last StartDirectPurchase scan; NONE makes that method open the store.
    /// </summary>
    private IAPManager.IAP type;

    protected override void Enable()
    {
        yesButton.inputAction += new InputElement.OnInputAction(OnInputAction);
        noButton.inputAction += new InputElement.OnInputAction(OnInputAction);
        menuSelector.onSelectMenuItem += new MenuSelector.SelectMenuItem(OnSelectMenuItem);
    }

    protected override void Disable()
    {
        yesButton.inputAction -= new InputElement.OnInputAction(OnInputAction);
        noButton.inputAction -= new InputElement.OnInputAction(OnInputAction);
        menuSelector.onSelectMenuItem -= new MenuSelector.SelectMenuItem(OnSelectMenuItem);
    }

    private void OnSelectMenuItem(string itemId)
    {
        switch (itemId)
        {
            case "Yes":
                SelectYes();
                break;

            case "No":
                SelectNo();
                break;
        }
    }

    private void SelectYes()
    {
        // 1 selects the direct-purchase path; every other value opens the store.
        if (GameSettings.instance.definition.purchaseMode == 1)
        {
            StartDirectPurchase();
        }
        else
        {
            GoToStore();
        }
    }

    private void SelectNo()
    {
        CloseSelf();
        if (param != null)
        {
            if (param.noFunc != null)
            {
                param.noFunc();
            }
        }
    }

    private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.CLICK)
        {
            if (target == yesButton)
            {
                SelectYes();
            }
            else if (target == noButton)
            {
                SelectNo();
            }
        }
    }

    private void StartDirectPurchase()
    {
        if (!isPurchasing)
        {
            // Missing gems. For example, purchaseAmount 120 with 45 gems held gives 75. param must
            // be set here.
            int num = param.purchaseAmount - PlayerProfile.GetInstance().gems.GetAmount();
            // Enum.GetValues returns the IAP values sorted by their numeric value, so the loop
            // checks them from smallest to largest.
            IAPManager.IAP[] iaps = (IAPManager.IAP[])Enum.GetValues(typeof(IAPManager.IAP));
            for (int i = 0; i < iaps.Length; i++)
            {
                IAPManager.IAP iap = iaps[i];
                // Each IAP's number is compared with the missing gems. The first one that is at
                // least that large is taken, so with 75 missing, the first value of 75 or more
                // wins.
                if ((int)iap >= num)
                {
                    type = iap;
                    break;
                }
            }
            // With type still NONE, the store opens instead.
            if (type == IAPManager.IAP.NONE)
            {
                GoToStore();
            }
        }
    }

    private void GoToStore()
    {
        // Close first, then yesFunc, or the gems menu when there are no parameters or no yesFunc.
        CloseSelf();
        if (param != null)
        {
            if (param.yesFunc != null)
            {
                param.yesFunc();
            }
            else
            {
                WindowManager2.GetInstance().GoToGemsMenu();
            }
        }
        else
        {
            WindowManager2.GetInstance().GoToGemsMenu();
        }
    }

    private void OnDisable()
    {
    }

    protected override IEnumerator ProcessOpen(Window2Params parameters)
    {
        // The cast accepts null; SelectNo and GoToStore check for it, but StartDirectPurchase does
        // not.
        param = (AlertNotEnoughGemsMenuParams) parameters;
        OnOpenComplete();
        yield break;
    }
}
