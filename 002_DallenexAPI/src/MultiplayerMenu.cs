/*
 * Guest play and the overlay are reached both by button releases and by MenuSelector ids. Enable
 * and Disable add and remove the same handlers, including the static overlay visibility event.
 * With zero energy, guest play raises the not-enough-energy alert, whose yes action opens the
 * energy store. The panel slides in from 37 units to the right and back out, and each transition
 * reports completion only once its tween ends.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Entry menu for multiplayer: guest play, or the Dallenex overlay for login and sign-up. A
/// logged-in player moves on to MultiplayerMemberMenu once the overlay closes.
/// </summary>
public class MultiplayerMenu : Window2 {
	public InputElement guestButton;
	public InputElement dallenexButton;
	public InputElement signupButton;
	public InputElement backButton;
	public GameObject mainPanel;

	private float mainPanelInX;
	private float mainPanelOutX;
	public MenuSelector menuSelector;

	protected override void Start() {
		mainPanelInX = mainPanel.transform.localPosition.x;
		mainPanelOutX = mainPanelInX + 37.0f;
		mainPanel.transform.localPosition = new Vector3(mainPanelOutX, mainPanel.transform.localPosition.y, mainPanel.transform.localPosition.z);
		base.Start();
	}

	protected override void Enable() {
		guestButton.inputAction += OnInputAction;
		backButton.inputAction += OnInputAction;
		dallenexButton.inputAction += OnInputAction;
		signupButton.inputAction += OnInputAction;
		DallenexOverlay.onVisibilityChanged += ChangeDallenexVis;
		menuSelector.onSelectMenuItem += OnSelectMenuItem;
	}

	protected override void Disable() {
		guestButton.inputAction -= OnInputAction;
		backButton.inputAction -= OnInputAction;
		dallenexButton.inputAction -= OnInputAction;
		signupButton.inputAction -= OnInputAction;
		DallenexOverlay.onVisibilityChanged -= ChangeDallenexVis;
		menuSelector.onSelectMenuItem -= OnSelectMenuItem;
	}

	private void OnSelectMenuItem(string itemId) {
		switch(itemId) {
		case "PlayAsGuest":
			SelectPlayAsGuest();
			break;
		case "Dallenex":
			SelectDallenex();
			break;
		case "Back":
			GoBack();
			break;
		}
	}

	private void SelectPlayAsGuest() {
		// Guest play needs only energy above zero, with no login check, and uses the same
		// TOURNAMENT server mode as the member menu.
		if(PlayerProfile.GetInstance().energy.GetAmount() > 0) {
			// Can play
			GameModeSettings.mode = GameMode.SERVER;
			GameModeSettings.serverMode = GameServerMode.TOURNAMENT;
			SceneLoader.GetInstance().LoadScene("Game");
		} else {
			// The alert's yesFunc passes the player on to the energy store through
			// GoToEnergyStore.
			WindowManager2.GetInstance("Alerts").OpenWindow("AlertNotEnoughEnergyMenu", new AlertNotEnoughEnergyMenuParams() {yesFunc = GoToEnergyStore});
		}
	}

	private void SelectDallenex() {
		// The selector stays paused while the overlay is open and is resumed in ChangeDallenexVis
		// when it closes. The two calls must stay paired.
		menuSelector.Pause();
		DallenexOverlay.Open();
		DallenexOverlay.instance.ShowView<DallenexOverlayWelcomeView>();
	}

	private void ChangeDallenexVis(bool isOpen) {
		// Only the closing notification acts, and the open notification is ignored. Resume runs
		// before the login check, so the selector is live again whether or not the member menu
		// opens.
		if(!isOpen) {
			menuSelector.Resume();
			if(DallenexAPI.DallenexClientAPI.instance.isLoggedIn) {
				WindowManager2.GetInstance().OpenWindow("MultiplayerMemberMenu");
			}
		}
	}

	private void Update() {
		// Escape is ignored while the overlay is open, so the key does not leave this menu from
		// behind the overlay.
		if(Input.GetKeyDown(KeyCode.Escape) && !DallenexOverlay.IsOpen()) {
			GoBack();
		}
	}

	private void GoBack() {
		WindowManager2.GetInstance().GoToMainMenu();
	}

	private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input) {
	  	if(action == InputElement.InputAction.UP) {
			Debug.Log("OnInputAction");
			if(target == backButton) {
				GoBack();
			} else if(target == guestButton) {
				SelectPlayAsGuest();
			} else if (target == dallenexButton || target == signupButton) {
				SelectDallenex();
			}
		} 
	}
	protected void GoToEnergyStore() {
		WindowManager2.GetInstance().OpenWindow("GetEnergyMenu");
	}

	protected override IEnumerator ProcessOpen(Window2Params parameters) {
		yield return StartCoroutine(AnimateIn());
	}

	protected IEnumerator AnimateIn() {
		iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelInX, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeOutQuad));
		// OnOpenComplete is reported only when no iTween remains on mainPanel.
		while (iTween.Count(mainPanel) > 0) {
			yield return null;
		}
		OnOpenComplete();
	}

	protected override IEnumerator ProcessClose() {
		yield return StartCoroutine(AnimateOut());
	}

	protected IEnumerator AnimateOut() {
		// The back button is turned off before the slide-out starts.
		backButton.gameObject.SetActive(false);
		iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelOutX, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeOutQuad));
		while (iTween.Count(mainPanel) > 0) {
			yield return null;
		}
		OnCloseComplete();
	}
}
