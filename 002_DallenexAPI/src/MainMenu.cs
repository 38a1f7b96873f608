/*
 * Drives the main menu window: it slides a main panel in and out, sends button presses, selector
 * items and shoulder input to Select methods that open other windows or act on the scene, and
 * shows details for the currently selected monkey. Enable and Disable add and remove the same set
 * of handlers, so the menu reacts to input, energy, login, overlay and settings events only while
 * enabled. Opening runs AnimateIn, which tweens the panel to its captured resting x and only then
 * fills in arrows, monkey details and update prompts; closing hides those and slides the panel
 * back out. Customising and unlocking both act on the current monkey from BMGameSettings, and a
 * per-monkey "mcv" PlayerPrefs key links SelectCustomise to the highlight shown by
 * RefreshNewMessage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameBase;
using DallenexAPI.Messages;
using DallenexAPI;

public class MainMenu : Window2 {

    /// <summary>
    /// Scene references set on the component; every button listed here that should respond must
    /// also be added in both Enable and Disable.
    /// </summary>
    public GameObject mainPanel;
    public InputElement singlePlayerButton;
    public InputElement singlePlayerBigButton;
    public tk2dTextMesh singlePlayerTrialLabel;
    public InputElement multiplayerButton;
    public GameObject multiplayerDisabled;
    public tk2dTextMesh multiplayerDisabledLabel;
    public InputElement achievementsButton;
    public tk2dTextMesh freeEnergyLabel;
    public InputElement freeEnergyButton;
    public InputElement shopButton;
    public InputElement leftSelectButton;
    public InputElement rightSelectButton;
    public InputElement customiseButton;
    /// <summary>
    /// newHighlight and newHighlightSh always get the same text and are shown or hidden together by
    /// RefreshNewMessage.
    /// </summary>
    public tk2dTextMesh newHighlight;
    public tk2dTextMesh newHighlightSh;
    public InputElement unlockButton;
    public InputElement optionsButton;
    public InputElement quitButton;
    public InputElement dallenexButton;
    public InputElement facebookButton;
    public InputElement twitterButton;
    public InputElement aboutButton;
    public UICurrencyText unlockPriceCoins;
    public UICurrencyText unlockPriceGems;
    public MonkeyInfoPanel monkeyInfoPanel;
    public tk2dTextMesh comingSoon;
    public tk2dTextMesh energyAmount;
    public GameObject energyPanel;
    public GameObject infEnergyPanel;
    public GameObject loadingIcon1;
    public GameObject loadingIcon2;

    public delegate void ConfirmUnlock(int monkeyId, ItemCost cost);

    private static Dictionary<string, int> pp;
    /// <summary>
    /// mainPanelInX is the panel's resting local x captured in Start; mainPanelOutX is 37 local
    /// units to the right of it, the position the panel starts at and returns to when the menu
    /// closes.
    /// </summary>
    private float mainPanelInX;
    private float mainPanelOutX;

    /// <summary>
    /// Feeds OnSelectMenuItem and OnChangeShoulderDirection; it is paused while the Dallenex
    /// overlay is open and deactivated by AnimateOut.
    /// </summary>
    public MainMenuSelector menuSelector;

    protected override void Start() {
		newHighlight.gameObject.SetActive(false);
		newHighlightSh.gameObject.SetActive(false);

        loadingIcon1.SetActive(false);
        loadingIcon2.SetActive(false);

        // The resting x must be read before the panel is moved on the next lines, otherwise both
        // in and out positions would be offset by 37.
        mainPanelInX = mainPanel.transform.localPosition.x;
        mainPanelOutX = mainPanelInX + 37;
        mainPanel.transform.localPosition = new Vector3(mainPanelOutX, mainPanel.transform.localPosition.y, mainPanel.transform.localPosition.z);
        leftSelectButton.gameObject.SetActive(false);
        rightSelectButton.gameObject.SetActive(false);
        // Details and arrows start hidden and are only shown by AnimateIn after the slide-in
        // finishes.
        HideMonkeyDetails();
        comingSoon.gameObject.SetActive(false);
        aboutButton.gameObject.SetActive(false);
        optionsButton.gameObject.SetActive(true);

        singlePlayerBigButton.gameObject.SetActive(false);

        // Applies the current multiplayer setting once before any settings-updated event arrives,
        // since the subscription is only made in Enable.
        HandleSettingsUpdated();

        base.Start();
    }

    /// <summary>
    /// Shows the trial text and hides the big button's main text once the trial has expired;
    /// OnInputAction also ignores that button in the expired state, so both places must agree.
    /// </summary>
    private void UpdateTrialInfo() {
        singlePlayerTrialLabel.text = Jungle.trialInfo;
        singlePlayerTrialLabel.Commit();

        if (Jungle.isTrialExpired) {
            singlePlayerBigButton.GetComponent<DefaultButton>().mainText.gameObject.SetActive(false);
        } else {
            singlePlayerBigButton.GetComponent<DefaultButton>().mainText.gameObject.SetActive(true);
        }
    }

    protected override void Enable() {
        // Every button shares one handler, which tells them apart by the target reference.
        singlePlayerButton.inputAction += OnInputAction;
        singlePlayerBigButton.inputAction += OnInputAction;
        multiplayerButton.inputAction += OnInputAction;
        achievementsButton.inputAction += OnInputAction;
        freeEnergyButton.inputAction += OnInputAction;
		shopButton.inputAction += OnInputAction;
		optionsButton.inputAction += OnInputAction;
        quitButton.inputAction += OnInputAction;
		leftSelectButton.inputAction += OnInputAction;
        rightSelectButton.inputAction += OnInputAction;
        customiseButton.inputAction += OnInputAction;
        unlockButton.inputAction += OnInputAction;
        dallenexButton.inputAction += OnInputAction;
        facebookButton.inputAction += OnInputAction;
        twitterButton.inputAction += OnInputAction;
        aboutButton.inputAction += OnInputAction;

        PlayerProfile.GetInstance().energy.onUpdateAmount += OnUpdateEnergy;
        DallenexClientAPI.OnUserLoginStateChange += OnUserLoginStateChange;

        DallenexOverlay.onVisibilityChanged += ChangeDallenexVis;

        // The main menu alert is triggered only when the settings definition holds an alert group
        // named "MainMenu".
        AlertGroupDefinition alert = new AlertGroupDefinition();
        if (GameSettings.instance.definition.GetAlert(ref alert, "MainMenu")) {
            Alerts.TryTriggerAlert(alert);
        }

        GameSettings.gameSettingsUpdated += HandleSettingsUpdated;
        // Settings are refreshed from here only when more than 300 seconds have passed since the
        // last update; a refresh raises gameSettingsUpdated, which lands in HandleSettingsUpdated.
        if (GameSettings.instance.secondsSinceLastUpdate > 300) {
            GameSettings.instance.RefreshGameSettings();
        }

        TapjoyHandler.TriggerInitialCheck();
        DailyBonusManager.CheckForDailyBonus();

        menuSelector.onSelectMenuItem += this.OnSelectMenuItem;
        menuSelector.onChangeShoulderDirection += this.OnChangeShoulderDirection;
    }

    private IEnumerator DoTimedTest() {
        yield return new WaitForSeconds(5);
        GameModeSettings.currentAILevel = Jungle.GetInstance().aiLevels[0];
        GameModeSettings.mode = GameMode.LOCAL;
        SceneLoader.GetInstance().LoadScene("Game");
    }

    protected override void Disable() {
        // Mirrors Enable one for one; a handler added there but not removed here would stay
        // attached to the static and shared events after the menu closes.
        singlePlayerButton.inputAction -= OnInputAction;
        singlePlayerBigButton.inputAction -= OnInputAction;
        multiplayerButton.inputAction -= OnInputAction;
        achievementsButton.inputAction -= OnInputAction;
        freeEnergyButton.inputAction -= OnInputAction;
		shopButton.inputAction -= OnInputAction;
		optionsButton.inputAction -= OnInputAction;
        quitButton.inputAction -= OnInputAction;
		leftSelectButton.inputAction -= OnInputAction;
        rightSelectButton.inputAction -= OnInputAction;
        customiseButton.inputAction -= OnInputAction;
        unlockButton.inputAction -= OnInputAction;
        dallenexButton.inputAction -= OnInputAction;
        facebookButton.inputAction -= OnInputAction;
        twitterButton.inputAction -= OnInputAction;
        aboutButton.inputAction -= OnInputAction;

        PlayerProfile.GetInstance().energy.onUpdateAmount -= OnUpdateEnergy;
        DallenexClientAPI.OnUserLoginStateChange -= OnUserLoginStateChange;

        DallenexOverlay.onVisibilityChanged -= ChangeDallenexVis;

        GameSettings.gameSettingsUpdated -= HandleSettingsUpdated;

        menuSelector.onSelectMenuItem -= this.OnSelectMenuItem;
        menuSelector.onChangeShoulderDirection -= this.OnChangeShoulderDirection;
    }

    /// <summary>
    /// Updates only when one of the two energy panels is already active, so after
    /// HandleSettingsUpdated hides both, later energy changes leave them hidden. Amounts above
    /// 99999 show the infinite panel: 100000 switches to it, while 99999 shows "99999" as text.
    /// </summary>
    private void OnUpdateEnergy(Currency currency, int oldAmount, int newAmount, bool isInstant) {
        if (infEnergyPanel.activeInHierarchy || energyPanel.activeInHierarchy) {
            if (newAmount > 99999) {
                infEnergyPanel.SetActive(true);
                energyPanel.SetActive(false);
            } else {
                infEnergyPanel.SetActive(false);
                energyPanel.SetActive(true);
                energyAmount.text = newAmount.ToString();
                energyAmount.Commit();
            }
        }
    }

    /// <summary>
    /// The null check on multiplayerButton keeps the method from touching UI references that are
    /// not assigned. The enabled branch only toggles the button and the disabled marker; the
    /// disabled branch also hides both energy panels and shows the configured message in upper
    /// case.
    /// </summary>
    private void HandleSettingsUpdated() {
        if (multiplayerButton != null) {
            if (GameSettings.instance.definition.isMultiplayerEnabled) {
                multiplayerButton.gameObject.SetActive(true);
                multiplayerDisabled.gameObject.SetActive(false);
            } else {
                multiplayerButton.gameObject.SetActive(false);
                energyPanel.gameObject.SetActive(false);
                multiplayerDisabled.gameObject.SetActive(true);
                multiplayerDisabledLabel.text = GameSettings.instance.definition.multiplayerDisableMessage.ToUpper();
                multiplayerDisabledLabel.Commit();
                infEnergyPanel.SetActive(false);
            }

            // The highlight depends on the current monkey, so it is refreshed whenever settings
            // change.
            RefreshNewMessage();
        }
    }

    private void Update() {
        // The key is not handled here while the Dallenex overlay is open.
        if (Input.GetKeyDown(KeyCode.Escape) && !DallenexOverlay.IsOpen()) {
            GoBack();
        }
    }

    /// <summary>
    /// Leaving the main menu with Escape exits the application.
    /// </summary>
    private void GoBack() {
        Application.Quit();
    }

    /// <summary>
    /// Only SELECT_MOUSEDOWN triggers an action; other input actions on these buttons are ignored.
    /// </summary>
    private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input) {
        if (action == InputElement.InputAction.SELECT_MOUSEDOWN) {
            if (target == singlePlayerButton) {
                SelectSinglePlayer();
            } else if (target == singlePlayerBigButton) {
                // While the trial is expired the big single player button does nothing, unlike the
                // small one, which always opens single player.
                if (!Jungle.isTrialExpired) {
                    SelectSinglePlayer();
                }
            } else if (target == multiplayerButton) {
                SelectMultiplayer();
            } else if (target == achievementsButton) {
                SelectAchievements();
            } else if (target == freeEnergyButton) {
                SelectFreeEnergy();
            } else if (target == shopButton) {
                SelectShop();
            } else if (target == optionsButton) {
                SelectOptions();
            } else if (target == leftSelectButton) {
                SelectLeftChangeCamera();
            } else if (target == rightSelectButton) {
                SelectRightChangeCamera();
            } else if (target == customiseButton) {
                SelectCustomise();
            } else if (target == unlockButton) {
                SelectUnlock();
            } else if (target == dallenexButton) {
                SelectDallenex();
            } else if (target == facebookButton) {
                SelectFacebook();
            } else if (target == twitterButton) {
                SelectTwitter();
            } else if (target == aboutButton) {
                SelectAbout();
            } else if (target == quitButton) {
                Application.Quit();
            }
        }
    }

    /// <summary>
    /// Item ids come from the menu selector as plain strings; an id with no case, including any for
    /// about, quit or free energy, does nothing.
    /// </summary>
    private void OnSelectMenuItem(string itemId) {
        switch (itemId) {
            case "SinglePlayer":
                SelectSinglePlayer();
                break;
            case "Multiplayer":
                SelectMultiplayer();
                break;
            case "Achievements":
                SelectAchievements();
                break;
            case "Store":
                SelectShop();
                break;
            case "Options":
                SelectOptions();
                break;
            case "Facebook":
                SelectFacebook();
                break;
            case "Twitter":
                SelectTwitter();
                break;
            case "Customise":
                SelectCustomise();
                break;
            case "Unlock":
                SelectUnlock();
                break;
            case "ArrowLeft":
                SelectLeftChangeCamera();
                break;
            case "ArrowRight":
                SelectRightChangeCamera();
                break;
            case "Dallenex":
                SelectDallenex();
                break;
        }
    }

    /// <summary>
    /// Shoulder input maps to the same camera steps as the arrow buttons: left is -1, right is +1.
    /// </summary>
    private void OnChangeShoulderDirection(DirectionChange direction) {
        switch (direction) {
            case DirectionChange.LEFT:
                SelectLeftChangeCamera();
                break;
            case DirectionChange.RIGHT:
                SelectRightChangeCamera();
                break;
        }
    }

    private void SelectAbout() {
        WindowManager2.GetInstance().OpenWindow("AboutMenu");
    }

    private void SelectSinglePlayer() {
        WindowManager2.GetInstance().OpenWindow("SinglePlayerChallengeMenu");
    }

    /// <summary>
    /// A logged-in user goes straight to the member menu; otherwise the player needs at least 1
    /// energy, and with 0 the not-enough-energy alert opens on the "Alerts" window manager instead.
    /// </summary>
    private void SelectMultiplayer() {
        if (DallenexClientAPI.instance.isLoggedIn) {
            WindowManager2.GetInstance().OpenWindow("MultiplayerMemberMenu");
        } else {
            if (PlayerProfile.GetInstance().energy.GetAmount() > 0) {
                WindowManager2.GetInstance().OpenWindow("MultiplayerMenu");
            } else {
                WindowManager2.GetInstance("Alerts").OpenWindow("AlertNotEnoughEnergyMenu", new AlertNotEnoughEnergyMenuParams());                
            }
        }
    }

    private void SelectAchievements() {
        Cave.GetInstance().GoToAchievements();
    }

    /// <summary>
    /// ShowRewardedVideo returning false means no video was shown, and the no-videos alert opens
    /// instead.
    /// </summary>
    private void SelectFreeEnergy() {
        if (!ChartboostHandler.ShowRewardedVideo("energy")) {
            WindowManager2.GetInstance("Alerts").OpenWindow("AlertNoVideosAvailableMenu", new AlertNoVideosAvailableMenuParams());
        }
    }

    private void SelectShop() {
        WindowManager2.GetInstance().GoToGemsMenu();
    }

    private void SelectOptions() {
        WindowManager2.GetInstance().OpenWindow("OptionsSmallMenu");
    }

    private void SelectLeftChangeCamera() {
        Cave.GetInstance().ChangeCamera(-1);
    }

    private void SelectRightChangeCamera() {
        Cave.GetInstance().ChangeCamera(1);
    }

    /// <summary>
    /// Saving the monkey's current customiseVersion under "mcv" plus its id marks that version as
    /// seen, so RefreshNewMessage hides the highlight: with customiseVersion 3 and a stored 2 the
    /// highlight shows, and after this call stores 3 it does not. The highlight itself only changes
    /// on the next refresh.
    /// </summary>
    private void SelectCustomise() {
        MonkeyProfile currMonkey = BMGameSettings.GetInstance().GetCurrentMonkey();
        BMonkeySettings settings = Jungle.GetInstance().allMonkeySettings[currMonkey.id];

        PlayerPrefs.SetInt("mcv" + currMonkey.id, settings.customiseVersion);

        WindowManager2.GetInstance().OpenWindow("CustomiseMenu", new CustomiseMenuParams());
    }


    /// <summary>
    /// The prompt text uses the upper-cased MonkeyType name for the monkey's characterId, and the
    /// two callbacks record whether coins or gems were chosen.
    /// </summary>
    private void SelectUnlock() {
        MonkeyProfile currMonkey = BMGameSettings.GetInstance().GetCurrentMonkey();
        BMonkeySettings settings = Jungle.GetInstance().allMonkeySettings[currMonkey.id];

        WindowManager2.GetInstance("Alerts").OpenWindowOverlay("ChoosePurchaseMenu", new ChoosePurchaseMenuParams() { 
            text = "UNLOCK " + ((MonkeyType)settings.characterId).ToString().ToUpper() + "?",
            coinPrice = settings.coinCost,
            gemPrice = settings.gemCost,
            yesCoinsFunc = this.UnlockMonkeyCoins,
            yesGemsFunc = this.UnlockMonkeyGems
        });
    }

    private void SelectDallenex() {
        // The selector stays paused while the overlay is open. ChangeDallenexVis resumes it when
        // the overlay becomes hidden.
        menuSelector.Pause();
        DallenexOverlay.Open();
    }

    private void SelectFacebook() {
        Application.OpenURL("http://www.facebook.com/battlemonkeysgame");
    }

    private void SelectTwitter() {
        Application.OpenURL("http://twitter.com/renrorel");
    }

	/// <summary>
	/// LOGIN and REGISTERED switch the button to the normal icon; any other change shows the
	/// disabled icon. Monkey details are then redrawn and the scene outfit is reset.
	/// </summary>
	private void OnUserLoginStateChange(DallenexClientAPI.LoginChangeState change, User user) {
        tk2dBaseSprite dallenexIcon = dallenexButton.GetComponent<tk2dBaseSprite>();
        if (change == DallenexClientAPI.LoginChangeState.LOGIN || change == DallenexClientAPI.LoginChangeState.REGISTERED) {
            dallenexIcon.spriteId = dallenexIcon.GetSpriteIdByName("DallenexIcon");
        } else {
            dallenexIcon.spriteId = dallenexIcon.GetSpriteIdByName("DallenexIconBGDisabled");
        }

        ShowMonkeyDetails();
        Cave.GetInstance().ResetToNormalOutfit();
	}

    /// <summary>
    /// Only the hidden state matters here; opening the overlay already paused the selector in
    /// SelectDallenex.
    /// </summary>
    private void ChangeDallenexVis(bool isOpen) {
        if (!isOpen) {
            menuSelector.Resume();
        }
    }

    private void UnlockMonkeyCoins() {
        UnlockMonkey("coins");
    }

    private void UnlockMonkeyGems() {
        UnlockMonkey("gems");
    }

    /// <summary>
    /// Unlocks in the scene first, then on the profile, so ShowMonkeyDetails sees isUnlocked as
    /// true and swaps the unlock button for the customise button.
    /// </summary>
    private void UnlockMonkey(string unlockType) {
        Debug.Log("MainMenu.UnlockMonkey");
        MonkeyProfile curProfile = BMGameSettings.GetInstance().GetCurrentMonkey();
        Debug.Log("---curProfile.id:" + curProfile.id);

        Cave.GetInstance().UnlockMonkey(curProfile.id);
        curProfile.Unlock();
        ShowMonkeyDetails();

        BMGameSettings.GetInstance().UpdateCurrentSelectedMonkey(curProfile.id);

        // The analytics event is sent only when the settings define a "Profile_UnlockMonkey" item;
        // its int parameter is filled with the monkey id as a string.
        RawplotItem rp = new RawplotItem();
        if (GameSettings.instance.definition.GetRawplotItem(ref rp, "Profile_UnlockMonkey")) {
            rp.stringParamOne = unlockType;
            rp.intParamOne = curProfile.id.ToString();
            Rawplot.Track(rp);
        }
    }

    /// <summary>
    /// Both arrows are shown, then the left one is hidden at selection 0 and the right one at
    /// selection 4, so selections 1 to 3 keep both. Unhighlight runs before hiding so a hidden
    /// arrow is not left in its highlighted state.
    /// </summary>
    public void CheckValidArrows() {
        leftSelectButton.gameObject.SetActive(true);
        rightSelectButton.gameObject.SetActive(true);
        if (BMGameSettings.GetInstance().currentSelectedMonkey == 0) {
            leftSelectButton.GetComponent<DefaultArrowButton>().Unhighlight();
            leftSelectButton.gameObject.SetActive(false);
        } else if (BMGameSettings.GetInstance().currentSelectedMonkey == 4) {
            rightSelectButton.GetComponent<DefaultArrowButton>().Unhighlight();
            rightSelectButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The highlight shows only for an unlocked monkey whose customiseVersion is above the stored
    /// "mcv" value, which defaults to 0 when the key has never been saved.
    /// </summary>
    private void RefreshNewMessage() {
        MonkeyProfile currMonkey = BMGameSettings.GetInstance().GetCurrentMonkey();
        BMonkeySettings settings = Jungle.GetInstance().allMonkeySettings[currMonkey.id];

        if (settings.customiseVersion > PlayerPrefs.GetInt("mcv" + currMonkey.id, 0) && currMonkey.isUnlocked) {
            newHighlight.gameObject.SetActive(true);
            newHighlightSh.gameObject.SetActive(true);
            newHighlight.text = settings.customiseMessage;
            newHighlight.Commit();

            newHighlightSh.text = settings.customiseMessage;
            newHighlightSh.Commit();
        } else {
            newHighlight.gameObject.SetActive(false);
            newHighlightSh.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Unlocked monkeys show the customise button and locked ones show the unlock button with
    /// prices.
    /// </summary>
    public void ShowMonkeyDetails() {
        MonkeyProfile currMonkey = BMGameSettings.GetInstance().GetCurrentMonkey();
        BMonkeySettings settings = Jungle.GetInstance().allMonkeySettings[currMonkey.id];
        MonkeyType type = (MonkeyType)settings.characterId;

        customiseButton.gameObject.SetActive(currMonkey.isUnlocked);

        RefreshNewMessage();
        unlockButton.gameObject.SetActive(!currMonkey.isUnlocked);
        comingSoon.gameObject.SetActive(false);
        monkeyInfoPanel.gameObject.SetActive(true);

        // xpLevel is used as 1-based: level n reads xpLevels[n - 1].
        int xpLevel = Jungle.GetInstance().GetXPLevel(currMonkey.xp);
        int currXPRequired = GameSettings.instance.definition.xpLevels[xpLevel - 1].xpRequired;

        int nextXPLevel;
        float xpAmount;
        // Progress is the fraction of the way from the current level's requirement to the next.
        // With requirements 100 and 250 for levels 2 and 3 and 175 xp, the result is 75 / 150 =
        // 0.5. Because the test uses Length - 1, with 5 entries level 4 already takes the else
        // branch, passing -2 and 0 to the info panel.
        if (xpLevel < GameSettings.instance.definition.xpLevels.Length - 1) {
            nextXPLevel = xpLevel + 1;
            int xpRequired = GameSettings.instance.definition.xpLevels[nextXPLevel - 1].xpRequired;
            xpAmount = (((currMonkey.xp - currXPRequired) * 1.0f) / (xpRequired - currXPRequired) * 1.0f);
        } else {
            nextXPLevel = -2;
            xpAmount = 0;
        }

        monkeyInfoPanel.UpdateInfo(currMonkey.isUnlocked, type.ToString(), xpLevel, nextXPLevel, xpAmount);

        // Prices are only written for locked monkeys; the gem price is hidden when gemCost is 0 or
        // less.
        if (!currMonkey.isUnlocked) {
            unlockPriceCoins.UpdateValue(settings.coinCost);
            if (settings.gemCost > 0) {
                unlockPriceGems.gameObject.SetActive(true);
                unlockPriceGems.UpdateValue(settings.gemCost);
            } else {
                unlockPriceGems.gameObject.SetActive(false);
            }
        }
    }

    public void HideMonkeyDetails() {
        customiseButton.gameObject.SetActive(false);
        unlockButton.gameObject.SetActive(false);
        monkeyInfoPanel.gameObject.SetActive(false);
        comingSoon.gameObject.SetActive(false);
    }

    protected override IEnumerator ProcessOpen(Window2Params parameters) {
        yield return StartCoroutine(AnimateIn());
    }

    /// <summary>
    /// Resets the Dallenex icon to disabled when no user is logged in, since the login event only
    /// updates it on changes.
    /// </summary>
    protected IEnumerator AnimateIn() {
        if (!DallenexClientAPI.instance.isLoggedIn) {
            tk2dBaseSprite dallenexIcon = dallenexButton.GetComponent<tk2dBaseSprite>();
            dallenexIcon.spriteId = dallenexIcon.GetSpriteIdByName("DallenexIconBGDisabled");
        }

        freeEnergyLabel.text = GameSettings.instance.definition.energyPerVideo.ToString();
        freeEnergyLabel.Commit();
        // Calls the energy handler directly with the current amount, and 0 as the old amount, to
        // fill in the panels before any energy event arrives.
        OnUpdateEnergy(PlayerProfile.GetInstance().energy, 0, PlayerProfile.GetInstance().energy.GetAmount(), true);
		
        // Slides the panel to its resting x over 0.4 seconds; the loop then waits each frame until
        // no tween remains on the panel, so arrows, details and OnOpenComplete only run once it
        // has arrived.
        iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelInX, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeOutQuad));
        while (iTween.Count(mainPanel) > 0) {
            yield return null;
        }
        CheckValidArrows();
        ShowMonkeyDetails();

        OnOpenComplete();
		
		// The update prompt comes after OnOpenComplete, so it opens over a fully opened menu.
		CheckForNewUpdates();

		//check for synced profiles that haven't been sent back to the server for logging
		PlayerProfile.GetInstance().CheckQueuedSync();
    }

	public void CheckForNewUpdates() {
		// New outfits that the settings flag are downloaded once the player agrees.
		if (Jungle.GetInstance().isNewCharacterDataAvailable) {
			WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertMenu", new AlertMenuParams() {
				buttonConfig = AlertMenuButtonConfig.YESNO,
				text = "New outfits are here! Download them now?",
				yesFunc = this.ConfirmDownloadUpdates
			});
		}
	}
	
	/// <summary>
	/// Runs only when the player answers yes; the update window calls FinishedDownloadUpdates when
	/// it is done, which shows a confirmation alert.
	/// </summary>
	private void ConfirmDownloadUpdates() {
        Debug.Log("ConfirmDownloadUpdates()");
        WindowManager2.GetInstance("Alerts").OpenWindowOverlay("UpdateMenu", new UpdateMenuParams() {finishedFunc = this.FinishedDownloadUpdates});
	}
    
    private void FinishedDownloadUpdates()	{
        WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertMenu", new AlertMenuParams() { text = "Outfits updated!" });
    }


    protected override IEnumerator ProcessClose() {
        yield return StartCoroutine(AnimateOut());
    }

    /// <summary>
    /// Arrows, selector and details are hidden before the slide starts; OnCloseComplete runs only
    /// once no tween remains on the panel, using the same 0.4 second ease as the slide in.
    /// </summary>
    protected IEnumerator AnimateOut() {
        leftSelectButton.gameObject.SetActive(false);
        rightSelectButton.gameObject.SetActive(false);

        menuSelector.gameObject.SetActive(false);
        HideMonkeyDetails();

        iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelOutX, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeOutQuad));
        while (iTween.Count(mainPanel) > 0) {
            yield return null;
        }

        OnCloseComplete();
    }
}
