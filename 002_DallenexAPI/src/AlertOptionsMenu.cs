/*
 * Options window that sends button releases and menu-selector item ids to two outcomes: close, or
 * close and replay the training. Enable and Disable add and remove the same handlers in matching
 * pairs. Both outcomes set Time.timeScale back to 1 before the window closes.
 */
using UnityEngine;

public class AlertOptionsMenu : Window2 {

	//buttons
	public InputElement soundOnButton;
	public InputElement soundOffButton;
	public InputElement continueButton;
	public InputElement replayTrainingButton;
	
	public tk2dTextMesh titleLabel;
	public MenuSelector menuSelector;

    protected override void Enable()
	{
		continueButton.inputAction 			 += OnInputAction;
		replayTrainingButton.inputAction 	 += OnInputAction;
        soundOnButton.inputAction            += OnInputAction;
        soundOffButton.inputAction           += OnInputAction;

        menuSelector.onSelectMenuItem += OnSelectMenuItem;
	}
	
	protected override void Disable()
	{
		continueButton.inputAction     -= OnInputAction;
		replayTrainingButton.inputAction 	 -= OnInputAction;
        soundOnButton.inputAction            -= OnInputAction;
        soundOffButton.inputAction           -= OnInputAction;

        menuSelector.onSelectMenuItem -= OnSelectMenuItem;
    }


    void OnSelectMenuItem(string itemId)
    {
        // Item ids arrive as strings. "OpenHelp" replays the training and "Back" closes the
        // window. Any other id does nothing.
        switch (itemId)
        {
            case "OpenHelp":
                SelectReplayTraining();
                break;
            case "Back":
                SelectBack();
                break;
        }
    }


    void SelectReplayTraining()
    {
        // Time.timeScale is reset first, so CloseSelf and ReplayTraining both run at normal game
        // speed.
        Time.timeScale = 1f;
        CloseSelf();
        Jungle.ReplayTraining();
    }
	
	void SelectBack()
	{
        Time.timeScale = 1f;
		CloseSelf();
	}
	
	void Update()
	{
		// The key is polled every frame while the component updates, and Escape acts like the
		// continue button.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			SelectBack();
		}
	}
	
	void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		// Only release (UP) actions act; every other action type is ignored.
		if (action == InputElement.InputAction.UP)
		{
			if (target == continueButton)
			{
				SelectBack();
			}
			else if (target == replayTrainingButton)
			{
				SelectReplayTraining();
			}
		}
	}
}
