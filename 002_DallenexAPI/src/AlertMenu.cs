/*
 * A general alert window configured by AlertMenuParams. It shows upper-cased text and either
 * Yes/No or a single OK button. Each answer calls Alerts.CloseAlert with the alert and that
 * button's text, closes the window, and then runs the matching optional callback. Clicks on the
 * buttons and selector ids "Yes", "No" and "OK" reach the same three methods. The nested
 * ClickAction delegate is the callback type that the alert parameter classes use for their yes, no
 * and ok functions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AlertMenu : Window2
{
    public InputElement yesButton;

    public InputElement noButton;

    public InputElement okButton;

    public tk2dTextMesh titleLabel;

    public MultilineText bodyText;

    public MenuSelector menuSelector;

    private AlertMenuParams param;

    protected override void Enable()
    {
        yesButton.inputAction += new InputElement.OnInputAction(OnInputAction);
        noButton.inputAction += new InputElement.OnInputAction(OnInputAction);
        okButton.inputAction += new InputElement.OnInputAction(OnInputAction);
        menuSelector.onSelectMenuItem += new MenuSelector.SelectMenuItem(OnSelectMenuItem);
    }

    protected override void Disable()
    {
        yesButton.inputAction -= new InputElement.OnInputAction(OnInputAction);
        noButton.inputAction -= new InputElement.OnInputAction(OnInputAction);
        okButton.inputAction -= new InputElement.OnInputAction(OnInputAction);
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

            case "OK":
                SelectOK();
                break;
        }
    }

    private void SelectYes()
    {
        // The order is the same for all three answers: report, then close, then callback. param
        // must be set, because it is used without a null check.
        Alerts.CloseAlert(param.alert, param.yesText);
        CloseSelf();
        if (param.yesFunc != null)
        {
            param.yesFunc();
        }
    }

    private void SelectNo()
    {
        Alerts.CloseAlert(param.alert, param.noText);
        CloseSelf();
        if (param.noFunc != null)
        {
            param.noFunc();
        }
    }

    private void SelectOK()
    {
        Alerts.CloseAlert(param.alert, param.okText);
        CloseSelf();
        if (param.okFunc != null)
        {
            param.okFunc();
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
            else if (target == okButton)
            {
                SelectOK();
            }
        }
    }

    protected override IEnumerator ProcessOpen(Window2Params parameters)
    {
        param = (AlertMenuParams) parameters;
        // Null parameters or null text throw here before any button is configured.
        bodyText.UpdateText(param.text.ToUpper());
        // A buttonConfig value other than OK and YESNO leaves the buttons as the scene or the last
        // open left them.
        switch (param.buttonConfig)
        {
            case AlertMenuButtonConfig.OK:
                yesButton.gameObject.SetActive(false);
                noButton.gameObject.SetActive(false);
                okButton.gameObject.SetActive(true);
                break;
            case AlertMenuButtonConfig.YESNO:
                yesButton.gameObject.SetActive(true);
                noButton.gameObject.SetActive(true);
                okButton.gameObject.SetActive(false);
                break;
        }
        OnOpenComplete();
        yield break;
    }

    /// <summary>
    /// Parameterless callback run after an alert closes; the params classes in these files use it
    /// for their yes, no and ok functions.
    /// </summary>
    public delegate void ClickAction();

    /// <summary>
    /// Callback variant that receives a string argument.
    /// </summary>
    public delegate void SettingsAlertClickAction(string text);
}
