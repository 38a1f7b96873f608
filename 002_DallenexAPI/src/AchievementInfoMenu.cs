/*
 * A dialog that shows an achievement's name and description in upper case and closes when OK is
 * chosen. OK can come either from releasing the OK button or from the menu selector reporting the
 * "OK" item. Both paths go through SelectOK, which closes the window and then runs the optional
 * close callback from the AchievementInfoMenuParams.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AchievementInfoMenu : Window2
{
	
	public GameObject mainPanel;
	public InputElement okButton;
	public tk2dTextMesh title;
	public MultilineText bodyText;
    public MenuSelector menuSelector;

	private AchievementInfoMenuParams param;
	
	protected override void Enable()
	{
		okButton.inputAction += new InputElement.OnInputAction(OnInputAction);
		menuSelector.onSelectMenuItem += OnSelectMenuItem;
	}

	protected override void Disable()
	{
		okButton.inputAction -= new InputElement.OnInputAction(OnInputAction);
		menuSelector.onSelectMenuItem -= OnSelectMenuItem;
	}
	
	void OnSelectMenuItem(string itemId)
	{
		switch(itemId)
		{
			case "OK":
				SelectOK();
				break;
		}
	}
	
	void SelectOK()
	{
		//close window
		CloseSelf();
		
		if(param.closeFunc != null)
		{
			param.closeFunc();
		}
	}

	void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		if(action == InputElement.InputAction.RELEASE && target == okButton)
		{
			SelectOK();
		}
	}

	protected override IEnumerator ProcessOpen(Window2Params parameters)
	{
		param = (AchievementInfoMenuParams)parameters;
		
		title.text = param.achievement.name.ToUpper();
		
		title.Commit();
		
		bodyText.UpdateText(param.achievement.description.ToUpper());
		
		bodyText.Commit();
		
		// The open is reported complete at once, with no animation, and the panel's local z is
		// then set to 0.
		OnOpenComplete();
		
		Vector3 pos = mainPanel.transform.localPosition;
		pos.z = 0;
		mainPanel.transform.localPosition = pos;
		
		yield break;
	}
}
