using UnityEngine;
using System.Collections;

/*
* Window shown when player completes training mode
*/
public class TrainingCompleteMenu : Window2 {
	
	public InputElement continueButton;

	public GameObject rewardLabel;
	public GameObject coinsLabel;

	public MenuSelector menuSelector;

	protected override void Enable() {
		continueButton.inputAction += OnInputAction;
		// Runs on every enable; the achievement check inside keeps the coin grant to the first
		// completion.
		StartCoroutine(DoAchievement());

		menuSelector.onSelectMenuItem += OnSelectMenuItem;
	}
	
	protected override void Disable() {
		continueButton.inputAction -= OnInputAction;
		menuSelector.onSelectMenuItem -= OnSelectMenuItem;
	}

	private void OnSelectMenuItem(string itemId) {
		switch (itemId) {
			case "PlayGame":
				SelectPlayGame();
				break;
		}
	}

	private void SelectPlayGame() {
		CloseSelf();
		// A value of 1 goes straight to a tournament game on a server; any other value loads the
		// Cave scene.
		if (GameSettings.instance.definition.straightToMultiplayer == 1) {
			GameModeSettings.mode = GameMode.SERVER;
			GameModeSettings.serverMode = GameServerMode.TOURNAMENT;
			SceneLoader.GetInstance().LoadScene("Game");
		} else {
			SceneLoader.GetInstance().LoadScene("Cave");
		}
	}

	// Manage the reward coins achievement
	private IEnumerator DoAchievement() {
		// Lite builds and players who already hold the achievement get no coins and see no reward
		// labels.
		if (Jungle.GetInstance().isLite || AchievementManager.GetInstance().GetAchievement(AchievementType.TRAINING_COMPLETE).IsComplete()) {
			rewardLabel.SetActive(false);
			coinsLabel.SetActive(false);
			// Nothing to do, the player already has the coins
		} else {
			// Give the player 100 coins for completing the tutorial
			PlayerProfile.GetInstance().coins.AddAmount(100);
			// Saved at once so the granted coins persist even if the game stops here.
			PlayerPrefs.Save();
		}
		// The battle's queued achievements are applied here, as the other game-over windows do.
		AchievementManager.GetInstance().ProcessRecordedAchievements();
		// Recording the achievement makes later completions take the no-reward branch.
		AchievementManager.GetInstance().RecordAchievement(AchievementType.TRAINING_COMPLETE);
		yield return new WaitForSeconds(0.2f);
	}

	private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input) {
		if (action == InputElement.InputAction.SELECT) {
			if (target == continueButton) {
				SelectPlayGame();
			}
		}
	}

}
