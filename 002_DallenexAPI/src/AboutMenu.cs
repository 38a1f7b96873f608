/*
 * A window that slides its main panel in from the right on open and back out on close, shows the
 * build version, and returns to the previous window when the back button is released or Escape is
 * pressed. Start records the panel's resting x and parks the panel off to the side before the base
 * Start runs, so the open animation moves from there back to rest. Enable and Disable add and
 * remove the back-button handler in pairs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AboutMenu : Window2
{
	public InputElement backButton;
	
	public GameObject mainPanel;
	
	public tk2dTextMesh versionLabel;
	
	float mainPanelInX;
	float mainPanelOutX;
	
	protected override void Start()
    {
		mainPanelInX = mainPanel.transform.localPosition.x;
		// The off-screen x is the resting x plus 37 local units. For example, a resting x of 5
		// gives 42, and AnimateOut sends the panel back there.
		mainPanelOutX = mainPanelInX + 37;
		
		mainPanel.transform.localPosition = new Vector3(mainPanelOutX, mainPanel.transform.localPosition.y, mainPanel.transform.localPosition.z);
		
		versionLabel.text = "V"+GameSettings.instance.buildSettings.version;
		versionLabel.Commit();
		
		base.Start();

	}

	protected override void Enable()
	{
		backButton.inputAction += new InputElement.OnInputAction(OnInputAction);
	}

	protected override void Disable()
	{
		backButton.inputAction -= new InputElement.OnInputAction(OnInputAction);
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			GoBack();
		}
	}
	
	void OnSelectMenuItem(string itemId)
	{
		switch(itemId)
		{
			case "Back":
				GoBack();
				break;
		}
	}
	
	void GoBack()
	{
		WindowManager2.GetInstance().OpenPrevious();
	}

	void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		// Only a release on the back button counts. Presses, and actions on other elements, are
		// ignored.
		if (action != InputElement.InputAction.RELEASE || target != backButton)
		{
			return;
		}

		GoBack();
	}

	protected override IEnumerator ProcessOpen(Window2Params parameters)
	{
		yield return StartCoroutine(AnimateIn());
	}

	protected IEnumerator AnimateIn()
	{
		iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelInX, "islocal", true, "time", .4f, "easetype", iTween.EaseType.easeOutQuad));
		
		// Waits one frame at a time until iTween has no tweens running on the panel, then reports
		// the open as complete.
		while(iTween.Count(mainPanel) > 0)
			yield return null;

		OnOpenComplete();
	}

	protected override IEnumerator ProcessClose()
	{
		yield return StartCoroutine(AnimateOut());
	}

	protected IEnumerator AnimateOut()
	{
		// The back button is deactivated before the slide-out starts, so it is gone for the whole
		// close animation.
		backButton.gameObject.SetActive( false );
		iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelOutX, "islocal", true, "time", .4f, "easetype", iTween.EaseType.easeOutQuad));
		
		while(iTween.Count(mainPanel) > 0)
			yield return null;

		OnCloseComplete();
	}
}
