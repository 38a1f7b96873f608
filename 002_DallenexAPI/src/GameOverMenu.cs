/*
 * Main game-over screen. ProcessOpen stores GameOverMenuParams, lights the medal and message for
 * the finishing place, and grants and shows the rewards. It also picks which Dallenex result panel
 * fits the game mode and login state. Enable records achievements and TapjoyHandler actions from
 * the same params, disconnects after a SERVER game, and starts listening to energy changes and
 * overlay visibility; Disable undoes each subscription. From here the player can replay
 * (energy-gated in SERVER mode), go to Cave, share, open the Dallenex register overlay or open the
 * per-player stats overlay.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// pos is the 1-based placing that picks the medal. A null or empty dallenexResultStats means there
/// are no stats to show.
/// </summary>
public class GameOverMenuParams : Window2Params
{
	public GameMode			gameMode			= GameMode.LOCAL;
	public int				pos;
	public int				coins				= 0;
	public int				gems				= 0;
	public int				energy				= 0;
	public int				oldRating			= 0;
	public int				newRating			= 0;
	public int				streak				= 0;
	public int				xp					= 0;
	public Texture2D		monkeyTexture		= null;
	public int				pointsMultiplier	= 0;
	public string[]			dallenexResultStats	= null;
}

public class GameOverMenu : Window2 
{
	public GameObject	mainPanel;
	public InputElement playAgainButton;
	public InputElement mainMenuButton;
	public InputElement facebookShareButton;
	public GameObject	coinsLabel;
	public GameObject	gemsLabel;
	public GameObject	energyLabel;
	public GameObject	energyPanel;
	public tk2dTextMesh energyAmount;
	public tk2dTextMesh prizeCoins;
	public tk2dTextMesh prizeGems;
	public tk2dTextMesh prizeEnergy;
	public	tk2dTextMesh	prizeXP;
	public	tk2dTextMesh	infoLabel1;
	
	public	tk2dSprite[]	medals;
	
	private GameOverMenuParams param;

	public DallenexMultiGameOverReg dallenexMultiLoggedIn;
	public DallenexMultiGameOverUnreg dallenexMultiUnreg;
	public DallenexSingleGameOver dallenexSingle;
	public InputElement dallenexInfoButton;
	/// <summary>
	/// Hint pointing at the stats button; shown at most until the player first opens the stats
	/// overlay.
	/// </summary>
	public GameObject	tapPrompt			= null;
	public	MenuSelector	menuSelector		= null;

	public InputElement regButton;
	
	protected override void Enable()
	{
		playAgainButton.inputAction += OnInputAction;
		mainMenuButton.inputAction += OnInputAction;
		facebookShareButton.inputAction += OnInputAction;
		regButton.inputAction += OnInputAction;
		dallenexInfoButton.inputAction += OnInputAction;
		
		AchievementManager.GetInstance().ProcessRecordedAchievements();

		// Enable reads param, which only ProcessOpen assigns, so the window must be opened with
		// GameOverMenuParams before it is enabled.
		if (param.pos == 1)
		{
			AchievementManager.GetInstance().RecordAchievement(AchievementType.FIRST_WIN);
			
			if (GamePlayer.me.healthLost == 0)
			{
				AchievementManager.GetInstance().RecordAchievement(AchievementType.UNTOUCHABLE);
			}
		}

		// The thresholds are nested, so every lower tier is recorded too: a streak of 7 records
		// HOT_STREAK_1 to 3, and 15 or more records all five.
		if (param.streak >= 3)
		{
			AchievementManager.GetInstance().RecordAchievement(AchievementType.HOT_STREAK_1);
			
			if (param.streak >= 5)
			{
				AchievementManager.GetInstance().RecordAchievement(AchievementType.HOT_STREAK_2);
				
				if (param.streak >= 7)
				{
					AchievementManager.GetInstance().RecordAchievement(AchievementType.HOT_STREAK_3);
					
					if (param.streak >= 10)
					{
						AchievementManager.GetInstance().RecordAchievement(AchievementType.HOT_STREAK_4);
						
						if (param.streak >= 15)
						{
							AchievementManager.GetInstance().RecordAchievement(AchievementType.HOT_STREAK_5);
						}
					}
				}
			}
		}
		
		// After a SERVER game, the connection held by BMSmartFoxManager is dropped when this
		// screen is enabled.
		if(GameModeSettings.mode == GameMode.SERVER)
		{
			BMSmartFoxManager.GetInstance().Disconnect();
		}
		
		DallenexOverlay.onVisibilityChanged += ChangeDallenexVis;

		// Every game counts as a play action; first place also counts as a win and may trigger the
		// "GameOverWin" alert.
		TapjoyHandler.ActionComplete("TAPJOY_PLAY_ACTION_ID"); // play
		if (param.pos == 1)
		{
			TapjoyHandler.ActionComplete("TAPJOY_WIN_ACTION_ID"); // win
			AlertGroupDefinition definition = new AlertGroupDefinition();
			if (GameSettings.instance.definition.GetAlert(ref definition, "GameOverWin"))
			{
				Alerts.TryTriggerAlert(definition);	
			}
		}

		infoLabel1.gameObject.SetActive(true);

		// Keeps the energy panel current while the screen is up; the handler is removed again in
		// Disable.
		PlayerProfile.GetInstance().energy.onUpdateAmount += OnUpdateEnergy;

		menuSelector.onSelectMenuItem += OnSelectMenuItem;
	}

	IEnumerator DoTimedTest()
	{
		yield return new WaitForSeconds(5.0f);
		
		SceneLoader.GetInstance().LoadScene("Cave");
	}

	protected override void Disable()
	{
		playAgainButton.inputAction -= OnInputAction;
		mainMenuButton.inputAction -= OnInputAction;
		facebookShareButton.inputAction -= OnInputAction;
		regButton.inputAction -= OnInputAction;
		dallenexInfoButton.inputAction -= OnInputAction;
		
		menuSelector.onSelectMenuItem -= OnSelectMenuItem;

		PlayerProfile.GetInstance().energy.onUpdateAmount -= OnUpdateEnergy;
		
		DallenexOverlay.onVisibilityChanged -= ChangeDallenexVis;
	}
	
	void UpdateEnergyPanel()
	{
		// Hidden by default; shown with the current amount only after a SERVER game when the
		// profile's energy is not infinite, so LOCAL games never show it.
		energyPanel.SetActive(false);
		
		if(param.gameMode == GameMode.SERVER)
		{
			if(PlayerProfile.GetInstance().IsInfiniteEnergy())
			{
				energyPanel.SetActive(false);
			}
			else
			{
				energyPanel.SetActive(true);
				energyAmount.text = PlayerProfile.GetInstance().energy.GetAmount().ToString();
				energyAmount.Commit();
			}
		}
	}
	
	/// <summary>
	/// Ignores the passed amounts and rebuilds the panel from the profile's current value.
	/// </summary>
	void OnUpdateEnergy(Currency currency, int oldAmount, int newAmount, bool isInstant)
	{
		UpdateEnergyPanel();
	}

	void OnSelectMenuItem (string itemId)
	{
		switch(itemId)
		{
			case "PlayMultiplayer":
				SelectPlayMultiplayer();
				break;
				
			case "MainMenu":
				SelectMainMenu();
				break;
				
			case "PlayAgain":
				SelectPlayAgain();
				break;
				
			case "DallenexInfo":
				SelectDallenexInfo();
				break;
		}
	}

	void OnInputAction (InputElement target, InputElement.InputAction action, IInput input)
	{
		if (action == InputElement.InputAction.SELECT)
		{
			if (target == playAgainButton)
			{
				SelectPlayAgain();
			}
			else if (target == mainMenuButton)
			{
				SelectMainMenu();
			}
			else if (target == facebookShareButton)
			{
				FacebookWrapper.ShowWallPostDialog();
			}
			else if (target == regButton)
			{
				SelectPlayMultiplayer();
			}
			else if(target == dallenexInfoButton)
			{
				SelectDallenexInfo();
			}
		}
	}
	
	void SelectMainMenu()
	{
		SceneLoader.GetInstance().LoadScene("Cave");
	}

	void SelectPlayAgain()
	{
		// Only SERVER games check energy before replaying; with none left, an alert offers
		// GoToEnergyStore instead of loading Game.
		if(GameModeSettings.mode == GameMode.SERVER)
		{
			if (PlayerProfile.GetInstance().energy.GetAmount() > 0)
			{
				SceneLoader.GetInstance().LoadScene("Game");
			}
			else
			{
				WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertNotEnoughEnergyMenu", new AlertNotEnoughEnergyMenuParams
				{
					yesFunc = GoToEnergyStore
				});
			}
		}
		else
		{
			SceneLoader.GetInstance().LoadScene("Game");
		}
	}
	
	void SelectDallenexInfo()
	{
		// Stats open only when the array is non-empty, and opening them saves "hasDoneTapPrompt"
		// so ProcessOpen never shows the prompt again.
		tapPrompt.SetActive(false);
		if(param.dallenexResultStats != null && param.dallenexResultStats.Length > 0)
		{
			PlayerPrefs.SetInt("hasDoneTapPrompt", 1);
			WindowManager2.GetInstance("Alerts").OpenWindowOverlay("GameOverDallenexStatsMenu", new GameOverDallenexStatsMenuParams
			{
				dallenexResultStats = param.dallenexResultStats
			});
		}
	}

	void ChangeDallenexVis(bool isOpen)
	{
		// Only a close resumes the selector paused in SelectPlayMultiplayer; opening events are
		// ignored.
		if (!isOpen)
		{
			menuSelector.Resume();
		}
	}

	void SelectPlayMultiplayer()
	{
		// Stays paused until ChangeDallenexVis sees the overlay close.
		menuSelector.Pause();
		DallenexOverlay.Open();
		DallenexOverlay.instance.ShowView<DallenexOverlayRegisterView>();
	}
	
	void GoToEnergyStore()
	{
		GameModeSettings.overrideStartWindow = "GetEnergyMenu";
		SceneLoader.GetInstance().LoadScene("Cave");
	}
					
	override protected IEnumerator ProcessOpen(Window2Params parameters)
	{
		Debug.Log("GameOverSingleMenu.ProcessOpen");
		Debug.Log("---parameters:" + parameters);
		param = (GameOverMenuParams)parameters;
		Debug.Log("---param:" + param);
		Debug.Log("---param.pos:" + param.pos);

		// Activate Medal
		medals[param.pos - 1].gameObject.SetActive(true);
		switch (param.pos)
		{
			case 1:
				infoLabel1.text = "WELL DONE!";
				break;
			case 2:
				infoLabel1.text = "NOT BAD!";
				break;
			case 3:
				infoLabel1.text = "TRY HARDER!";
				break;
			case 4:
				infoLabel1.text = "UNLUCKY...";
				break;
		}
		infoLabel1.Commit();

		tapPrompt.gameObject.SetActive(false);
		// The prompt appears only when there are stats and the player has never opened them (the
		// pref is still 0).
		if(param.dallenexResultStats != null && param.dallenexResultStats.Length > 0)
		{
			tapPrompt.gameObject.SetActive(PlayerPrefs.GetInt("hasDoneTapPrompt", 0) == 0);
		}
		
		// Lets just process all rewards in one hit
		PlayerProfile.GetInstance().isDisabledAutoSync = true;
		// Auto-sync is off only while ProcessRewards adds gems, coins and energy, and one explicit
		// Sync follows once it is turned back on.
		ProcessRewards();
		PlayerProfile.GetInstance().isDisabledAutoSync = false;
		PlayerProfile.GetInstance().Sync();
		
		UpdateEnergyPanel();
		
		// Sharing is hidden by default; only the SERVER branch below can show it again.
		facebookShareButton.gameObject.SetActive(false);

		// SERVER games show one of the two multiplayer panels, chosen by Dallenex login, and may
		// offer sharing. LOCAL games show only the single-player panel, and other modes change
		// none of the three.
		if (param.gameMode == GameMode.SERVER)
		{
			dallenexSingle.gameObject.SetActive(false);
			
			if(DallenexAPI.DallenexClientAPI.instance.isLoggedIn)
			{
				// Sharing is offered only when signed in to both Dallenex and Facebook with a
				// linked Facebook ID.
				if(FacebookWrapper.IsLoggedIn() && !string.IsNullOrEmpty(DallenexAPI.DallenexClientAPI.instance.userManager.localUser.facebookID))
				{
					facebookShareButton.gameObject.SetActive(true);
				}

				dallenexMultiLoggedIn.gameObject.SetActive(true);
				dallenexMultiUnreg.gameObject.SetActive(false);
				// The logged-in panel receives both the old and new rating from the params.
				dallenexMultiLoggedIn.Populate(param.oldRating, param.newRating);
			}
			else
			{
				dallenexMultiUnreg.gameObject.SetActive(true);
				dallenexMultiLoggedIn.gameObject.SetActive(false);
			}
		}
		else if (param.gameMode == GameMode.LOCAL)
		{
			dallenexSingle.gameObject.SetActive(false);
			dallenexSingle.gameObject.SetActive(true);
			
			dallenexMultiUnreg.gameObject.SetActive(false);
			dallenexMultiLoggedIn.gameObject.SetActive(false);
		}
		
		OnOpenComplete();
		
		RawplotItem trackingItem = new RawplotItem();
		if (GameSettings.instance.definition.GetRawplotItem(ref trackingItem, "GameOver"))
		{
			trackingItem.stringParamOne = param.gameMode.ToString();
			trackingItem.intParamOne = param.pos.ToString();
			Rawplot.Track(trackingItem);
		}

		Vector3 pos = mainPanel.transform.localPosition;
		pos.z = 0;
		mainPanel.transform.localPosition = pos;
		yield break;
	}
	
	/// <summary>
	/// Shows one currency line: gems when gems &gt; 0, otherwise coins whenever coins &gt;= 0, so a
	/// prize of 0 coins still shows "+ 0". With gems=5 and coins=20, only "+ 5" gems is shown, yet
	/// both amounts are added to the profile.
	/// </summary>
	void ProcessRewards()
	{
		if (param.gems > 0)
		{
			coinsLabel.SetActive(false);
			gemsLabel.SetActive(true);
			prizeGems.text = "+ " + param.gems;
			prizeGems.Commit();
		}
		else if (param.coins >= 0)
		{
			coinsLabel.SetActive(true);
			gemsLabel.SetActive(false);
			prizeCoins.text = "+ " + param.coins;
			prizeCoins.Commit();
		}
		
		PlayerProfile.GetInstance().gems.AddAmount(param.gems);
		PlayerProfile.GetInstance().coins.AddAmount(param.coins);
		
		// Energy is shown and added only when positive; otherwise its label is hidden.
		if (param.energy > 0)
		{
			prizeEnergy.text = "+ " + param.energy;
			prizeEnergy.Commit();
			energyLabel.SetActive(true);
			PlayerProfile.GetInstance().energy.AddAmount(param.energy);
		}
		else 
		{
			energyLabel.SetActive(false);
		}
	}
}
