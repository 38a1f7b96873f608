/*
 * Help window that either opens the configured help URL in an Android web view or closes itself.
 * The on-screen buttons, the MenuSelector items and the Escape key (which Unity also reports for
 * the Android back button) all lead to the same two Select methods.
 */
using UnityEngine;

public class GameHelpMenu : Window2 
{
	public InputElement continueButton;
	public InputElement viewOnlineButton;
	public	tk2dTextMesh	titleLabel;
	public	MenuSelector	menuSelector		= null;

	protected override void Enable()
	{
		continueButton.inputAction += OnInputAction;
		viewOnlineButton.inputAction += OnInputAction;
		
		menuSelector.onSelectMenuItem += OnSelectMenuItem;
	}
	protected override void Disable()
	{
		continueButton.inputAction -= OnInputAction;
		viewOnlineButton.inputAction -= OnInputAction;
		
		menuSelector.onSelectMenuItem -= OnSelectMenuItem;
	}

	void OnSelectMenuItem (string itemId)
	{
		switch(itemId)
		{
			case "OpenHelp":
				SelectOpenHelp();
				break;
				
			case "Back":
				SelectBack();
				break;
		}
	}

	void SelectOpenHelp()
	{
		EtceteraAndroid.showWebView(GameSettings.instance.definition.helpURL);
	}

	void SelectBack()
	{
		// Sets time back to normal speed (1) before closing, so time-scaled gameplay runs again
		// once the help window is gone.
		Time.timeScale = 1.0f;
		CloseSelf();
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			SelectBack();
		}
	}

	void OnInputAction (InputElement target, InputElement.InputAction action, IInput input)
	{
		if (action == InputElement.InputAction.SELECT)
		{
			if (target == continueButton)
			{
				SelectBack();
			}
			else if (target == viewOnlineButton)
			{
				SelectOpenHelp();
			}
		}
	}
}
