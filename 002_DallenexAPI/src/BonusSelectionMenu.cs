/// <summary>
/// Closes itself when continueButton is pressed. Enable subscribes the handler and Disable removes
/// it, so each enable adds exactly one subscription. Other actions and targets are ignored.
/// </summary>
public class BonusSelectionMenu : Window2 
{
	public InputElement continueButton;
	public Tile previewTile;

	protected override void Enable()
	{
		continueButton.inputAction += OnInputAction;
	}
	
	protected override void Disable()
	{
		continueButton.inputAction -= OnInputAction;
	}

	void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		switch(action)
		{
		case InputElement.InputAction.PRESS:
			if(target == continueButton)
			{
				CloseSelf();
			}
			break;
		}
	}
}
