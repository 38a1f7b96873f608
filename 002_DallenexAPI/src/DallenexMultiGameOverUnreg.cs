/*
 * Offers registration to an unregistered player after a multiplayer game. While enabled, it
 * listens to regButton, and a DOWN press opens the Dallenex overlay on its register view.
 */
using UnityEngine;

public class DallenexMultiGameOverUnreg : MonoBehaviour
{

    public InputElement regButton;
    public MenuSelector menuSelector;

	private void OnEnable()
	{
		this.regButton.inputAction += this.OnInputAction;
	}

	private void OnDisable()
	{
		this.regButton.inputAction -= this.OnInputAction;
	}

	private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		if (action == InputElement.InputAction.DOWN && target == this.regButton)
		{
            DallenexOverlay.Open();
			DallenexOverlay.instance.ShowView<DallenexOverlayRegisterView>();
		}
	}
}
