/*
 * Shows an alert definition's body text with "Info" and "Later" choices. Each choice reports the
 * alert to Alerts.CloseAlert together with that button's text, closes the window, and then runs
 * the optional callback for it. The buttons and the menu selector ids lead to the same two
 * methods. The open parameters must be AlertChampsMenuParams with a non-null alert, because the
 * select methods use param without a null check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AlertChampsMenu : Window2
{
    public GameObject mainPanel;

    public InputElement yesButton;

    public InputElement noButton;

    public tk2dTextMesh title;

    public MultilineText bodyText;

    public MenuSelector menuSelector;

    private AlertChampsMenuParams param;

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
            case "Info":
                SelectInfo();
                break;

            case "Later":
                SelectLater();
                break;
        }
    }

    private void SelectInfo()
    {
        // Reports which answer was chosen, passing the button text, before the window closes and
        // the callback runs.
        Alerts.CloseAlert(param.alert, param.yesText);
        CloseSelf();
        if (param.yesFunc != null)
        {
            param.yesFunc();
        }
    }

    private void SelectLater()
    {
        // Same order as SelectInfo, but passes noText and runs noFunc.
        Alerts.CloseAlert(param.alert, param.noText);
        CloseSelf();
        if (param.noFunc != null)
        {
            param.noFunc();
        }
    }

    private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.CLICK)
        {
            if (target == yesButton)
            {
                SelectInfo();
            }
            else if (target == noButton)
            {
                SelectLater();
            }
        }
    }

    protected override IEnumerator ProcessOpen(Window2Params parameters)
    {
        param = (AlertChampsMenuParams) parameters;
        // The body text comes from the alert definition, not from the params' text, and is
        // upper-cased; a null alert or body throws here.
        bodyText.UpdateText(param.alert.body.ToUpper());
        OnOpenComplete();
        yield break;
    }
}
