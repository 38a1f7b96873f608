/*
 * Tells the player no video is available and offers a store or a close. Close runs the optional
 * noFunc after closing. The store button runs yesFunc if one is given, and otherwise opens the
 * energy menu through the default WindowManager2. Parameters are optional: ProcessOpen stores them
 * as given, and every use checks param for null first. Only the two buttons are subscribed;
 * menuSelector is not wired here.
 */
using System.Collections;
using UnityEngine;

public class AlertNoVideosAvailableMenu : Window2
{
    public InputElement storeButton;

    public InputElement closeButton;

    public MenuSelector menuSelector;

    private AlertNoVideosAvailableMenuParams param;


    protected override void Enable()
    {
        storeButton.inputAction += new InputElement.OnInputAction(OnInputAction);
        closeButton.inputAction += new InputElement.OnInputAction(OnInputAction);
    }

    protected override void Disable()
    {
        storeButton.inputAction -= new InputElement.OnInputAction(OnInputAction);
        closeButton.inputAction -= new InputElement.OnInputAction(OnInputAction);
    }

    private void Close()
    {
        // The window is closed first and the callback runs afterwards.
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
            if (target == storeButton)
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
        // A null param or a missing yesFunc both lead to the energy menu, so the window opened
        // with empty parameters sends the player there.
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

    protected override IEnumerator ProcessOpen(Window2Params parameters)
    {
        // The cast accepts null, and the handlers then use their fallback paths.
        param = (AlertNoVideosAvailableMenuParams) parameters;
        OnOpenComplete();
        yield break;
    }
}
