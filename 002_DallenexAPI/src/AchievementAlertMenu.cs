/*
 * A banner that shows an achievement's name in upper case, slides down into place, and closes
 * itself three seconds after it is enabled. Start stores the panel's resting y and moves the panel
 * 7 units above it. ProcessOpen reads the name from the AchievementAlertMenuParams it is given,
 * and AnimateIn then moves the panel back to the resting y.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AchievementAlertMenu : Window2
{
	
	public GameObject mainPanel;
	public tk2dTextMesh label;
	public tk2dSprite bg;

	private AchievementAlertMenuParams param;
	

	float mainPanelInY;
	float mainPanelOutY;
	
	protected override void Start()
    {
		Debug.Log ("AchievementAlertMenu.Start()");
		mainPanelInY = mainPanel.transform.localPosition.y;
		mainPanelOutY = mainPanelInY + 7;
		
		mainPanel.transform.localPosition = new Vector3(mainPanel.transform.localPosition.x, mainPanelOutY, mainPanel.transform.localPosition.z);
		
		base.Start();

	}

	protected override void Enable()
	{
		Debug.Log ("AchievementAlertMenu.Enable()");
		// The three-second timer starts on Enable, not when AnimateIn finishes.
		StartCoroutine(TimeMeOut());
	}

	protected override void Disable()
	{
	}
	
	void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
	}
	
	IEnumerator TimeMeOut()
	{
		yield return new WaitForSeconds(3);
		CloseSelf();
	}

	protected override IEnumerator ProcessOpen(Window2Params parameters)
	{
		Debug.Log ("AchievementAlertMenu.ProcessOpen()");
		// The explicit cast throws if the window is opened with any other Window2Params type. A
		// null argument passes the cast but fails on the next line.
		param = (AchievementAlertMenuParams)parameters;
		
		label.text = param.achievement.name.ToUpper();
		
		label.Commit();
		
		yield return StartCoroutine(AnimateIn());
	}

	protected IEnumerator AnimateIn()
	{
		Debug.Log ("AchievementAlertMenu.AnimateIn()");
		iTween.MoveTo(mainPanel, iTween.Hash("y", mainPanelInY, "islocal", true, "time", .4f, "easetype", iTween.EaseType.easeOutQuad));
		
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
		iTween.MoveTo(mainPanel, iTween.Hash("y", mainPanelOutY, "islocal", true, "time", .4f, "easetype", iTween.EaseType.easeOutQuad));
		
		while(iTween.Count(mainPanel) > 0)
			yield return null;

		OnCloseComplete();
	}
}
