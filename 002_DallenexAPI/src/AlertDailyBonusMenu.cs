/*
 * Greets the player and grants a daily bonus of coins, gems or energy. Unlike the awarded alert,
 * ProcessOpen credits the bonus itself. It adds param.amount to the matching PlayerProfile
 * currency and shows the amount on the one matching label. It then signals open complete. Each
 * open credits the amount once, so opening the window again credits it again. OK, from the button
 * or from the selector's "OK" item, only closes the window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AlertDailyBonusMenu : Window2
{
    public UICurrencyText coinsLabel;

    public UICurrencyText gemsLabel;

    public UICurrencyText energyLabel;

    public InputElement okButton;

    public tk2dTextMesh firstLine;

    public MenuSelector menuSelector;

    private AlertDailyBonusMenuParams param;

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
                CloseSelf();
                break;
        }
    }

    private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
    {
        if ((action == InputElement.InputAction.CLICK) && (target == okButton))
        {
            CloseSelf();
        }
    }

    protected override IEnumerator ProcessOpen(Window2Params parameters)
    {
        param = (AlertDailyBonusMenuParams) parameters;
        // isFirst picks the first-time greeting; any other open shows the returning greeting.
        if (param.isFirst)
        {
            firstLine.text = "WELCOME TO THE GAME!";
        }
        else
        {
            firstLine.text = "WELCOME BACK!";
        }
        firstLine.Commit();
        // All labels are hidden first; a type other than the three cases credits nothing and shows
        // no label.
        coinsLabel.gameObject.SetActive(false);
        gemsLabel.gameObject.SetActive(false);
        energyLabel.gameObject.SetActive(false);
        switch (param.type)
        {
            case DailyBonusType.COINS:
                // For example, COINS with amount 50 adds 50 to the profile's coins and shows 50.
                // The credit happens before the label is shown.
                PlayerProfile.GetInstance().coins.AddAmount(param.amount);
                coinsLabel.gameObject.SetActive(true);
                coinsLabel.UpdateValue(param.amount);
                break;

            case DailyBonusType.GEMS:
                PlayerProfile.GetInstance().gems.AddAmount(param.amount);
                gemsLabel.gameObject.SetActive(true);
                gemsLabel.UpdateValue(param.amount);
                break;

            case DailyBonusType.ENERGY:
                PlayerProfile.GetInstance().energy.AddAmount(param.amount);
                energyLabel.gameObject.SetActive(true);
                energyLabel.UpdateValue(param.amount);
                break;
        }
        OnOpenComplete();
        yield break;
    }
}
