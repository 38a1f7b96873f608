/*
 * Fills one row of a custom-game list and switches its highlight. SetDetails stores the game id
 * and shows a rank icon derived from the player's score, the name, a player count out of four and
 * a button caption. Highlight and Unhighlight tint all three background sprites and record the
 * state in isHighlighted.
 */
using UnityEngine;

public class CustomGameLabel : MonoBehaviour {
	
	public tk2dTextMesh usernameText;
	public tk2dTextMesh numPlayersText;
	public tk2dTextMesh buttonText;
	public GeekSprite rankIcon;
	public int gameId;
	
	public GeekSprite background;
	public GeekSprite backgroundL;
	public GeekSprite backgroundR;
	
	[HideInInspector] public bool isHighlighted;
	
	public void SetDetails(int gameId, string playerName, int playerScore, int numPlayers, bool isPlaying)
	{
		
		this.gameId = gameId;
		Debug.Log ("___playerScore:"+playerScore);
		Debug.Log ("___Jungle.GetInstance().GetRankLevel(playerScore).id:"+Jungle.GetInstance().GetRankLevel(playerScore).id);
		// The rank id from Jungle is clamped to 1..10, so the sprite name stays between Rank_1 and
		// Rank_10. For example, an id of 12 shows Rank_10 and an id of 0 shows Rank_1.
		int rankId = Mathf.Clamp(Jungle.GetInstance().GetRankLevel(playerScore).id, 1, 10);
		rankIcon.SwapSprite(new GeekSpriteReference("GeekSpriteManager", "Rank_"+rankId));
		usernameText.text = playerName;
		usernameText.Commit();
		
		// Capacity is written as a fixed 4, so 3 players reads "3/4".
		numPlayersText.text = numPlayers.ToString()+"/"+4;
		numPlayersText.Commit();
		
		// Being in play is checked before being full, so a running game with four players shows
		// "IN PLAY". The JOIN branch sets no colours and keeps whatever the mesh already has.
		if (isPlaying)
		{
			buttonText.text = "IN PLAY";
			buttonText.color = new Color(0.8f,0.8f,0.8f,1f);
			buttonText.color2 = new Color(0.6f,0.6f,0.6f,1f);
		}
		else if (numPlayers == 4)
		{
			buttonText.text = "FULL";
			buttonText.color = new Color(0.8f,0.8f,0.8f,1f);
			buttonText.color2 = new Color(0.6f,0.6f,0.6f,1f);
		}
		else
		{
			buttonText.text = "JOIN";
		}
		buttonText.Commit();
	}

	public void Highlight()
	{
		this.isHighlighted = true;
		
		Color color = new Color(1f, 0.5f, 0.5f);
		// Each sprite gets the colour in its config first, and then UpdateColors is called on it.
		this.background.config.color = color;
		this.backgroundL.config.color = color;
		this.backgroundR.config.color = color;
		
		this.background.UpdateColors();
		this.backgroundL.UpdateColors();
		this.backgroundR.UpdateColors();
	}
	
	public void Unhighlight()
	{
		this.isHighlighted = false;
		this.background.config.color = Color.white;
		this.backgroundL.config.color = Color.white;
		this.backgroundR.config.color = Color.white;
		this.background.UpdateColors();
		this.backgroundL.UpdateColors();
		this.backgroundR.UpdateColors();
	}
	
}
