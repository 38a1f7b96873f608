/*
 * End-of-match screen for a custom game. ProcessOpen or UpdateParams stores a
 * GameOverCustomMenuParams, and UpdateContent writes each ranked player's name and win stars into
 * the view for that rank. It then titles the screen with the winner or a waiting message. Button
 * presses and MenuSelector items both lead to SelectPlayAgain, which reloads Game, or
 * SelectMainMenu, which loads Cave. Handlers are attached in Enable and detached in Disable, so
 * the two lists must change together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameOverCustomMenuParams : Window2Params
{
	public List<GameOverCustomPlayer> results;
}
public class GameOverCustomPlayer
{
	public string name;
	/// <summary>
	/// One-based finishing place; the default -1, and 0, mean unplaced, and UpdateContent skips the
	/// entry.
	/// </summary>
	public int pos = -1;
	/// <summary>
	/// Number of stars shown beside the name; 0 or less shows none.
	/// </summary>
	public int wins;
}
public class GameOverCustomMenu : Window2 
{
	public GameObject	mainPanel;
	public InputElement playAgainButton;
	public InputElement mainMenuButton;
	public InputElement facebookShareButton;
	public CustomGameOverPlayerView[] playerViews;
	public	tk2dTextMesh	titleLabel;

	private GameOverCustomMenuParams param;
	public MenuSelector menuSelector	= null;
	
	protected override void Enable()
	{
		playAgainButton.inputAction += OnInputAction;
		mainMenuButton.inputAction += OnInputAction;
		
		AchievementManager.GetInstance().ProcessRecordedAchievements();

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
		
		menuSelector.onSelectMenuItem -= OnSelectMenuItem;
	}

	void OnSelectMenuItem (string itemId)
	{
		switch(itemId)
		{
			case "MainMenu":
				SelectMainMenu();
				break;
				
			case "PlayAgain":
				SelectPlayAgain();
				break;
		}
	}

	void SelectPlayAgain()
	{
		SceneLoader.GetInstance().LoadScene("Game");
	}

	void SelectMainMenu()
	{
		SceneLoader.GetInstance().LoadScene("Cave");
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
			}
		}
	}

	public void UpdateParams(Window2Params parameters)
	{
		param = (GameOverCustomMenuParams)parameters;
		UpdateContent();
	}

	/// <summary>
	/// Places each player by rank, not by list order: pos 2 fills playerViews[1]. The entry with
	/// pos 1 becomes the winner named in the title; with no such entry, Play Again is hidden.
	/// </summary>
	private void UpdateContent()
	{
		string winnerName = string.Empty;
		for (int i = 0; i < param.results.Count; i++)
		{
			GameOverCustomPlayer data = param.results[i];
			
			int position = data.pos - 1;
			if (position >= 0)
			{
				playerViews[position].nameLabel.text = data.name.ToUpper();
				playerViews[position].nameLabel.Commit();
				
				// Star is a 1.3f width star
				
				if (data.pos == 1)
				{
					winnerName = data.name;
				}
				
				if (data.wins > 0)
				{
					playerViews[position].star.SetActive(true);
					// The view's own star counts as the first win, and each further win clones it
					// shifted right by k*1.3. So 3 wins give the original plus copies at +1.3 and
					// +2.6.
					for (int k = 1 ; k < data.wins ; k ++)
					{
						GameObject star = Instantiate(playerViews[position].star) as GameObject;
						Vector3 pos = star.transform.position;
						pos.x += (k*1.3f);
						star.transform.position = pos;
					}
				}
			}
		
		}
		
		if (winnerName.Length > 0)
		{
			titleLabel.text = winnerName.ToUpper() + " WINS!";
			playAgainButton.gameObject.SetActive(true);
		}
		else
		{
			titleLabel.text = "WAITING FOR FINISH";
			playAgainButton.gameObject.SetActive(false);
		}
		
		titleLabel.Commit();
		
		for (int i = 0; i < playerViews.Length; i++)
		{
			CustomGameOverPlayerView playerView = playerViews[i];
			
			// Views still without a name after the pass get "...", which relies on their labels
			// starting empty.
			if (playerView.nameLabel.text.Length == 0)
			{
				playerView.nameLabel.text = "...";
				playerView.nameLabel.Commit();
			}
		}
	}
	
	override protected IEnumerator ProcessOpen(Window2Params parameters)
	{
		Debug.Log("GameOverSingleMenu.ProcessOpen");
		Debug.Log("---parameters:" + parameters);
		
		param = (GameOverCustomMenuParams)parameters;
		
		UpdateContent();

		facebookShareButton.gameObject.SetActive(false);
		
		OnOpenComplete();
		
		RawplotItem trackingItem = new RawplotItem();
		if (GameSettings.instance.definition.GetRawplotItem(ref trackingItem, "GameOverCustom"))
		{
			Rawplot.Track(trackingItem);
		}

		Vector3 pos = mainPanel.transform.localPosition;
		pos.z = 0;
		mainPanel.transform.localPosition = pos;
		yield break;
	}
}
