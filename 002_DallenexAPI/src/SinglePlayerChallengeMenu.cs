/*
 * Shows three AI difficulty levels and a back option in a window whose panel slides in and out
 * along local x. Button presses and menu-selector item ids both lead to the same PlayEasy,
 * PlayMedium, PlayHard or GoBack calls. Choosing a level stores that AI level and local mode in
 * GameModeSettings, then loads the Game scene. The input handlers are attached only while the
 * window is fully open. The reward labels are filled just as the slide-in starts.
 */
using UnityEngine;
using System.Collections;

public class SinglePlayerChallengeMenu : Window2 {

	public InputElement level1Button;
	public InputElement level2Button;
	public InputElement level3Button;
	public InputElement backButton;
	public GameObject mainPanel;

	private float mainPanelInX;
	private float mainPanelOutX;

	public UICurrencyText level1Reward;
	public UICurrencyText level2Reward;
	public UICurrencyText level3Reward;

	public MenuSelector menuSelector;

	protected override void Start() {
		mainPanelInX = mainPanel.transform.localPosition.x;
		// The hidden position is 37 units further along local x. For example, an in position of 10
		// gives an out position of 47. AnimateIn and AnimateOut tween between these two values.
		mainPanelOutX = mainPanelInX + 37.0f;
		mainPanel.transform.localPosition = new Vector3(mainPanelOutX, mainPanel.transform.localPosition.y, mainPanel.transform.localPosition.z);
		// The panel is moved out before hasStarted is set. The manager waits for hasStarted before
		// calling Open, so the slide-in always starts from the hidden spot.
		base.Start();
	}

	protected override void Enable() {
		// This runs from OnOpenComplete at the end of AnimateIn, so presses made during the
		// slide-in are ignored.
		level1Button.inputAction += OnInputAction;
		level2Button.inputAction += OnInputAction;
		level3Button.inputAction += OnInputAction;
		backButton.inputAction += OnInputAction;
		menuSelector.onSelectMenuItem += OnSelectMenuItem;
	}
	
	protected override void Disable() {
		// Close calls this before AnimateOut, and OnDestroy calls it again. Removing a handler
		// that is already gone does nothing.
		level1Button.inputAction -= OnInputAction;
		level2Button.inputAction -= OnInputAction;
		level3Button.inputAction -= OnInputAction;
		backButton.inputAction -= OnInputAction;
		menuSelector.onSelectMenuItem -= OnSelectMenuItem;
	}
	
	void Update() {
		// Escape is polled every frame whatever the window state is. It takes the same path as the
		// back button.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			GoBack();
		}
	}
	
	private void GoBack() {
		WindowManager2.GetInstance().OpenPrevious();
	}

	private void OnSelectMenuItem(string itemId) {
		// Item ids not listed here are ignored.
		switch (itemId) {
			case "Easy":
				PlayEasy();
				break;
			case "Medium":
				PlayMedium();
				break;
			case "Hard":
				PlayHard();
				break;
			case "Back":
				GoBack();
				break;
		}
	}
	
	private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input) {
		if (action == InputElement.InputAction.SELECT) {
			if (target == backButton) {
				GoBack();
			} else if (target == level1Button) {
				PlayEasy();
			} else if (target == level2Button) {
				PlayMedium();
			} else if (target == level3Button) {
				PlayHard();
			}
		}
	}

	private void PlayEasy() {
		// Indices 0, 1 and 2 of aiLevels are used for easy, medium and hard. AnimateIn reads the
		// rewards from singleRewards at the same indices.
		GoToGame(Jungle.GetInstance().aiLevels[0]);
	}

	private void PlayMedium() {
		GoToGame(Jungle.GetInstance().aiLevels[1]);
	}

	private void PlayHard() {
		GoToGame(Jungle.GetInstance().aiLevels[2]);
	}

	private void GoToGame(AILevel aiLevel) {
		GameModeSettings.currentAILevel = aiLevel;
		GameModeSettings.mode = GameMode.LOCAL;
		SceneLoader.GetInstance().LoadScene("Game");
	}

	protected override IEnumerator ProcessOpen(Window2Params parameters) {
		yield return StartCoroutine(AnimateIn());
	}

	protected IEnumerator AnimateIn() {
		level1Reward.UpdateText("" + GameSettings.instance.definition.singleRewards[0].amount1);
		level2Reward.UpdateText("" + GameSettings.instance.definition.singleRewards[1].amount1);
		level3Reward.UpdateText("" + GameSettings.instance.definition.singleRewards[2].amount1);

		// The tween is in local space, so it moves the panel back to the x that Start recorded.
		iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelInX, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeOutQuad));

		// This waits until iTween has no tweens left on the panel. Only then does it finish the
		// open, which turns on input.
		while (iTween.Count(mainPanel) > 0) {
			yield return null;
		}

		OnOpenComplete();
	}

	protected override IEnumerator ProcessClose() {
		yield return StartCoroutine(AnimateOut());
	}
	
	protected IEnumerator AnimateOut() {
		// The selector and back button are hidden at once, so they are gone before the panel
		// starts moving.
		menuSelector.gameObject.SetActive(false);
		backButton.gameObject.SetActive(false);

		iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelOutX, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeOutQuad));
		
		while (iTween.Count(mainPanel) > 0) {
			yield return null;
		}
		
		OnCloseComplete();
	}
}
