/*
 * Shows an award of coins, gems or energy and closes on OK, then runs an optional callback.
 * ProcessOpen casts the open parameters to AlertAwardedMenuParams. It hides all three currency
 * labels and then shows and fills the one that matches param.type. The amount is only displayed;
 * nothing here adds it to the player profile. The OK button and the selector's "OK" item both go
 * through SelectOK.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AlertAwardedMenu : Window2
{
    public InputElement okButton;

    public UICurrencyText coinsLabel;

    public UICurrencyText gemsLabel;

    public UICurrencyText energyLabel;

    public MenuSelector menuSelector;

    private AlertAwardedMenuParams param;

    protected override void Enable()
    {
        okButton.inputAction += new InputElement.OnInputAction(OnInputAction);
        menuSelector.onSelectMenuItem += new MenuSelector.SelectMenuItem(OnSelectMenuItem);
    }

    protected override void Disable()
    {
        okButton.inputAction -= new InputElement.OnInputAction(OnInputAction);
        menuSelector.onSelectMenuItem -= new MenuSelector.SelectMenuItem(OnSelectMenuItem);
    }

    private void OnSelectMenuItem(string itemId)
    {
        switch (itemId)
        {
            case "OK":
                SelectOK();
                break;
        }
    }

    private void SelectOK()
    {
        // Close is requested before okFunc runs. Both the field and the callback are null-checked,
        // so OK works before any open parameters arrive.
        CloseSelf();
        if ((param != null) && (param.okFunc != null))
        {
            param.okFunc();
        }
    }

    private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
    {
        if ((action == InputElement.InputAction.CLICK) && (target == okButton))
        {
            SelectOK();
        }
    }

    protected override IEnumerator ProcessOpen(Window2Params parameters)
    {
        // Parameters of another Window2Params type throw InvalidCastException here. Null passes
        // the cast but fails on param.type below.
        param = (AlertAwardedMenuParams) parameters;
        // All labels are hidden first so a window opened again shows only the current reward type.
        coinsLabel.gameObject.SetActive(false);
        gemsLabel.gameObject.SetActive(false);
        energyLabel.gameObject.SetActive(false);
        // A type other than these three leaves every label hidden.
        switch (param.type)
        {
            case DailyBonusType.COINS:
                coinsLabel.gameObject.SetActive(true);
                coinsLabel.UpdateValue(param.rewardAmount);
                break;

            case DailyBonusType.GEMS:
                gemsLabel.gameObject.SetActive(true);
                gemsLabel.UpdateValue(param.rewardAmount);
                break;

            case DailyBonusType.ENERGY:
                energyLabel.gameObject.SetActive(true);
                energyLabel.UpdateValue(param.rewardAmount);
                break;
        }
        OnOpenComplete();
        yield break;
    }
}
