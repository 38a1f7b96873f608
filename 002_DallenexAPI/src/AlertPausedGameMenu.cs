/*
 * Single-button alert. When the continue button is released, or Escape is pressed, it closes
 * itself, sets Time.timeScale to 1, and then runs the optional yesFunc from its open parameters.
 * ProcessOpen stores those parameters and finishes opening right away.
 */
using UnityEngine;
using System.Collections;

public class AlertPausedGameMenuParams : Window2Params {
	public AlertMenu.ClickAction yesFunc;
}

public class AlertPausedGameMenu : Window2 {
	
	//buttons
	public InputElement continueButton;
	
	AlertPausedGameMenuParams param;

    protected override void Enable()
	{
		continueButton.inputAction 			 += OnInputAction;
    }
	
	protected override void Disable()
	{
		continueButton.inputAction     -= OnInputAction;
    }


    void OnSelectMenuItem(string itemId)
    {
        switch (itemId)
        {
            case "Yes":
                SelectYes();
                break;
        }
    }
	
	void SelectYes()
	{
		CloseSelf();
        Time.timeScale = 1f;
		// param stays null until ProcessOpen runs, and yesFunc may be left unset. Both are
		// checked, so nothing is called in either case.
		if (param != null && param.yesFunc != null)
		{
			param.yesFunc();
		}
	}
	
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			SelectYes();
		}
	}
	
	void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		if (action == InputElement.InputAction.UP)
		{
			if (target == continueButton)
			{
				SelectYes();
			}
		}
	}
	
	protected override IEnumerator ProcessOpen(Window2Params parameters)
	{
		param = (AlertPausedGameMenuParams) parameters;
		
		OnOpenComplete();
		
		yield break;
	}
}
