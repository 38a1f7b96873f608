/// <summary>
/// A one-button acknowledgement window. A click on okButton or the selector's "OK" item only closes
/// it; it reads no parameters and runs no callback. Enable and Disable add and remove the same two
/// handlers, so the window takes no input while disabled.
/// </summary>
public class AlertAwardedInfEnergyMenu : Window2
{
    public InputElement okButton;

    public MenuSelector menuSelector;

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
        if (action == InputElement.InputAction.CLICK && target == okButton)
        {
            CloseSelf();
        }
    }
}
