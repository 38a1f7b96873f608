/*
 * Tells the player they lack coins, with one OK action. A click on okButton and the selector's
 * "OK" item do the same thing: close the window, then run param.okFunc if parameters and the
 * callback exist. ProcessOpen only stores the parameters, so the window works with null
 * parameters.
 */
using System.Collections;
using System.Collections.Generic;

public class AlertNotEnoughCoinsMenu : Window2
{
    public InputElement okButton;

    public MenuSelector menuSelector;

    private AlertNotEnoughCoinsMenuParams param;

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

    private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
    {
        if ((action == InputElement.InputAction.CLICK) && (target == okButton))
        {
            CloseSelf();
            // Both the params and the callback are null-checked; the callback runs after the close
            // request.
            if ((param != null) && (param.okFunc != null))
            {
                param.okFunc();
            }
        }
    }

    private void OnSelectMenuItem(string itemId)
    {
        switch (itemId)
        {
            case "OK":
                CloseSelf();
                if ((param != null) && (param.okFunc != null))
                {
                    param.okFunc();
                }
                break;
        }
    }

    protected override IEnumerator ProcessOpen(Window2Params parameters)
    {
        // Null parameters pass the cast and simply skip the callback later.
        param = (AlertNotEnoughCoinsMenuParams) parameters;
        OnOpenComplete();
        yield break;
    }
}
