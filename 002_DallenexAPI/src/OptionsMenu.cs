/*
 * Full options window for replay training, online help, restoring purchases and going back, among
 * other buttons. Every button's release goes through one handler, which picks the action by
 * comparing the target with each button field. The restore button shows only where the store
 * reports that purchases can be restored. The panel slides in from 37 units to the right and back
 * out, and both the back button and Escape return to the previous window.
 */
using UnityEngine;
using System.Collections;

public class OptionsMenu : Window2 {
	public InputElement qual1Button;
	public InputElement qual2Button;
	public InputElement qual3Button;
	public InputElement soundOnButton;
	public InputElement soundOffButton;
	public InputElement fullScreenOnButton;
	public InputElement fullScreenOffButton;
	public InputElement backButton;
	public InputElement helpButton;
	public InputElement trainingButton;
	public InputElement restoreButton;
	public GameObject mainPanel;

	private float mainPanelInX;
	private float mainPanelOutX;

	protected override void Start() {
		mainPanelInX = mainPanel.transform.localPosition.x;
		mainPanelOutX = mainPanelInX + 37.0f;
		mainPanel.transform.localPosition = new Vector3(mainPanelOutX, mainPanel.transform.localPosition.y, mainPanel.transform.localPosition.z);
		// This is decided once at Start, so a later change in CanRestorePurchases is not reflected
		// on this instance.
		restoreButton.gameObject.SetActive(StoreManager.instance.CanRestorePurchases());
		base.Start();
	}

	protected override void Enable() {
		qual1Button.inputAction += OnInputAction;
		qual2Button.inputAction += OnInputAction;
		qual3Button.inputAction += OnInputAction;
		soundOnButton.inputAction += OnInputAction;
		soundOffButton.inputAction += OnInputAction;
		fullScreenOnButton.inputAction += OnInputAction;
		fullScreenOffButton.inputAction += OnInputAction;
		trainingButton.inputAction += OnInputAction;
		backButton.inputAction += OnInputAction;
		helpButton.inputAction += OnInputAction;
		restoreButton.inputAction += OnInputAction;
	}

	protected override void Disable() {
		qual1Button.inputAction -= OnInputAction;
		qual2Button.inputAction -= OnInputAction;
		qual3Button.inputAction -= OnInputAction;
		soundOnButton.inputAction -= OnInputAction;
		soundOffButton.inputAction -= OnInputAction;
		fullScreenOnButton.inputAction -= OnInputAction;
		fullScreenOffButton.inputAction -= OnInputAction;
		trainingButton.inputAction -= OnInputAction;
		backButton.inputAction -= OnInputAction;
		helpButton.inputAction -= OnInputAction;
		restoreButton.inputAction -= OnInputAction;
	}

	private void Update() {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			GoBack();
		}
	}

	private void GoBack() {
		// Returns to whichever window was open before, not to the main menu as the multiplayer
		// menus do.
		WindowManager2.GetInstance().OpenPrevious();
	}

	private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input) {
	  	if(action == InputElement.InputAction.UP) {
			if(target == backButton) {
				GoBack();
			} else if (target == trainingButton) {	
				// Training sets the game mode and loads the Game scene directly, without closing
				// this window first.
				GameModeSettings.mode = GameMode.TRAINING;
				SceneLoader.GetInstance().LoadScene("Game");
			} else if (target == helpButton) {
				// Help opens the URL from the game definition in a web view through the Etcetera
				// Android plugin.
				EtceteraAndroid.showWebView(GameSettings.instance.definition.helpURL);
			} else if(target == restoreButton) {
				// The restore alert opens as an overlay on the separate Alerts window manager, not
				// on the default one.
				WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertRestoringMenu");
			}
		} 
	}

	protected override IEnumerator ProcessOpen(Window2Params parameters) {
		yield return StartCoroutine(AnimateIn());
	}

	protected IEnumerator AnimateIn() {
		iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelInX, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeOutQuad));
		// Waiting on iTween.Count lets OnOpenComplete fire only after the 0.4 second ease-out
		// slide finishes.
		while (iTween.Count(mainPanel) > 0) {
			yield return null;
		}
		OnOpenComplete();
	}

	protected override IEnumerator ProcessClose() {
		yield return StartCoroutine(AnimateOut());
	}

	protected IEnumerator AnimateOut() {
		backButton.gameObject.SetActive(false);
		iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelOutX, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeOutQuad));
		while (iTween.Count(mainPanel) > 0) {
			yield return null;
		}
		OnCloseComplete();
	}
}
