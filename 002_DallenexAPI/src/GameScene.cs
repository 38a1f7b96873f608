using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Controller of the "Game" scene: builds the board and the fighters for GameModeSettings.mode and
/// runs GameState from LOADING through INTRO and PLAY to COMPLETE (or QUIT). Each turn the player
/// picks a tile while the scoreboard timer runs, every fighter jumps, the rows move down, each
/// fighter takes the bonus it lands on, held bonuses act and count down. In SERVER mode the game
/// server (BMSmartFoxManager) deals the players, tiles and moves through the OnServer* methods.
/// </summary>
public class GameScene : MonoBehaviour
{
	public static int TURN_TIME = 10;
	public static int MINE_DAMAGE = 10;

	private static GameScene instance;

	public GameState state = GameState.LOADING;
	public PlayerManager playerManager = new PlayerManager();
	public GameMenuSelector menuSelector;

	private Arena arena;
	private Scoreboard scoreboard;
	private BMonkey[] presetMonkeys;

	private Tile selectedTile;
	private bool isTimeUp;
	private bool isActionComplete;
	private string[] serverPlayerData;
	private int[] serverTileIds;
	private string[] serverMoves;
	private int[] serverRowIds;
	private string[] serverRolls;
	private List<GamePlayer> movedPlayers = new List<GamePlayer>();
	private int pos;

	// What the battle's achievements and result count: the turn, whose move is under way and with
	// what bonus, the kills of that move and of the whole game, battle-offs won (or, below 0, lost)
	// in a row, hidden turns in a row, and whether the player has been below 5% health.
	private int turn;
	private GamePlayer actor;
	private BonusType actorBonus;
	private int actorKills;
	private int kills;
	private int battleOffStreak;
	private int hiddenTurns;
	private bool wasNearDeath;

	public static GameScene GetInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
		arena = Arena.GetInstance();
		scoreboard = (Instantiate(Resources.Load("Scoreboard")) as GameObject).GetComponent<Scoreboard>();
		string[] idList = new string[] { "A", "B", "C", "D", "E" };
		presetMonkeys = new BMonkey[idList.Length];
		for (int i = 0; i < idList.Length; i++)
		{
			presetMonkeys[i] = (Resources.Load("BMonkey" + idList[i]) as GameObject).GetComponent<BMonkey>();
		}

		arena.onSelectTile += OnSelectTile;
		scoreboard.onTimerComplete += OnTimerComplete;
		menuSelector.onSelectMenuItem += OnSelectMenuItem;
		// A tap on a button of the bar does its item, as the selector's Return does.
		foreach (ModalityMenuFramework.MenuSelectorPoint point in menuSelector.GetComponentsInChildren<ModalityMenuFramework.MenuSelectorPoint>())
		{
			string itemId = point.id;
			point.GetComponent<InputElement>().inputAction += (element, action, input) => { if (action == InputElement.InputAction.SELECT) OnSelectMenuItem(itemId); };
		}
		Messenger.addListener(GameMessageType.OnActionComplete, OnActionComplete);
		Messenger.addListener(GameMessageType.OnGamePaused, OnGamePaused);
	}

	void OnDestroy()
	{
		Messenger.removeListener(GameMessageType.OnActionComplete, OnActionComplete);
		Messenger.removeListener(GameMessageType.OnGamePaused, OnGamePaused);
		if (instance == this) instance = null;
	}

	void Start()
	{
		StartCoroutine(RunGame());
	}

	void Update()
	{
		scoreboard.CustomUpdate();
		if (state == GameState.PLAY && Input.GetKeyUp(KeyCode.Escape))
		{
			OpenQuitPrompt();
		}
	}

	IEnumerator RunGame()
	{
		// Arena.Start draws the tiles first.
		yield return null;

		switch (GameModeSettings.mode)
		{
		case GameMode.TRAINING:
			playerManager.CreateTrainingPlayers(arena, presetMonkeys);
			arena.SetInitTrainingTiles();
			break;
		case GameMode.SERVER:
			BMSmartFoxManager.GetInstance().StartGame();
			while (serverPlayerData == null) yield return null;
			playerManager.CreateServerPlayers(arena, serverPlayerData, presetMonkeys);
			arena.SetInitServerTiles(serverTileIds);
			break;
		default:
			playerManager.CreateLocalPlayers(arena, GameModeSettings.currentAILevel.intelligence, presetMonkeys);
			arena.SetInitLocalTiles();
			break;
		}
		WatchPlayers();

		state = GameState.INTRO;
		for (int row = 0; row < 3; row++)
		{
			arena.MoveInitTiles(row);
			yield return new WaitForSeconds(0.3f);
		}
		playerManager.UpdatePlayerPositions(arena);
		scoreboard.SetPlayers(playerManager.playerList);
		GameObject[] loadingIcons = new GameObject[playerManager.playerList.Count];
		for (int i = 0; i < loadingIcons.Length; i++)
		{
			loadingIcons[i] = scoreboard.playerDispList[i].loadingIcon;
		}
		playerManager.EnableIntroCameras();
		yield return StartCoroutine(playerManager.ProcessCharacters(loadingIcons));
		playerManager.DestroyIntroCameras();
		playerManager.UpdateNameLabels();

		state = GameState.PLAY;
		while (state == GameState.PLAY && !IsGameOver())
		{
			yield return StartCoroutine(PlayTurn());
		}

		if (state == GameState.PLAY)
		{
			state = GameState.COMPLETE;
			// The player's monkey left standing alone dances its victory before the game over.
			if (GamePlayer.me.health > 0) yield return StartCoroutine(GamePlayer.me.character.Celebrate());
			EndGame();
		}
	}

	public bool IsGameOver()
	{
		return playerManager.playerList.Count <= 1 || GamePlayer.me.health <= 0;
	}

	IEnumerator PlayTurn()
	{
		GamePlayer me = GamePlayer.me;
		selectedTile = null;
		turn++;
		actor = null;
		bool canMove = me.HasBonus(BonusType.SLEEP) == false;
		if (canMove)
		{
			List<Tile> tiles = arena.HighlightSelectableTiles(me.x, me.y, me.GetMoveRange(), true);
			ShowBonusHint(tiles);
			// Training's first turn flashes the tile to jump to for the lightning that
			// Arena.SetInitTrainingTiles deals at (3,1): the rows' move brings it under (3,2).
			if (GameModeSettings.mode == GameMode.TRAINING && turn == 1) StartCoroutine(arena.tiles[3, 2].FlashTraining());
		}

		isTimeUp = false;
		scoreboard.StartTimer(TURN_TIME);
		while (!isTimeUp) yield return null;
		arena.DisableAllTiles(false);

		Move move = Move.zero;
		if (canMove && selectedTile != null)
		{
			move = new Move(selectedTile.GetPos().x - me.x, selectedTile.GetPos().y - me.y);
		}

		switch (GameModeSettings.mode)
		{
		case GameMode.TRAINING:
			playerManager.ApplyTrainingMoves(move);
			arena.PrepareToMoveTilesDownLocal();
			break;
		case GameMode.SERVER:
			serverMoves = null;
			BMSmartFoxManager.GetInstance().SendMove(move);
			// Till the turn's moves come, the scoreboard spins for those the server has no move from.
			movedPlayers.AddRange(playerManager.deadPlayerList);
			while (serverMoves == null)
			{
				scoreboard.UpdateWaitingStatus(movedPlayers);
				yield return null;
			}
			scoreboard.UpdateWaitingStatus(new List<GamePlayer>(playerManager.playerByIdList));
			playerManager.ApplyServerMoves(serverMoves);
			foreach (string roll in serverRolls)
			{
				string[] data = roll.Split(',');
				GamePlayer player = playerManager.GetPlayerByUserId(int.Parse(data[0]));
				if (player != null) player.battleOffRoll = int.Parse(data[1]);
			}
			arena.PrepareToMoveTilesDown(serverRowIds);
			break;
		default:
			playerManager.ApplyLocalMoves(move);
			arena.PrepareToMoveTilesDownLocal();
			break;
		}
		playerManager.ValidateMoves();

		// The jump clip moves the rows down mid-jump (OnMoveTiles).
		isActionComplete = false;
		playerManager.ActivateMoves(arena);
		while (!isActionComplete) yield return null;
		yield return StartCoroutine(BattleOffs());

		foreach (GamePlayer player in new List<GamePlayer>(playerManager.playerList))
		{
			if (player.health > 0) yield return StartCoroutine(TakeBonus(player));
		}

		playerManager.ResetMaceChecks();
		playerManager.ResetPoisonChecks();
		foreach (GamePlayer player in new List<GamePlayer>(playerManager.playerList))
		{
			// The mace's strike is its holder's move, the poison's tick the poisoner's.
			Act(player, BonusType.MACE);
			if (player.HasBonus(BonusType.MACE) && !player.isCheckedMace) yield return StartCoroutine(Mace.Strike(player));
			if (player.HasBonus(BonusType.POISON)) Act(playerManager.playerByIdList[(player.GetBonus(BonusType.POISON) as Poison).playerId], BonusType.POISON);
			if (player.health > 0) Poison.Tick(player);
		}
		hiddenTurns = me.HasBonus(BonusType.VANISH) ? hiddenTurns + 1 : 0;
		if (hiddenTurns == 10) Record(AchievementType.NINJA);
		playerManager.DecrementBonuses();
	}

	/// <summary>
	/// Fighters who landed on the same tile battle it off: they stand round it and roll the die (in
	/// a server game the server's roll), and the highest roll pushes the others off the tile, then
	/// walks back to its centre. The push lands on the clip's contact event (OnPushedOffTile).
	/// </summary>
	IEnumerator BattleOffs()
	{
		Dictionary<int, List<GamePlayer>> byTile = new Dictionary<int, List<GamePlayer>>();
		foreach (GamePlayer player in playerManager.playerList)
		{
			if (player.health <= 0) continue;
			int key = player.x * 100 + player.y;
			if (!byTile.ContainsKey(key)) byTile[key] = new List<GamePlayer>();
			byTile[key].Add(player);
		}
		foreach (List<GamePlayer> group in byTile.Values)
		{
			if (group.Count < 2) continue;
			GamePlayer winner = group[0];
			for (int i = 0; i < group.Count; i++)
			{
				GamePlayer player = group[i];
				player.isBattlingOff = true;
				player.MoveToBattleOffPos(i);
				if (GameModeSettings.mode != GameMode.SERVER) player.battleOffRoll = Random.Range(0, 6);
				yield return StartCoroutine(player.character.RollDie(player.battleOffRoll));
				Debug.Log("GameScene.BattleOffs - " + player.presName + " rolls " + player.battleOffRoll);
				if (player.battleOffRoll > winner.battleOffRoll) winner = player;
			}
			Debug.Log("GameScene.BattleOffs - " + winner.presName + " wins");
			RecordBattleOff(group, winner);
			foreach (GamePlayer loser in group)
			{
				if (loser == winner) continue;
				// Facing the winner the loser is shoved; beside it, punched to that side.
				int angle = ((loser.dir - winner.dir) % 360 + 360) % 360;
				if (angle == 180) yield return StartCoroutine(winner.character.Shove(loser));
				else if (angle == 90) yield return StartCoroutine(winner.character.PunchRight(loser));
				else yield return StartCoroutine(winner.character.PunchLeft(loser));
			}
			foreach (GamePlayer player in group)
			{
				player.character.HideDie();
				player.isBattlingOff = false;
			}
			yield return StartCoroutine(winner.character.WalkToCentreOfTile());
		}
	}

	IEnumerator TakeBonus(GamePlayer player)
	{
		Tile tile = arena.tiles[player.x, player.y];
		if (tile.bonus == null || tile.bonus.type == BonusType.EMPTY) yield break;

		BonusType type = tile.bonus.type;
		tile.UpdateTile(BonusManager.GetInstance().GetBonusById((int)BonusType.EMPTY));
		player.SetLastBonus(type);
		Act(player, type);

		isActionComplete = false;
		switch (type)
		{
		case BonusType.SHOCKWAVE: Shockwave.ApplyLocal(player); break;
		case BonusType.CLEANSE: Cleanse.ApplyLocal(player); break;
		case BonusType.VANISH: Vanish.ApplyLocal(player); break;
		case BonusType.BERSERKER: Berserker.ApplyLocal(player); break;
		case BonusType.SHIELD: Shield.ApplyLocal(player); break;
		case BonusType.HEALTH: Health.ApplyLocal(player); break;
		case BonusType.SHOTGUN: Shotgun.ApplyLocal(player); break;
		case BonusType.METEOR: Meteor.ApplyLocal(player); break;
		case BonusType.MACE: Mace.ApplyLocal(player); break;
		case BonusType.LIGHTNING: Lightning.ApplyLocal(player); break;
		case BonusType.EXTRA_JUMP: ExtraJump.ApplyLocal(player); break;
		case BonusType.SLEEP: Sleep.ApplyLocal(player); break;
		case BonusType.POISON: Poison.ApplyLocal(player); break;
		case BonusType.SPECIAL:
			switch (player.character.monkeyType)
			{
			case MonkeyType.MONKEY: BananaBombs.ApplyLocal(player); break;
			case MonkeyType.CHIMP: GatlingGun.ApplyLocal(player); break;
			default: Smackdown.ApplyLocal(player); break;
			}
			break;
		case BonusType.MINE:
			player.RemoveHealth(MINE_DAMAGE, -1);
			yield return StartCoroutine(player.character.Knockback(true, true));
			yield break;
		default:
			yield break;
		}
		while (!isActionComplete) yield return null;
	}

	/// <summary>
	/// The first time a bonus is in reach, its hint shows, unless hints are off.
	/// </summary>
	void ShowBonusHint(List<Tile> tiles)
	{
		// One hint at a time: an unanswered one stays up rather than another opening over it.
		if (PlayerPrefs.GetInt("hintsOn", 1) == 0 || WindowManager2.GetInstance("Alerts").currentWindow is BonusInfoMenu) return;
		foreach (Tile tile in tiles)
		{
			if (tile.bonus != null && tile.bonus.type != BonusType.EMPTY && PlayerPrefs.GetInt("shownHint" + tile.bonus.id, 0) == 0)
			{
				WindowManager2.GetInstance("Alerts").OpenWindowOverlay("BonusInfoMenu", new BonusInfoMenuParams { bonusInfo = tile.bonus });
				return;
			}
		}
	}

	void EndGame()
	{
		GamePlayer me = GamePlayer.me;
		pos = me.finalPosition;
		if (me.health > 0)
		{
			playerManager.SortPlayersByHealth();
			pos = playerManager.playerList.Count - playerManager.playerList.IndexOf(me);
		}
		RecordGameOver(pos);

		switch (GameModeSettings.mode)
		{
		case GameMode.TRAINING:
			PlayerPrefs.SetInt("trainingComplete", 1);
			WindowManager2.GetInstance().OpenWindow("TrainingCompleteMenu");
			break;
		case GameMode.SERVER:
			if (Jungle.GetInstance().isLite) goto default;
			// The server answers with the player's result (OnServerResult) or the round's (OnServerResults).
			SendResult();
			break;
		default:
			if (Jungle.GetInstance().isLite)
			{
				WindowManager2.GetInstance().OpenWindow("GameOverLiteMenu", new GameOverLiteMenuParams { gameMode = GameModeSettings.mode, pos = pos });
			}
			else
			{
				int level = System.Array.IndexOf(Jungle.GetInstance().aiLevels, GameModeSettings.currentAILevel);
				int coins = pos == 1 ? GameSettings.instance.definition.singleRewards[level].amount1 : 0;
				WindowManager2.GetInstance().OpenWindow("GameOverMenu", new GameOverMenuParams { gameMode = GameMode.LOCAL, pos = pos, coins = coins });
			}
			break;
		}
	}

	/// <summary>
	/// The player's placings, kills and damage dealt to the server.
	/// </summary>
	void SendResult()
	{
		GamePlayer me = GamePlayer.me;
		int damage = 0;
		foreach (GamePlayer player in playerManager.playerByIdList)
		{
			if (player != null && player != me) damage += player.GetDamageTaken(me.playerId);
		}
		BMSmartFoxManager.GetInstance().SendResult(GetPlacings(), kills, damage);
	}

	/// <summary>
	/// Every player's "name,pos": the living by health, the dead by the order they fell.
	/// </summary>
	string[] GetPlacings()
	{
		playerManager.SortPlayersByHealth();
		List<string> placings = new List<string>();
		int count = playerManager.playerList.Count;
		for (int i = 0; i < count; i++)
		{
			placings.Add(playerManager.playerList[i].presName + "," + (count - i));
		}
		foreach (GamePlayer player in playerManager.deadPlayerList)
		{
			placings.Add(player.presName + "," + player.finalPosition);
		}
		return placings.ToArray();
	}

	/// <summary>
	/// A move under way: the deaths until the next one are its kills.
	/// </summary>
	void Act(GamePlayer player, BonusType bonus)
	{
		actor = player;
		actorBonus = bonus;
		actorKills = 0;
	}

	/// <summary>
	/// Queued: the game-over window applies what the battle recorded.
	/// </summary>
	void Record(AchievementType type)
	{
		AchievementManager.GetInstance().RecordAchievement(type, true);
	}

	void WatchPlayers()
	{
		foreach (GamePlayer player in playerManager.playerList) player.die += OnPlayerDie;
		GamePlayer.me.updateHealth += health => wasNearDeath |= health > 0 && health < 5;
	}

	void OnPlayerDie(GamePlayer victim)
	{
		if (victim.isMe)
		{
			if (turn == 1) Record(AchievementType.EARLY_BATH);
			if (actor == victim && actorBonus == BonusType.METEOR) Record(AchievementType.PWNED);
		}
		else if (actor != null && actor.isMe)
		{
			actorKills++;
			kills++;
			Record(AchievementType.FIRST_KILL);
			if (actorKills == 2) Record(AchievementType.DOUBLE_KILL);
			if (actorKills == 3) Record(AchievementType.TRIPLE_KILL);
			// The kill that leaves the player alone wins the battle with that weapon.
			if (playerManager.playerList.Count == 1) RecordWeaponWin();
		}
	}

	void RecordWeaponWin()
	{
		switch (actorBonus)
		{
		case BonusType.SHOCKWAVE: Record(AchievementType.SHOCKWAVE_WIN); break;
		case BonusType.SHOTGUN: Record(AchievementType.SHOTGUN_WIN); break;
		case BonusType.MACE: Record(AchievementType.MACE_WIN); break;
		case BonusType.LIGHTNING: Record(AchievementType.LIGHTNING_WIN); break;
		case BonusType.METEOR: Record(AchievementType.METEOR_WIN); break;
		case BonusType.SPECIAL:
			switch (actor.character.monkeyType)
			{
			case MonkeyType.MONKEY: Record(AchievementType.BANANA_BOMBS_WIN); break;
			case MonkeyType.CHIMP: Record(AchievementType.GATLING_GUN_WIN); break;
			default: Record(AchievementType.SMACKDOWN_WIN); break;
			}
			break;
		}
	}

	/// <summary>
	/// The player's battle-offs in a row; the winner's push is its move.
	/// </summary>
	void RecordBattleOff(List<GamePlayer> group, GamePlayer winner)
	{
		if (group.Contains(GamePlayer.me))
		{
			battleOffStreak = winner.isMe ? System.Math.Max(battleOffStreak, 0) + 1 : System.Math.Min(battleOffStreak, 0) - 1;
			if (battleOffStreak == 5) Record(AchievementType.LUCKY_STREAK);
			if (battleOffStreak == -5) Record(AchievementType.UNLUCKY_STREAK);
		}
		Act(winner, BonusType.EMPTY);
	}

	/// <summary>
	/// At the game over, a win's achievements. The game-over window applies the queue once it is
	/// open: a toast loading while that window loads would register with the wrong manager.
	/// </summary>
	void RecordGameOver(int pos)
	{
		GamePlayer me = GamePlayer.me;
		if (pos == 1)
		{
			if (me.healthAdded == 0) Record(AchievementType.SURVIVOR);
			if (wasNearDeath) Record(AchievementType.COMEBACK_KING);
			int higherRanked = 0;
			foreach (GamePlayer player in playerManager.playerByIdList)
			{
				if (player != null && player != me && player.rank != null && me.rank != null && player.rank.id > me.rank.id) higherRanked++;
			}
			if (higherRanked >= 3) Record(AchievementType.UNDERDOG);
			// A tournament's winner is its battle champ.
			if (GameModeSettings.mode == GameMode.SERVER && GameModeSettings.serverMode == GameServerMode.TOURNAMENT) Record(AchievementType.BATTLE_CHAMP);
		}
	}

	void OnSelectTile(Tile tile)
	{
		selectedTile = tile;
	}

	void OnTimerComplete()
	{
		isTimeUp = true;
	}

	void OnActionComplete()
	{
		isActionComplete = true;
	}

	void OnGamePaused()
	{
		WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertPausedGameMenu", new AlertPausedGameMenuParams());
	}

	void OnSelectMenuItem(string itemId)
	{
		switch (itemId)
		{
		case "Quit":
			OpenQuitPrompt();
			break;
		case "Help":
			Time.timeScale = 0;
			WindowManager2.GetInstance("Alerts").OpenWindowOverlay("GameHelpMenu");
			break;
		case "Zoom":
			arena.ToggleOverheadCam();
			break;
		}
	}

	void OpenQuitPrompt()
	{
		// The battle stands still behind the prompt; Yes and No set the time going again.
		Time.timeScale = 0;
		WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertQuitGameMenu", new AlertQuitGameMenuParams { yesFunc = Quit });
	}

	void Quit()
	{
		state = GameState.QUIT;
		Time.timeScale = 1;
		if (GameModeSettings.mode == GameMode.SERVER)
		{
			BMSmartFoxManager.GetInstance().Disconnect();
		}
		SceneLoader.GetInstance().LoadScene("Cave");
	}

	/// <summary>
	/// SERVER mode: the players ("userId,username,presName,x,y,health,won,lost,char!data,guest,points")
	/// and the first rows of tile ids.
	/// </summary>
	public void OnServerGameStart(string[] playerData, int[] tileIds)
	{
		serverPlayerData = playerData;
		serverTileIds = tileIds;
	}

	/// <summary>
	/// SERVER mode: the server has this turn's move of that user.
	/// </summary>
	public void OnServerMoved(int userId)
	{
		GamePlayer player = playerManager.GetPlayerByUserId(userId);
		if (player != null) movedPlayers.Add(player);
	}

	/// <summary>
	/// SERVER mode: every player's move ("userId,x,y"), the ids of the next top row and each
	/// player's battle-off roll ("userId,roll").
	/// </summary>
	public void OnServerMoves(string[] moveData, int[] rowIds, string[] rolls)
	{
		serverRowIds = rowIds;
		serverRolls = rolls;
		serverMoves = moveData;
		movedPlayers.Clear();
	}

	/// <summary>
	/// SERVER mode, tournament: the server's result for the player on the game-over screen.
	/// </summary>
	public void OnServerResult(GameOverMenuParams param)
	{
		param.gameMode = GameMode.SERVER;
		param.pos = pos;
		WindowManager2.GetInstance().OpenWindow("GameOverMenu", param);
	}

	/// <summary>
	/// SERVER mode, custom game: the round's results ("name,pos,wins") on the custom game-over screen.
	/// </summary>
	public void OnServerResults(string[] results)
	{
		GameOverCustomMenuParams param = new GameOverCustomMenuParams { results = new List<GameOverCustomPlayer>() };
		foreach (string result in results)
		{
			string[] data = result.Split(',');
			param.results.Add(new GameOverCustomPlayer { name = data[0], pos = int.Parse(data[1]), wins = int.Parse(data[2]) });
		}
		WindowManager2.GetInstance().OpenWindow("GameOverCustomMenu", param);
	}
}
