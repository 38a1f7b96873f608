/*
 * Owns a match's players. It creates them for training, local or server games and keeps living and
 * dead players in separate lists. Each turn it applies moves, clamps out-of-bounds moves to none,
 * and starts the move animations as a JobCollection that posts OnActionComplete when every job
 * finishes. It forwards each character's tile-drop event to arena.MoveTilesDown and then raises
 * onMoveTilesDownComplete.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerManager 
{
	public 	List<GamePlayer> playerList = new List<GamePlayer>();
	public 	List<GamePlayer> deadPlayerList = new List<GamePlayer>();
	/// <summary>
	/// Indexed by seat and sized for four; unlike playerList, players stay here after they die.
	/// </summary>
	public GamePlayer[] playerByIdList = new GamePlayer[4];

	public event System.Action onMoveTilesDownComplete;	

	private Arena arena;
	private JobCollection moveJobs;	

	
	public void CreateTrainingPlayers(Arena arena, BMonkey[] presetMonkeys)
	{
		this.arena = arena;		

		// In training, seat 0 is always the human and seats 1 to 3 are training AIs whose only
		// character data is their seat number.
		int playerNum = 0;
		for (int i = 0; i < 4; i++)
		{
			GamePlayer player = new GamePlayer(i);
			player.die += OnPlayerDie;

			if (i == playerNum) 
			{
				player.CreateFromLocalData(PlayerProfile.GetInstance().username,
				                           BMGameSettings.GetInstance().GetCurrentAvailableMonkey().GetCharData(),
				                           presetMonkeys);
			}
			else
			{
				player.isAI = true;
				player.ai = AIIntelligence.TRAINING;
				player.CreateFromLocalData("ENEMY", new string[]{i.ToString()},
				                           presetMonkeys);			
			}

			player.character.onMoveTilesDown += OnMoveTilesDown;
			playerList.Add(player);
			playerByIdList[i] = player;
		}		
	}

	public void CreateLocalPlayers(Arena arena, AIIntelligence ai, BMonkey[] presetMonkeys)
	{
		this.arena = arena;		
		// Random.Range with int arguments excludes the upper bound, so the human gets seat 0, 1 or
		// 2 and never seat 3.
		int playerNum = Random.Range (0, 3);
		int monkeyIndex = 1;

		for (int i = 0; i < 4; i++)
		{
			GamePlayer player = new GamePlayer(i);
			player.die += OnPlayerDie;
			// An AI in seat 2, for example, gets character index 3, which also names it through
			// the MonkeyType value 3.
			int characterIndex = i + 1;
			string[] charParams = new string[]{characterIndex.ToString()};

			if (i == playerNum) 
      		{
				player.CreateFromLocalData(PlayerProfile.GetInstance().username, 
				                           BMGameSettings.GetInstance().GetCurrentAvailableMonkey().GetCharData(),
				                           presetMonkeys);
			}
			else
      		{
				player.isAI = true;
				player.ai = ai;

				string monkeyName = ((MonkeyType)characterIndex).ToString();
				player.CreateFromLocalData(monkeyName, charParams,
				                           presetMonkeys);

				monkeyIndex++;
			}

			player.character.onMoveTilesDown += OnMoveTilesDown;
			playerList.Add(player);
			playerByIdList[i] = player;
		}
	}

	public void CreateServerPlayers(Arena arena, string[] playerData, BMonkey[] presetMonkeys)
	{
		DebugLogger.GetInstance().LogEvent("PM.CSP1");

		this.arena = arena;
		int len = playerData.Length;

		DebugLogger.GetInstance().LogEvent("PM.CSP2");

		for (int i = 0; i < len; i++)
		{
			// Each entry is one comma-separated player record, and its position in the array
			// becomes the seat number.
			string pData = playerData[i];
			Debug.Log("----pData:"+pData);

			DebugLogger.GetInstance().LogEvent("PM.CSP3");

			GamePlayer player = new GamePlayer(i);

			DebugLogger.GetInstance().LogEvent("PM.CSP4");

			player.die += OnPlayerDie;	

			DebugLogger.GetInstance().LogEvent("PM.CSP5");

			player.CreateFromServerData(pData.Split(new char[]{','}), presetMonkeys);

			DebugLogger.GetInstance().LogEvent("PM.CSP6");

			player.character.onMoveTilesDown += OnMoveTilesDown;

			DebugLogger.GetInstance().LogEvent("PM.CSP7");

			playerList.Add(player);

			DebugLogger.GetInstance().LogEvent("PM.CSP8");

			playerByIdList[i] = player;

			DebugLogger.GetInstance().LogEvent("PM.CSP9");
		}

		DebugLogger.GetInstance().LogEvent("PM.CSP10");
	}


	public void RemovePlayers()
	{
	}


	/// <summary>
	/// Coroutine that reveals characters one at a time; loadingIcons needs at least as many entries
	/// as playerList. Each player waits 0.3 s, is refreshed and shown, waits until rendTex is null,
	/// then waits another 0.3 s. With four players that is at least 4 × 0.6 + 0.5 = 2.9 s.
	/// </summary>
	public IEnumerator ProcessCharacters(GameObject[] loadingIcons)
	{
		int len = playerList.Count;

		for (int i = 0; i < len; i++)
		{
			GamePlayer player = playerList[i];
			loadingIcons[i].SetActive(true);
			yield return new WaitForSeconds(0.3f);
			player.character.RefreshCharacter();
			player.character.ShowForIntro();
			loadingIcons[i].SetActive(false);
			while (player.character.rendTex != null) yield return null;
			yield return new WaitForSeconds(0.3f);
		}
	
		yield return new WaitForSeconds(0.5f);
	}


	private void OnPlayerDie(GamePlayer doomedPlayer)
	{
		// The dying player's place is the live count including itself, so the first of four to die
		// gets 4 and the next gets 3.
		doomedPlayer.finalPosition = playerList.Count;
		playerList.Remove(doomedPlayer);		
		deadPlayerList.Add(doomedPlayer);
	}

	private void OnMoveTilesDown()
	{
		arena.MoveTilesDown();
		if (onMoveTilesDownComplete != null) onMoveTilesDownComplete();
	}


	/// <summary>
	/// The human copies the given move, and training AIs get a fixed move by seat: seat 1 (0,1),
	/// seat 2 (1,0), seat 3 (-1,0). An AI in any other seat keeps its previous move.
	/// </summary>
	public void ApplyTrainingMoves(Move move)
	{
		int len = playerList.Count;			
		for (int i = 0; i < len; i++)
		{
			GamePlayer player = playerList[i];
			player.character.animManager.DisableIdles();

			if (player.isMe) 
			{
				player.currentMove.x = move.x;
				player.currentMove.y = move.y;
			}
			else if (player.isAI)
			{
				switch(player.playerId)
				{
				case 1:
					player.currentMove.x = 0;
					player.currentMove.y = 1;
					break;
				case 2:
					player.currentMove.x = 1;
					player.currentMove.y = 0;
					break;
				case 3:
					player.currentMove.x = -1;
					player.currentMove.y = 0;
					break;
				}
			}
		}
	}



	public void ApplyLocalMoves(Move move)
	{
		int len = playerList.Count;
		// Every AI precalculates its available tiles before any AI picks a move, and each gets its
		// own copy of playerList.
		foreach (GamePlayer player in playerList)
		{
			if (player.isAI) player.PrecalculateAvailableTiles(arena);
		}

		for (int i = 0; i < len; i++)
		{
			GamePlayer player = playerList[i];

			if (player.isMe) 
			{
				player.currentMove.x = move.x;
				player.currentMove.y = move.y;
			}
			else if (player.isAI)
			{
				player.CalculateMove(arena, new List<GamePlayer>(this.playerList));				
			}
		}
	}


	public void ApplyServerMoves(string[] moveData)
	{
		int len = moveData.Length;		
		for (int i = 0; i < len; i++)
		{
			// A record is "userId,x,y"; for example "12,0,-1" sets user 12's move to (0,-1). A
			// record with any other field count kills that player, and unknown user ids are
			// skipped.
			string[] playerMoveSet = moveData[i].Split(new char[]{','});
			GamePlayer player = GetPlayerByUserId(int.Parse(playerMoveSet[0]));

			if (player != null)
			{
				if (playerMoveSet.Length == 3)
				{
					player.currentMove.x = int.Parse(playerMoveSet[1]);
					player.currentMove.y = int.Parse(playerMoveSet[2]);
				}
				else
				{
					player.Die();
				}
			}
		}
	}


	public void ValidateMoves()
	{
		int len = playerList.Count;		
		for (int i = 0; i < len; i++)
		{
			GamePlayer player = playerList[i];
			int newX = player.x + player.currentMove.x;
			int newY = player.y + player.currentMove.y;
			
			bool isLegal = true;

			// try moving to row 0, which is the bottom, is always illegal
			if (newX < 0 || newX >= arena.boardWidth) 
			{
				isLegal = false;
			}
			else if (newY < 1 || newY >= arena.boardHeight)
			{
				isLegal = false;
			}
			
			// if not a legal move, player does nothing			
			if (!isLegal)
			{
				// For example, a player at y=1 moving (0,-1) reaches newY 0 and stays put. Only
				// the board bounds are checked here.
				player.currentMove = Move.zero;
			}
		}
	}



	public void ActivateMoves(Arena arena)
	{
		int len = playerList.Count;

		// Unhooks the previous collection so it cannot post a completion for an earlier turn.
		if (moveJobs != null) moveJobs.allJobsComplete -= OnMovesComplete;
		moveJobs = new JobCollection();
		moveJobs.allJobsComplete += OnMovesComplete;

		for (int i = 0; i < len; i++)
		{
			GamePlayer player = playerList[i];
			// Uses currentMove as it stands, so ValidateMoves must run first or an out-of-board
			// position can be requested.
			Vector2 newLocation = arena.GetTilePosition(player.x + player.currentMove.x, player.y + player.currentMove.y);
			Job job = Job.make(player.ActivateMove(newLocation));
			moveJobs.AddJob(job);
		}
	}

	public void Update()
	{
		if (moveJobs != null)
		{
			Debug.Log("^^^^^^^^^moveJobs._jobList.Count:"+moveJobs._jobList.Count);
		}
	}


	/// <summary>
	/// Posted once, when the current collection reports that every job is complete.
	/// </summary>
	private void OnMovesComplete()
	{
		Messenger.postMessage (GameMessageType.OnActionComplete);
	}


	public void DecrementBonuses()
	{
		int len = playerList.Count;
		for (int i = 0; i < len; i++)
		{
			GamePlayer player = playerList[i];
			player.DecrementBonuses();
		}
	}


	public void ResetMaceChecks()
	{
		int len = playerList.Count;
		for (int i = 0; i < len; i++)
		{
			GamePlayer player = playerList[i];
			player.isCheckedMace = false;
		}
	}


	public void ResetPoisonChecks()
	{
		int len = playerList.Count;
		for (int i = 0; i < len; i++)
		{
			GamePlayer player = playerList[i];
			player.isCheckedPoison = false;
		}
	}



	public void UpdatePlayerPositions(Arena arena)
	{
		int len = playerList.Count;
		for (int i = 0; i < len; i++)
		{
			GamePlayer player = playerList[i];
			Vector2 target = arena.GetTilePosition(player.x, player.y);
			// The tile position's y becomes world z, and the height comes from GamePlayer.floorY.
			player.character.transform.position = new Vector3(target.x, GamePlayer.floorY, target.y);		
		}
	}


	/// <summary>
	/// Both lookups search only living players, so a dead or unknown id returns null.
	/// </summary>
	public GamePlayer GetPlayerByPlayerId(int playerId)
	{
		int len = playerList.Count;
		for (int i = 0; i < len; i++)
		{
			GamePlayer player = playerList[i];
			if (player.playerId == playerId) return player;
		}		
		return null;
	}
	
	public GamePlayer GetPlayerByUserId(int userId)
	{
		int len = playerList.Count;
		for (int i = 0; i < len; i++)
		{
			GamePlayer player = playerList[i];
			if (player.userId == userId) return player;
		}		
		return null;
	}



	public bool AreAllPlayersStill()
	{
		int len = playerList.Count;
		for (int i = 0; i < len; i++)
		{
			GamePlayer player = playerList[i];
			if (player.character.animManager.isAnimating) return false;
		}

		return true;
	}


	public void EnableIntroCameras()
	{
		int len = playerList.Count;
		for (int i = 0; i < len; i++)
		{
			GamePlayer player = playerList[i];		
			// The camera index is the player's position in the living list, not the playerId, so
			// it shifts after deaths.
			player.character.EnableIntroCamera(i);
		}
	}


	public void DisableIntroCameras()
	{
		int len = playerList.Count;
		for (int i = 0; i < len; i++)
		{
			GamePlayer player = playerList[i];		
			player.character.animManager.DisableIdles();
			player.character.DisableIntroCamera();
		}
	}
	public void DestroyIntroCameras()
	{
		int len = playerList.Count;
		for (int i = 0; i < len; i++)
		{
			GamePlayer player = playerList[i];		
			player.character.animManager.DisableIdles();
			player.character.DestroyIntroCamera();
		}
	}


public void SortPlayersByHealth()
{
// Ascending health with ties broken by playerId, so the weakest player comes first.
playerList.Sort ((p1,p2) => {
if (p1.health == p2.health) return p1.playerId.CompareTo(p2.playerId);
return p1.health.CompareTo(p2.health);
});
}

	public void DebugPlayers ()
	{
		string msg = string.Empty;
		for (int i = 0; i < playerList.Count; i++)
		{
			GamePlayer player = playerList[i];
			msg += player.username+"("+player.playerId+"):"+player.health+", ";
		}

		Debug.Log("PLAYERS: "+msg);
	}

	public void HidePlayerBodies()
	{
		int len = playerList.Count;
		for (int i = 0; i < len; i++)
		{
			GamePlayer player = playerList[i];
			player.character.HideForIntro();
		}
	}

	public void InitChars()
	{
	}

	public void UpdateNameLabels()
	{
		int len = playerList.Count;
		for (int i = 0; i < len; i++)
		{
			GamePlayer player = playerList[i];
		player.character.UpdateNameLabel();
		}
	}



}
