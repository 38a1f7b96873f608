/*
 * Game-over screen for the lite build. ProcessOpen stores GameOverLiteMenuParams, lights the medal
 * for the finishing place, sets a matching message and sends a "GameOverLite" tracking event.
 * Enable drops the server connection after a SERVER game and may trigger configured alerts, with
 * an extra one for first place. The buttons replay, return to the Cave scene, or track the upgrade
 * click and open the store page.
 */
using UnityEngine;
using System.Collections;

public class GameOverLiteMenuParams : Window2Params
{
	public GameMode			gameMode			= GameMode.LOCAL;
	public int				pos;
	public Texture2D		monkeyTexture		= null;
	public int				pointsMultiplier	= 0;
}

public class GameOverLiteMenu : Window2 
{
	public GameObject	mainPanel;
	public InputElement playAgainButton;
	public InputElement mainMenuButton;
	public InputElement upgradeButton;
	public tk2dSprite[]	medals;
	public tk2dTextMesh	infoLabel1;
	
	private GameOverLiteMenuParams param;
	
	protected override void Enable()
	{
		playAgainButton.inputAction += OnInputAction;
		mainMenuButton.inputAction += OnInputAction;
		upgradeButton.inputAction += OnInputAction;

		if(GameModeSettings.mode == GameMode.SERVER)
		{
			BMSmartFoxManager.GetInstance().Disconnect();
		}

		AlertGroupDefinition definition = new AlertGroupDefinition();
		if (GameSettings.instance.definition.GetAlert(ref definition, "GameOverLite"))
		{
			Alerts.TryTriggerAlert(definition);	
		}

		// Reads param, which only ProcessOpen assigns, so the window must be opened with its
		// params before it is enabled.
		if (param.pos == 1)
		{
			AlertGroupDefinition winDefinition = new AlertGroupDefinition();
			if (GameSettings.instance.definition.GetAlert(ref winDefinition, "GameOverLiteWin"))
			{
				Alerts.TryTriggerAlert(winDefinition);	
			}
		}
	}
	
	protected override void Disable()
	{
		playAgainButton.inputAction -= OnInputAction;
		mainMenuButton.inputAction -= OnInputAction;
		upgradeButton.inputAction -= OnInputAction;
	}
		
	void OnInputAction (InputElement target, InputElement.InputAction action, IInput input)
	{
		if (action == InputElement.InputAction.SELECT)
		{
			if(target == playAgainButton)
			{
				// With no energy left, pressing Play Again does nothing.
				if (PlayerProfile.GetInstance().energy.GetAmount() > 0)
				{
					// After a server game, another is one of the day's multiplayer matches.
					if (GameModeSettings.mode == GameMode.SERVER)
					{
						MainLiteMenu.GoToMultiplayerGame();
					}
					else
					{
						SceneLoader.GetInstance().LoadScene("Game");
					}
				}
			}
			else if (target == mainMenuButton)
			{
				SceneLoader.GetInstance().LoadScene("Cave");
			}
			else if (target == upgradeButton)
			{
				RawplotItem trackingItem = new RawplotItem();
				if (GameSettings.instance.definition.GetRawplotItem(ref trackingItem, "Lite_ClickUpgrade"))
				{
					// Marks where the upgrade click came from before the event is sent.
					trackingItem.stringParamOne = "GameOver";
					Rawplot.Track(trackingItem);
				}
				Application.OpenURL("market://details?id=com.renrorel.battlemonkeys");
			}
		}
	}

	void GoToMainMenu()
	{
		SceneLoader.GetInstance().LoadScene("Cave");
	}
	
					
	override protected IEnumerator ProcessOpen(Window2Params parameters)
	{
		Debug.Log("GameOverSingleMenu.ProcessOpen");
		Debug.Log("---parameters:" + parameters);
		param = (GameOverLiteMenuParams)parameters;
		Debug.Log("---param:" + param);
		Debug.Log("---param.pos:" + param.pos);
		
		// Activate Medal
		medals[param.pos - 1].gameObject.SetActive(true);
		// pos runs from 1 to 4, so pos 3 lights medals[2] and shows "TRY HARDER!"; any other value
		// leaves the label text as it was.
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
			
		
		OnOpenComplete();
		
		RawplotItem trackingItem = new RawplotItem();
		if (GameSettings.instance.definition.GetRawplotItem(ref trackingItem, "GameOverLite"))
		{
			trackingItem.stringParamOne = param.gameMode.ToString();
			// The place is sent as text in the integer field, for example "2" for second.
			trackingItem.intParamOne = param.pos.ToString();
			Rawplot.Track(trackingItem);
		}

		// Only z is reset to 0; the panel's x and y keep their scene values.
		Vector3 pos = mainPanel.transform.localPosition;
		pos.z = 0;
		mainPanel.transform.localPosition = pos;
		yield break;
	}
}
