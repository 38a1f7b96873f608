/*
 * Offers three ways out when energy is short: a rewarded video, the store, or closing. ProcessOpen
 * shows GameSettings' energy-per-video amount on the label. The video path asks ChartboostHandler
 * to show an "energy" rewarded video; this class does not grant energy itself. The store path runs
 * yesFunc, or opens the energy menu if there is none. Close runs noFunc after closing. Buttons and
 * the selector ids "Yes" and "No" share these methods; the store has no selector id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AlertNotEnoughEnergyMenu : Window2
{
    public tk2dTextMesh freeEnergyLabel;

    public InputElement freeEnergyButton;

    public InputElement storeButton;

    public InputElement closeButton;

    public MenuSelector menuSelector;

    private AlertNotEnoughEnergyMenuParams param;

    protected override void Enable()
    {
        freeEnergyButton.inputAction += new InputElement.OnInputAction(OnInputAction);
        storeButton.inputAction += new InputElement.OnInputAction(OnInputAction);
        closeButton.inputAction += new InputElement.OnInputAction(OnInputAction);
        menuSelector.onSelectMenuItem += new MenuSelector.SelectMenuItem(OnSelectMenuItem);
    }

    protected override void Disable()
    {
        freeEnergyButton.inputAction -= new InputElement.OnInputAction(OnInputAction);
        storeButton.inputAction -= new InputElement.OnInputAction(OnInputAction);
        closeButton.inputAction -= new InputElement.OnInputAction(OnInputAction);
        menuSelector.onSelectMenuItem -= new MenuSelector.SelectMenuItem(OnSelectMenuItem);
    }

    private void OnSelectMenuItem(string itemId)
    {
        switch (itemId)
        {
            case "Yes":
                SelectFreeEnergy();
                break;
            // The selector's "No" maps to plain Close, the same as closeButton.
            case "No":
                Close();
                break;
        }
    }

    private void SelectFreeEnergy()
    {
        // False means no video could be shown. The no-videos alert then opens with empty params,
        // so its store button goes to the energy menu and its close runs nothing. Opening it on
        // this window's manager closes this window; otherwise it closes itself.
        if (!ChartboostHandler.ShowRewardedVideo("energy"))
        {
            WindowManager2 alertsManager = WindowManager2.GetInstance("Alerts");
            alertsManager.OpenWindow("AlertNoVideosAvailableMenu", new AlertNoVideosAvailableMenuParams());
        }
        else
        {
            // This window closes only when a video was shown. It is left to the video code to add
            // energy.
            CloseSelf();
        }
    }

    private void Close()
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
            if (target == freeEnergyButton)
            {
                SelectFreeEnergy();
            }
            else if (target == storeButton)
            {
                GoToStore();
            }
            else if (target == closeButton)
            {
                Close();
            }
        }
    }

    private void GoToStore()
    {
        Debug.Log("GotoStore");
        // As in the other alerts, the close comes first, then yesFunc or the energy menu fallback.
        CloseSelf();
        if (param != null)
        {
            if (param.yesFunc != null)
            {
                param.yesFunc();
            }
            else
            {
                WindowManager2.GetInstance().GoToEnergyMenu();
            }
        }
        else
        {
            WindowManager2.GetInstance().GoToEnergyMenu();
        }
    }

    public override void OnCloseComplete()
    {
        // Adds nothing to the base close handling.
        base.OnCloseComplete();
    }

    protected override IEnumerator ProcessOpen(Window2Params parameters)
    {
        param = (AlertNotEnoughEnergyMenuParams) parameters;
        // Shows the amount of energy one video is worth, read from the game settings at each open.
        freeEnergyLabel.text = (GameSettings.instance.definition.energyPerVideo).ToString();
        freeEnergyLabel.Commit();
        OnOpenComplete();
        yield break;
    }
}
