/*
 * Compact options window with sound toggles, online help, replay training, restore purchases and
 * back, reachable both by button releases and by MenuSelector item ids. Start parks the panel off
 * to the right, shows the restore button only when the store allows restoring, and writes the
 * build version into the label. Help, training, restore and back use the same methods on both
 * input paths. Opening and closing slide the panel by 37 units and report completion once the
 * tween ends.
 */
using UnityEngine;
using System.Collections;

public class OptionsSmallMenu : Window2 {
	public InputElement soundOnButton;
	public InputElement soundOffButton;
	public InputElement backButton;
	public InputElement trainingButton;
	public InputElement helpButton;
	public InputElement restoreButton;
	public GameObject mainPanel;

	private float mainPanelInX;
	private float mainPanelOutX;
	public MenuSelector menuSelector;
	public tk2dTextMesh versionLabel;

	protected override void Start() {
		mainPanelInX = mainPanel.transform.localPosition.x;
		mainPanelOutX = mainPanelInX + 37.0f;
		mainPanel.transform.localPosition = new Vector3(mainPanelOutX, mainPanel.transform.localPosition.y, mainPanel.transform.localPosition.z);
		restoreButton.gameObject.SetActive(StoreManager.instance.CanRestorePurchases());
		// The label reads V followed by the build settings version, for example V1.2 for version
		// 1.2, and Commit applies it to the mesh.
		this.versionLabel.text = "V"+GameSettings.instance.buildSettings.version;
		versionLabel.Commit();
		base.Start();
	}

	protected override void Enable() {
		soundOnButton.inputAction += OnInputAction;
		soundOffButton.inputAction += OnInputAction;
		trainingButton.inputAction += OnInputAction;
		helpButton.inputAction += OnInputAction;
		restoreButton.inputAction += OnInputAction;
		backButton.inputAction += OnInputAction;
		menuSelector.onSelectMenuItem += OnSelectMenuItem;
	}
	
	protected override void Disable() {
		soundOnButton.inputAction -= OnInputAction;
		soundOffButton.inputAction -= OnInputAction;
		trainingButton.inputAction -= OnInputAction;
		helpButton.inputAction -= OnInputAction;
		restoreButton.inputAction -= OnInputAction;
		backButton.inputAction -= OnInputAction;
		menuSelector.onSelectMenuItem -= OnSelectMenuItem;
	}

	private void Update() {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			GoBack();
		}
  	}

	private void OnSelectMenuItem(string itemId) {
		switch(itemId) {
		case "SoundOn":
			// Selector choices for sound go to the DefaultToggleSoundButton on the matching
			// button. GetComponent gives null if that component is missing, and the call then
			// throws.
			soundOnButton.GetComponent<DefaultToggleSoundButton>().Select();
			break;
		case "SoundOff":
			soundOffButton.GetComponent<DefaultToggleSoundButton>().Select();
			break;
		case "OnlineHelp":
			SelectOnlineHelp();
			break;
		case "ReplayTraining":
			SelectReplayTraining();
			break;
		case "RestorePurchases":
			SelectRestorePurchases();
			break;
		// Any item id not matched in this switch is ignored.
		case "Back":
			GoBack();
			break;
		}
	}

	private void SelectOnlineHelp() {
		EtceteraAndroid.showWebView(GameSettings.instance.definition.helpURL);
	}

	private void SelectReplayTraining() {
		GameModeSettings.mode = GameMode.TRAINING;
		SceneLoader.GetInstance().LoadScene("Game");
	}

	private void SelectRestorePurchases() {
		// Restore opens AlertRestoringMenu as an overlay on the Alerts manager.
		WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertRestoringMenu");
	}

	private void GoBack() {
		// Back goes to the previous window, as in OptionsMenu.
		WindowManager2.GetInstance().OpenPrevious();
	}

	private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input) {
	  	if(action == InputElement.InputAction.UP) {
			if(target == backButton) {
				GoBack();
			} else if (target == trainingButton) {	
				SelectReplayTraining();
			} else if (target == helpButton) {
				SelectOnlineHelp();
			} else if(target == restoreButton) {
				SelectRestorePurchases();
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
		// The back button is switched off before the slide-out.
		backButton.gameObject.SetActive(false);
		iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelOutX, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeOutQuad));
		while (iTween.Count(mainPanel) > 0) {
			yield return null;
		}
		OnCloseComplete();
	}
}
