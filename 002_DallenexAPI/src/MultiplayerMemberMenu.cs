/*
 * Multiplayer menu for a logged-in player: the tournament buttons start a server tournament game
 * when the player has energy, and the friend button starts a custom server game. Button releases
 * and MenuSelector item ids lead to the same select methods. Enable and Disable add and remove the
 * same handlers, including the profile's energy listener. Opening refreshes the energy readout and
 * slides the panel in, and closing slides it out. Each transition reports completion only after
 * its tween ends.
 */
using System.Collections;
using UnityEngine;

public class MultiplayerMemberMenu : Window2 {
	public InputElement tournamentButton;
	public InputElement tournament2Button;
	public InputElement friendButton;
	public InputElement backButton;
	public GameObject mainPanel;
	public tk2dTextMesh energyAmount;
	public GameObject energyPanel;
	public GameObject infEnergyPanel;

	/// <summary>
	/// Resting x is read once in Start, and the off-screen x is 37 units to the right of it; a
	/// panel resting at 10 starts at 47 and slides back to 10.
	/// </summary>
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
		tournamentButton.inputAction += OnInputAction;
		tournament2Button.inputAction += OnInputAction;
		backButton.inputAction += OnInputAction;
		friendButton.inputAction += OnInputAction;
		PlayerProfile.GetInstance().energy.onUpdateAmount += OnUpdateEnergy;
		menuSelector.onSelectMenuItem += OnSelectMenuItem;
	}

	protected override void Disable() {
		tournamentButton.inputAction -= OnInputAction;
		tournament2Button.inputAction -= OnInputAction;
		backButton.inputAction -= OnInputAction;
		friendButton.inputAction -= OnInputAction;
		PlayerProfile.GetInstance().energy.onUpdateAmount -= OnUpdateEnergy;
		menuSelector.onSelectMenuItem -= OnSelectMenuItem;
	}

	private void OnSelectMenuItem(string itemId) {
		switch(itemId) {
		case "Tournament":
			SelectTournament();
			break;
		case "Friend":
			SelectFriend();
			break;
		case "Back":
			GoBack();
			break;
		}
	}

	/// <summary>
	/// Energy is checked before login: with no energy the alert opens whatever the login state, and
	/// a player with energy but no login is sent to MultiplayerMenu.
	/// </summary>
	private void SelectTournament() {
		if(PlayerProfile.GetInstance().energy.GetAmount() > 0) {
			if(DallenexAPI.DallenexClientAPI.instance.isLoggedIn) {
				GameModeSettings.mode = GameMode.SERVER;
				GameModeSettings.serverMode = GameServerMode.TOURNAMENT;
				SceneLoader.GetInstance().LoadScene("Game");
			} else {	
				WindowManager2.GetInstance().OpenWindow("MultiplayerMenu");
			}
		} else {
			WindowManager2.GetInstance("Alerts").OpenWindow("AlertNotEnoughEnergyMenu", new AlertNotEnoughEnergyMenuParams());
		}
	}

	private void SelectFriend() {
		// Resets presetCustomGameID before loading; no energy or login check is made on this path.
		GameModeSettings.presetCustomGameID = -1;
		GameModeSettings.mode = GameMode.SERVER;
		GameModeSettings.serverMode = GameServerMode.CUSTOM;
		SceneLoader.GetInstance().LoadScene("Game");
	}

	private void OnUpdateEnergy(Currency currency, int oldAmount, int newAmount, bool isInstant) {
		// Above 99999 the unlimited panel replaces the number, while 99999 itself is still shown
		// as digits.
		if(newAmount > 99999) {
			infEnergyPanel.SetActive(true);
			energyPanel.SetActive(false);
		} else {
			infEnergyPanel.SetActive(false);
			energyPanel.SetActive(true);
			energyAmount.text = newAmount.ToString();
			energyAmount.Commit();
		}
	}

	private void Update() {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			GoBack();
		}
	}

	private void GoBack() {
		WindowManager2.GetInstance().GoToMainMenu();
	}

	private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input) {
	  	// Only the release of a press acts, and both tournament buttons lead to the same
	  	// selection.
	  	if(action == InputElement.InputAction.UP) {
			Debug.Log("OnInputAction");
			if(target == backButton) {
				GoBack();
			} else if (target == tournamentButton || target == tournament2Button) {	
				SelectTournament();
			} else if (target == friendButton) {
				SelectFriend();
			}
		} 
	}

	protected override IEnumerator ProcessOpen(Window2Params parameters) {
		yield return StartCoroutine(AnimateIn());
	}

	protected IEnumerator AnimateIn() {
		// Pushes the profile's current amount through the energy handler so the right panel and
		// number show before the slide starts.
		OnUpdateEnergy(PlayerProfile.GetInstance().energy, 0, PlayerProfile.GetInstance().energy.GetAmount(), true);
		iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelInX, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeOutQuad));
		// Waits while any iTween remains on mainPanel, so OnOpenComplete fires only once the 0.4
		// second slide has ended.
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
