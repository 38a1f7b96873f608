/*
 * Name-entry window that slides in and out like the other menus and lets the player type a name in
 * an immediate-mode GUI text field. Its only button returns to the previous window.
 */
using System.Collections;
using UnityEngine;
public class MultiplayerNameMenu : Window2 {
	public InputElement backButton;
	public GameObject mainPanel;

	private float mainPanelInX;
	private float mainPanelOutX;
	/// <summary>
	/// Holds the typed text, which OnGUI replaces with the field's return value on every GUI pass.
	/// </summary>
	public string playerName;
	
	protected override void Start() {
		mainPanelInX = mainPanel.transform.localPosition.x;
		mainPanelOutX = mainPanelInX + 37.0f;
		mainPanel.transform.localPosition = new Vector3(mainPanelOutX, mainPanel.transform.localPosition.y, mainPanel.transform.localPosition.z);
		base.Start();
	}

	protected override void Enable() {
		backButton.inputAction += OnInputAction;
	}
	
	protected override void Disable() {
		backButton.inputAction -= OnInputAction;
	}

	private void OnGUI() {
		// The field sits at a fixed screen rectangle in pixels, 150 by 50 at (600, 300), whatever
		// the panel position or screen size, and accepts at most 12 characters.
		playerName = GUI.TextField(new Rect(600, 300, 150, 50), playerName, 12);
	}
	
	private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input) {
		Debug.Log("SinglePlayerMenu.OnInputAction  action:"+action);
	  	if(action == InputElement.InputAction.UP) {
			Debug.Log("---target:"+target);
			if(target == backButton) {
				WindowManager2.GetInstance().OpenPrevious();
			}
		} 
	}
	
	protected override IEnumerator ProcessOpen(Window2Params parameters) {
		yield return StartCoroutine(AnimateIn());
	}
	
	protected IEnumerator AnimateIn() {
		iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelInX, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeOutQuad));
		while (iTween.Count(mainPanel) > 0) {
			yield return null;
		}
		OnOpenComplete();
	}
	
	protected override IEnumerator ProcessClose() {
		yield return StartCoroutine(AnimateOut());
	}
	
	protected IEnumerator AnimateOut() {
		iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelOutX, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeOutQuad));
		while (iTween.Count(mainPanel) > 0) {
			yield return null;
		}
		OnCloseComplete();
	}
}
