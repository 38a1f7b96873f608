/*
 * Yes/No window. A button release or Escape (treated as No) makes a choice. Either choice sets
 * Time.timeScale to 1, closes the window, and then calls the matching optional yesFunc or noFunc
 * from the parameters. ProcessOpen stores those parameters and finishes opening immediately.
 */
using UnityEngine;
using System.Collections;

public class AlertTestGameMenuParams : Window2Params {
	public AlertMenu.ClickAction yesFunc;
	public AlertMenu.ClickAction noFunc;
}

public class AlertTestGameMenu : Window2 {
	
	//buttons
	public InputElement yesButton;
	public InputElement noButton;
	
	AlertTestGameMenuParams param;

    protected override void Enable()
	{
		yesButton.inputAction 			 += OnInputAction;
		noButton.inputAction 	 += OnInputAction;
    }
	
	protected override void Disable()
	{
		yesButton.inputAction     -= OnInputAction;
		noButton.inputAction 	 -= OnInputAction;
    }


    void OnSelectMenuItem(string itemId)
    {
        switch (itemId)
        {
            case "Yes":
                SelectYes();
                break;
            case "No":
                SelectNo();
                break;
        }
    }
	
	void SelectYes()
	{
        // The time scale is restored before closing, so the callback that follows runs at normal
        // speed.
        Time.timeScale = 1f;
		CloseSelf();
		if (param != null && param.yesFunc != null)
		{
			param.yesFunc();
		}
	}
	
	void SelectNo()
	{
        Time.timeScale = 1f;
		CloseSelf();
		// A null param, or a callback left unset, skips the call; the window still closes.
		if (param != null && param.noFunc != null)
		{
			param.noFunc();
		}
	}
	
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape always takes the No path, including its callback.
			SelectNo();
		}
	}
	
	void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		if (action == InputElement.InputAction.UP)
		{
            if (target == yesButton)
			{
				SelectYes();
			}
			else if (target == noButton)
			{
				SelectNo();
			}
		}
	}
	
	protected override IEnumerator ProcessOpen(Window2Params parameters)
	{
		param = (AlertTestGameMenuParams) parameters;
		
		OnOpenComplete();
		
		yield break;
	}
}
