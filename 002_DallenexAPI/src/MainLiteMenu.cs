/*
 * Drives the lite build's main menu: a panel slides in from the side, then shows arrow buttons and
 * the selected monkey's XP details. Input handlers are bound in Enable and removed in Disable, and
 * a game-settings callback shows or hides the multiplayer button. Clicks start a local game, a
 * rationed server game, the options window, camera changes, or an upgrade flow that logs an
 * analytics event before opening the market URL. Multiplayer is limited per UTC day through a
 * counter and date kept in PlayerPrefs.
 */
using System;
using UnityEngine;
using System.Collections;
using MiniJSON;
using Glu;
using Glu.Services;
using Randoms;
using Soomla;
using Soomla.Profile;


public class MainLiteMenu : Window2
{   
    // references
    public GameObject mainPanel;
    public InputElement singlePlayerButton;
    public InputElement multiplayerButton;
    public InputElement upgradeButton;
    public InputElement upgrade0Button;
    public GameObject multiplayerDisabled;
    public InputElement upgradeToUnlockButton;
    public tk2dTextMesh multiplayerDisabledLabel;
    public InputElement leftSelectButton;
    public InputElement rightSelectButton;
    public InputElement optionsButton;    
    public MonkeyInfoPanel monkeyInfoPanel;
    public GameObject loadingIcon1;
    public GameObject loadingIcon2;

#region private vars
    /// <summary>
    /// Captured in Start from the panel's scene position; the in and out X values are the two
    /// endpoints that AnimateIn and AnimateOut slide between.
    /// </summary>
    private float mainPanelInX;
    private float mainPanelOutX;

    private float custButInY;
    private float custButOutY;
#endregion


#region		Base Methods

    protected override void Start()
    {
        loadingIcon1.SetActive(false );
        loadingIcon2.SetActive(false );

        // The scene position is taken as the on-screen spot, and the panel is then moved 37 local
        // units to the right so the opening slide starts off to the side.
        mainPanelInX = mainPanel.transform.localPosition.x;
        mainPanelOutX = mainPanelInX + 37f;
        mainPanel.transform.localPosition = new Vector3(mainPanelOutX, mainPanel.transform.localPosition.y, mainPanel.transform.localPosition.z);

        // The arrows stay hidden until AnimateIn calls CheckValidArrows, after the panel has
        // finished moving.
        leftSelectButton.gameObject.SetActive(false);
        rightSelectButton.gameObject.SetActive(false);

        // Sets the multiplayer button's state once at startup, because the settings-updated event
        // only fires on later changes.
        HandleSettingsUpdated();
        
        base.Start();
    }

    /// <summary>
    /// Raised when opening
    /// Binds events
    /// </summary>
    protected override void Enable()
    {
		// Disable removes exactly this set of handlers, so each open and close pair leaves one
		// subscription and clicks are not handled twice.
		singlePlayerButton.inputAction += OnInputAction;
		multiplayerButton.inputAction += OnInputAction;
		upgradeButton.inputAction += OnInputAction;
		upgrade0Button.inputAction += OnInputAction;
		optionsButton.inputAction += OnInputAction;
        
        upgradeToUnlockButton.inputAction += OnInputAction;
        leftSelectButton.inputAction += OnInputAction;
        rightSelectButton.inputAction += OnInputAction;

        AlertGroupDefinition alert = new AlertGroupDefinition();
        // The alert fires only if the settings definition has an entry named "MainMenu".
        if (GameSettings.instance.definition.GetAlert(ref alert, "MainMenu"))
        {
            Alerts.TryTriggerAlert(alert);
        }

        GameSettings.gameSettingsUpdated += HandleSettingsUpdated;
        // If the cached settings are more than 300 seconds old, a refresh is requested; when it
        // finishes, gameSettingsUpdated can run HandleSettingsUpdated.
        if (GameSettings.instance.secondsSinceLastUpdate > 300d)
        { // refresh maybe
            GameSettings.instance.RefreshGameSettings();
        }
    }

    /// <summary>
    /// Waits 5 seconds and then starts a local game against the first AI level, unlike the
    /// single-player button, which uses the level at index 1.
    /// </summary>
    IEnumerator DoTimedTest()
    {
        yield return new WaitForSeconds(5f);
        GameModeSettings.currentAILevel = Jungle.GetInstance().aiLevels[0];
        GameModeSettings.mode = GameMode.LOCAL;
        SceneLoader.GetInstance().LoadScene("Game");
    }

    protected override void Disable()
    {
        singlePlayerButton.inputAction -= OnInputAction;
        multiplayerButton.inputAction -= OnInputAction;
        upgradeButton.inputAction -= OnInputAction;
        upgrade0Button.inputAction -= OnInputAction;
        optionsButton.inputAction -= OnInputAction;
        upgradeToUnlockButton.inputAction -= OnInputAction;
        leftSelectButton.inputAction -= OnInputAction;
        rightSelectButton.inputAction -= OnInputAction;

        GameSettings.gameSettingsUpdated -= HandleSettingsUpdated;
    }

    void HandleSettingsUpdated()
    {
        // Does nothing when multiplayerButton is null. Otherwise it shows exactly one of the live
        // button and the disabled placeholder.
        if (multiplayerButton != null)
        {
            if (GameSettings.instance.definition.isMultiplayerEnabled)
            {
                multiplayerButton.gameObject.SetActive(true);
                multiplayerDisabled.gameObject.SetActive(false);
            }
            else
            {
                multiplayerButton.gameObject.SetActive(false);
                multiplayerDisabled.gameObject.SetActive(true);
                // The disabled message comes from the settings definition and is shown in upper
                // case. Commit is called so the text mesh picks up the new string.
                multiplayerDisabledLabel.text = GameSettings.instance.definition.multiplayerDisableMessage.ToUpper();
                multiplayerDisabledLabel.Commit();


            }
        }
    }
#endregion
//		Button/Input Handling
    
    void OnInputAction( InputElement target, InputElement.InputAction action, IInput input )
    {
        // Only CLICK actions are handled; any other input action on these buttons is ignored.
        if(action == InputElement.InputAction.CLICK)
        {
            if (target == singlePlayerButton)
            {
                GoToGame(Jungle.GetInstance().aiLevels[1]);
            }
            else if (target == multiplayerButton)
            {
                GoToMultiplayerGame();
            }
            else if (target == optionsButton)
            {
                WindowManager2.GetInstance().OpenWindow("OptionsSmallMenu");
            }
            else if (target == upgradeButton || target == upgrade0Button || target == upgradeToUnlockButton)
            {
                RawplotItem upgradeButtonClicked = new RawplotItem();
                // All three upgrade buttons log the same "Lite_ClickUpgrade" event, tagged by
                // source: the two menu buttons as "MainMenu" and the locked-monkey button as
                // "MainMenu_Monkey". The market URL opens whether or not the event was found.
                if (GameSettings.instance.definition.GetRawplotItem(ref upgradeButtonClicked, "Lite_ClickUpgrade"))
                {
                    if (target == upgradeButton || target == upgrade0Button)
                    {
                        upgradeButtonClicked.stringParamOne = "MainMenu";
                    }
                    else
                    {
                        upgradeButtonClicked.stringParamOne = "MainMenu_Monkey";
                    }
                    Rawplot.Track(upgradeButtonClicked);
                }
                Application.OpenURL("market://details?id=com.renrorel.battlemonkeys");				       
            }
            else if(target == leftSelectButton)
            {
                // The left and right arrows step the camera by -1 and +1.
                Cave.GetInstance().ChangeCamera(-1);
            }
            else if(target == rightSelectButton)
            {
                Cave.GetInstance().ChangeCamera(1);
            }
        }
    }

    /// <summary>
    /// One of the day's multiplayer matches, or the tired-out alert when none is left. The lite game
    /// over's play again after a server game spends them too.
    /// </summary>
    public static void GoToMultiplayerGame()
    {
        DateTime now = DateTime.UtcNow;
        string date = PlayerPrefs.GetString("mpDate", string.Empty);
        // Whenever the stored date string differs from today's UTC date (for example on first run,
        // when it is empty), the remaining count resets to multiplayerLiteCount. With a count of
        // 3, the first match of a new day stores 3 and leaves 2.
        if (date != now.Date.ToString())
        {
            PlayerPrefs.SetString("mpDate", now.Date.ToString());
            PlayerPrefs.SetInt("mpLeft", GameSettings.instance.definition.multiplayerLiteCount);
        }
        int count = PlayerPrefs.GetInt("mpLeft", GameSettings.instance.definition.multiplayerLiteCount);
        Debug.Log("mpLeft:" + count);
        if (count > 0)
        {
            // The count is decremented before the scene loads, so a match that is left early still
            // uses up one play.
            PlayerPrefs.SetInt("mpLeft", count - 1);
            GameModeSettings.mode = GameMode.SERVER;
            SceneLoader.GetInstance().LoadScene("Game");
        }
        else
        {
        WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertMenu", new AlertMenuParams() {text = "Your monkey is tired out! Come back tomorrow or upgrade now for unlimited multiplayer!"});
        }
    }

    void GoToGame(AILevel aiLevel)
    {
        GameModeSettings.currentAILevel = aiLevel;
        GameModeSettings.mode = GameMode.LOCAL;
        
        SceneLoader.GetInstance().LoadScene("Game");        
    }

//		Monkey/Button Stuff

    // checks for valid delta arrow buttons
    public void CheckValidArrows()
    {
        // Both arrows are turned on first, and then only the ones at the ends are hidden. Index 0
        // hides the left arrow and index 4 hides the right one.
        leftSelectButton.gameObject.SetActive(true);
        rightSelectButton.gameObject.SetActive(true);

        // at start
        if( BMGameSettings.GetInstance().currentSelectedMonkey == 0 )
        {
            leftSelectButton.gameObject.SetActive(false);
        }
        
        // at end
        if( BMGameSettings.GetInstance().currentSelectedMonkey == 4 )
        {
            rightSelectButton.gameObject.SetActive(false);
        }
    }

    public void ShowMonkeyDetails()
    {
        MonkeyProfile monkey = BMGameSettings.GetInstance().GetCurrentMonkey();
        BMonkeySettings monkeySettings = Jungle.GetInstance().allMonkeySettings[ monkey.id ];
        MonkeyType monkeyType = (MonkeyType)monkeySettings.characterId;
        monkeyInfoPanel.gameObject.SetActive(true);
        int level = Jungle.GetInstance().GetXPLevel(monkey.xp);
        // XP levels are 1-based, so level n reads xpLevels[n - 1] as the XP at which the current
        // level begins.
        int currentXPLevel = GameSettings.instance.definition.xpLevels[level - 1].xpRequired;
        int nextXPLevel;
        float delta;
        // The bar fills relative to the next level's threshold. With thresholds of 100 and 300 and
        // 150 XP, delta is (150 - 100) / (300 - 100) = 0.25. The 1f factor makes the division
        // floating point. When level is Length - 1 or higher, the panel gets -2 as the next level
        // and zero progress.
        if (level < GameSettings.instance.definition.xpLevels.Length - 1)
        {
            nextXPLevel = level + 1;
            int nextXPLevelCount = GameSettings.instance.definition.xpLevels[nextXPLevel - 1].xpRequired;
            delta = (monkey.xp - currentXPLevel) * 1f / (nextXPLevelCount - currentXPLevel) * 1f;
        }
        else
        {
            nextXPLevel = -2;
            delta = 0f;
        }
        // The upgrade-to-unlock button appears only while the selected monkey is locked.
        if (monkey.isUnlocked)
        {
            upgradeToUnlockButton.gameObject.SetActive(false);
        }
        else
        {
            upgradeToUnlockButton.gameObject.SetActive(true);
        }
        monkeyInfoPanel.UpdateInfo(monkey.isUnlocked, monkeyType.ToString(), level, nextXPLevel, delta);
    }

    public void HideMonkeyDetails()
    {
        monkeyInfoPanel.gameObject.SetActive(false);
    }
#region Window2 Overrides
    protected override IEnumerator ProcessOpen(Window2Params parameters)
    {
        // The open parameters are not used; opening is only the slide-in animation.
        yield return StartCoroutine(AnimateIn());
        
        
        yield break;
    }
    
    protected IEnumerator AnimateIn()
    {
        // Slides the panel to its on-screen X in local space over 0.4 seconds with ease-out.
        iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelInX, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));

        // Waits for the slide to finish so the arrows and monkey details only appear once
        // the panel is in place.
        while(iTween.Count(mainPanel) > 0)
            
            yield return null;
        
        CheckValidArrows();
        ShowMonkeyDetails();
        
        // OnOpenComplete runs only after the slide finishes and the details are shown. After that,
        // any queued profile sync is checked.
        OnOpenComplete();
        
        PlayerProfile.GetInstance().CheckQueuedSync();  
    }
    
    protected override IEnumerator ProcessClose()
    {
        yield return StartCoroutine(AnimateOut());
    }
    
    protected IEnumerator AnimateOut()
    {
        // The arrows and details are hidden before the slide-out, so they do not hang in place
        // while the panel moves away.
        leftSelectButton.gameObject.SetActive(false);
        rightSelectButton.gameObject.SetActive(false);
        HideMonkeyDetails();
        iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelOutX, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));		
        while(iTween.Count(mainPanel) > 0)
            yield return null;
        
        
        // Signals close completion only once iTween reports no tweens left on the panel.
        OnCloseComplete();
    }
    #endregion

    /// <summary>
    /// Declares a callback type that takes a monkey id and the ItemCost of unlocking it.
    /// </summary>
    public delegate void ConfirmUnlock(int monkeyId, ItemCost cost);
}
