/*
 * Message window that shows the text passed in its params and, on OK, closes itself and loads the
 * Cave scene.
 */
using System.Collections;

public class OldVersionMenuParams : Window2Params {
	public string message;
}

public class OldVersionMenu : Window2 {
	public InputElement okButton;
	public MultilineText bodyText;
	public MenuSelector menuSelector;

	protected override void Enable() {
		okButton.inputAction += OnInputAction;
		menuSelector.onSelectMenuItem += OnSelectMenuItem;
	}

	protected override void Disable() {
		okButton.inputAction -= OnInputAction;
		menuSelector.onSelectMenuItem -= OnSelectMenuItem;
	}

	private void OnSelectMenuItem(string itemId) {
		switch(itemId) {
		case "OK":
			SelectOK();
			break;
		}
	}

	private void SelectOK() {
		CloseSelf();
		SceneLoader.GetInstance().LoadScene("Cave");
	}

	private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input) {
	  	if(action == InputElement.InputAction.UP && target == okButton) {
			SelectOK();
		} 
	}

	protected override IEnumerator ProcessOpen(Window2Params parameters) {
		// The cast throws if the window is opened with another params type, and a null params or
		// message throws when the text is read. The message is shown upper-cased, and the open
		// completes at once with no animation.
		OldVersionMenuParams param = (OldVersionMenuParams)parameters;
		bodyText.UpdateText(param.message.ToUpper());
		OnOpenComplete();
		yield break;
	}
}
