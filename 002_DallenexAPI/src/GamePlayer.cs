/*
 * Holds one participant's match state: identity, board position, health, damage per attacker, and
 * one bonus slot per BonusType, plus the BMonkey character that displays it. A player is built
 * with its slot id and then filled by CreateFromLocalData or CreateFromServerData, both of which
 * create the character. PopulateCharacter must come after that, because it uses the character.
 * Health and bonus changes post Messenger messages and raise the updateHealth and die events.
 * ValidateServerData and Sync overwrite state from comma-separated strings.
 * PrecalculateAvailableTiles followed by CalculateMove picks an AI move into currentMove.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GamePlayer
{
	public BMonkey character;
	public bool isAI;
	public AIIntelligence ai;

	public int userId;
	public string username;
	public string presName;
	public bool isGuest;

	public int playerId;
	public int x;
	public int y;
	public int healthLost;
	public int health=100;
	public int points;
	public Rank rank;
	public int won;
	public int lost;
	public int strikeDist;
	public int finalPosition=-1;
	
	[HideInInspector] public bool isBattlingOff;
	[HideInInspector] public int battleOffRoll;

	public bool isCheckedMace;
	public bool isCheckedPoison;

	/// <summary>
	/// This static is shared by all players: whichever created player matches the profile's
	/// username last becomes me.
	/// </summary>
	public static GamePlayer me;
	/// <summary>
	/// The array is indexed by (int)BonusType, so each type holds at most one entry, and type
	/// values must stay below 20.
	/// </summary>
	public TurnBonus[] bonusList=new TurnBonus[20];
	public BonusType lastBonus;
	
	/// <summary>
	/// Indexed by the attacker's playerId, so ids must be 0–3.
	/// </summary>
	private int[] damageTaken=new int[4];

	private int maxHealth=100;
	
	/// <summary>
	/// This holds an offset from x,y rather than an absolute tile, and ActivateMove adds it.
	/// </summary>
	public Move currentMove = new Move(0, 0);

	public bool isMe;
	private List<Tile> availableTiles;

	public bool isVanishAvailable;
	public bool isShieldAvailable;
	public bool isShielded;

	public int healthAdded=0;

	private int defaultMoveRange=2;
	
	private int damageMultiplier=1;

	private int presetBattleOffDir=-1;
	
	public static float floorY=-1.126f;

	/// <summary>
	/// Indexed by playerId, so only slots 0–3 have start tiles.
	/// </summary>
	private static Move[] START_POS = new Move[4] {
		new Move(0, 4),
		new Move(4, 5),
		new Move(8, 5),
		new Move(12, 4)
	};
	
	private static Move[] TRAINING_START_POS = new Move[4] {
		new Move(2, 3),
		new Move(6, 2),
		new Move(8, 3),
		new Move(10, 4)
	};

	public event Action<GamePlayer> die;
    public event Action<int> updateHealth;
	
	public GamePlayer(int playerId)
	{
		
		this.playerId = playerId;
		
	}
	
	public void CreateFromLocalData(string username, string[] charParams, BMonkey[] presetMonkeys)
	{
		this.username = username;
		this.presName = this.username;
		
		if (PlayerProfile.GetInstance().username == username)
		{
			GamePlayer.me = this;
			this.isMe = true;
		}

		// Local players are always guests, so their rank, which is left unset here, is never read
		// by PopulateCharacter.
		this.isGuest = true;

		// Training starts players on their own tiles with 30 health. Other modes start at
		// maxHealth, which is 100.
		if (GameModeSettings.mode == GameMode.TRAINING) {
			this.x = TRAINING_START_POS[this.playerId].x;
			this.y = TRAINING_START_POS[this.playerId].y;
			this.health = 30;
		} else {
			this.x = START_POS[this.playerId].x;
			this.y = START_POS[this.playerId].y;
			
			this.health = this.maxHealth;
		}
		
		CreateCharacter(charParams, presetMonkeys);
	}
	
	/// <summary>
	/// The field order read is: 0 userId, 1 username, 2 display name, 3 and 4 x,y, 5 health, 6 won,
	/// 7 lost, 8 '!'-separated character params, 9 guest flag ("0" means guest), 10 points. Rank is
	/// derived from points.
	/// </summary>
	public void CreateFromServerData(string[] pData, BMonkey[] presetMonkeys)
	{
		userId = int.Parse(pData[0]);
		username = pData[1];
		presName = pData[2];
		isGuest = pData[9] == "0";
		
		if (PlayerProfile.GetInstance().username == username)
		{
			GamePlayer.me = this;
			this.isMe = true;
		}
		
		x = int.Parse(pData[3]);
		y = int.Parse(pData[4]);
		health = int.Parse(pData[5]);
		points = int.Parse(pData[10]);
		rank = Jungle.GetInstance().GetRankLevel(points);
		
		won = int.Parse(pData[6]);
		lost = int.Parse(pData[7]);
		
		string[] charBonusData = pData[8].Split('!');

		CreateCharacter(charBonusData, presetMonkeys);
	}

	private void CreateCharacter(string[] charParams, BMonkey[] presetMonkeys)
	{
		
		DebugLogger.GetInstance().LogEvent("GP.CC1");

		character = BMonkey.GenerateCharacter(this, charParams, presetMonkeys);

		DebugLogger.GetInstance().LogEvent("GP.CC2");
		
		
	}
	
	public void PopulateCharacter()
	{
		
		character.SetCullingLayers (this.playerId);
		
		if (GameModeSettings.mode == GameMode.TRAINING) {
			if (isAI) {
				character.transform.Rotate(Vector3.up, 90);
			}
		} else {
			// Outside training, characters line up along x by slot. Slot 0 is at 69.6 and slot 3
			// at 69.6 - 12.6 = 57.0, and each is turned 180 degrees.
			character.transform.position = new Vector3((69.6f-this.playerId*4.2f), 20.53f, 0.51f);
			character.transform.Rotate (Vector3.up, 180);
		}
		
		// Names are upper-cased and cut to 12 characters, so a 15-character name keeps its first
		// 12. Guests pass -1 instead of a rank id.
		string shortName = this.presName.ToUpper();
		if (shortName.Length > 12)
		{
			shortName = shortName.Substring(0, 12);
		}
		
		if (isMe && isGuest)
		{
			shortName = "YOU";
		}
		
		this.character.introInfoLabel.SetName(shortName, (isGuest ? -1 : rank.id), this.isGuest, this.character.monkeyType);
		
		
		
		if (this.character.nameLabel != null)
		{
			if (isMe && isGuest)
			{
				this.character.nameLabel.text = "YOU";
				this.character.nameLabel.Commit();
			}
			else
			{
				this.character.nameLabel.text = this.presName.ToUpper();
				this.character.nameLabel.Commit();
			}
			
			// The health bar is positioned from the label's x position and the negative width of
			// the label mesh.
			Bounds bounds = this.character.nameLabel.gameObject.GetComponentInChildren<MeshFilter>().sharedMesh.bounds;
			HealthIndicator healthIndicator = this.character.nameLabel.gameObject.GetComponentInChildren<HealthIndicator>();
			healthIndicator.SetPlayer(this);
			healthIndicator.SetHealthBarAsChild(this.character.nameLabel.gameObject.transform.localPosition.x, -bounds.size.x);

			if (GameModeSettings.mode == GameMode.TRAINING) {
				healthIndicator.gameObject.SetActive(false);
			}
		}
		
	}
	
	public IEnumerator ActivateMove(Vector2 pos)
	{
		// A sleeping player skips the move entirely: neither x,y nor the character changes.
		// Otherwise the grid coordinates are updated before the jump starts, and running the jump
		// on JobManager lets the caller wait for it.
		if (HasBonus(BonusType.SLEEP) == false)
		{
			x = x + currentMove.x;
			y = y + currentMove.y;
			
			yield return JobManager.instance.StartCoroutine(character.JumpTo(new Vector3(pos.x, character.transform.position.y, pos.y)));
		}
	}
	
	public void AddBonus(TurnBonus bonus)
	{
		AddBonus(bonus, true);
	}

	public void AddBonus(TurnBonus bonus, bool isShowMessage)
	{
		
		// A bonus of a type already held extends the existing entry by the new bonus's turns
		// instead of replacing it.
		if (HasBonus(bonus.type) == false)
		{
			bonusList[(int)bonus.type] = bonus;
		}
		else
		{
			bonusList[(int)bonus.type].AddTurns(bonus.turnsLeft);
		}
		
		// The message shows one turn fewer than turnsLeft. For example, 3 shows "+2 TURNS" and 2
		// shows "+1 TURN".
		int turns = bonus.turnsLeft-1;
		
		if (isShowMessage)
		{
			character.ShowMessage("+"+turns+" TURN"+(turns==1?string.Empty:"S"), Bonus.LIGHT_BLUE, Bonus.DARK_BLUE, true);
		}
		BonusUpdated();
	}
	
	public void DecrementBonuses()
	{
		int len = this.bonusList.Length;
		bool bonusUpdate = false;
		for (int i=0; i<len; i++)
		{
			TurnBonus curBonus = this.bonusList[i];
			// Only bonuses flagged isValidAutoDecrement tick down. Any that reach 0 or less are
			// removed with their effects undone. A single update message follows if anything
			// ticked.
			if (curBonus != null && curBonus.isValidAutoDecrement)
			{
				bonusUpdate=true;
				curBonus.DecrementTurn();
				if (curBonus.GetTurnsLeft() <= 0)
				{
					RemoveBonus(curBonus.type);
				}
			}
		}
		
		if (bonusUpdate)
		{
			BonusUpdated();
		}
	}
	
	public void RemoveBonus(BonusType type)
	{
		
		Debug.Log("GamePlayer.RemoveBonus("+type+")");
		
		// Asking for a type that is not held does nothing, not even post a message.
		if (HasBonus(type))
		{
			Bonus bonus = this.bonusList[(int)type];
			// The slot is cleared first, and then the type's visible side effects are undone.
			// Types with no case, such as EXTRA_JUMP, simply drop out.
			this.bonusList[(int)type] = null;
			
			switch (type)
			{
			case BonusType.VANISH:
				character.Show();
				character.RefreshShaders();
				break; 
			
			case BonusType.SHIELD:
				character.itemManager.RemoveShield();
				break;
			
			case BonusType.MACE:
				character.itemManager.OnRemoveMace();
				break;
			
			case BonusType.BERSERKER:
				character.RefreshShaders();
				break;
			
			case BonusType.SLEEP:
				Sleep.RemoveEffect(bonus as Sleep);
				character.animation.Stop("Sleep");
				character.face.ResetLook();
				break;
			
			case BonusType.POISON:
				Poison.RemoveEffect(bonus as Poison);
				break;
			}
			
			BonusUpdated();
		}
	}
	
	public void RemoveBonuses()
	{
		int len = this.bonusList.Length;
		for (int i=0; i<len; i++)
		{
			TurnBonus curBonus = this.bonusList[i];
			if (curBonus != null)
			{
				RemoveBonus(curBonus.type);
			}
		}
		// Each removal already posts its own message, and this one is posted even when no bonus
		// was held.
		BonusUpdated();
	}
	
	public TurnBonus GetBonus(BonusType type)
	{
		return this.bonusList[(int)type];
	}
	
	public bool HasBonus(BonusType type)
	{
		return (this.bonusList[(int)type] != null);
	}
	
	public bool HasValidShield()
	{
		// A shield does not count while its holder is asleep.
		return HasBonus(BonusType.SHIELD) && HasBonus(BonusType.SLEEP)==false;
	}
	
	private void BonusUpdated()
	{
		Messenger<int>.postMessage(GameMessageType.OnBonusUpdated, this.playerId);
	}
	
	public void ShowBlock()
	{
		character.ShowMessage("BLOCK", Bonus.GREY);
	}
	
	public int GetDamageMultiplier()
	{
		if (HasBonus(BonusType.BERSERKER))
		{
			return (this.GetBonus(BonusType.BERSERKER) as Berserker).multiplier;
		}
		else
		{
			return this.damageMultiplier;
		}
	}
	
	public int GetDamageTaken(int playerId)
	{
		// Asking for the player's own id returns -10 rather than a stored amount.
		if (this.playerId == playerId)
		{
			return -10;
		}
		
		return this.damageTaken[playerId];
	}
	
	public void ResetDamageTaken(int playerId)
	{
		this.damageTaken[playerId] = 0;
	}

	public int GetHealth()
	{
		return this.health;
	}
	
	public void AddHealth(int addHealth)
	{
		// Health is capped at maxHealth, but healthAdded and the message use the full amount. For
		// example, at 90 health, +20 gives health 100, adds 20 to healthAdded, and shows "+20".
		this.health += addHealth;
		this.healthAdded += addHealth;
		if (this.health > this.maxHealth)
		{
			this.health = this.maxHealth;
		}
		character.ShowMessage("+"+addHealth, Color.green);
	
		HealthUpdated();
	}
	
	public bool RemoveHealth(int removeHealth, int playerId)
	{

		this.healthLost += removeHealth;
		this.health -= removeHealth;
		// A playerId of -1 records the loss without crediting any attacker's damageTaken slot.
		if (playerId != -1)
		{
			this.damageTaken[playerId] += removeHealth;
		}
		// Any damage ends vanish and sleep, undoing their visuals.
		RemoveBonus(BonusType.VANISH);
		RemoveBonus(BonusType.SLEEP);
		
		
		// Health is floored at 0, and Die runs before the damage message and update. The return
		// value tells the caller whether the player is now dead.
		if (this.health <= 0)
		{
			this.health = 0;
			Die();
		}
		
		character.ShowMessage("-"+removeHealth, Color.red);
		
		HealthUpdated();
		
		return (this.health <= 0);
	}
	
    public void HealthUpdated()
    {
        // updateHealth subscribers are called before the scoreboard message is posted.
        if (updateHealth != null)
        {
            updateHealth(health);
        }
		Messenger<int>.postMessage(GameMessageType.OnScoreboardPlayerUpdated, this.playerId);
    }
	
	public void Abandon()
	{
		// Bonuses are removed first so their effects are undone before the death handling runs.
		RemoveBonuses();
		Die();
	}
	
	public void Die()
	{
		if (character.nameLabel != null)
		{
			character.nameLabel.color = Color.red;
			character.nameLabel.color2 = Color.red;
			character.nameLabel.Commit();
		}
        if (die != null)
        {
            die(this);
        }
	}
	
	public int GetMoveRange()
	{
		
		int moveRange = this.defaultMoveRange;
		
		if (HasBonus(BonusType.EXTRA_JUMP))
		{
			// The default range is 2, plus the ExtraJump's extraRange while that bonus is held.
			moveRange += (GetBonus(BonusType.EXTRA_JUMP) as ExtraJump).extraRange;
		}
		
		return moveRange;
	}
	
	public void SetLastBonus(BonusType type)
	{
		this.lastBonus = type;
	}
	
	public void ValidateServerData(string serverData)
	{
		// The expected format is: index 0 is not read here, 1 and 2 are x,y, 3 is health, and 4
		// holds bonuses as "type:turns!", each ending in '!'.
		string[] pData = serverData.Split(',');
		x = int.Parse(pData[1]);
		y = int.Parse(pData[2]);
		
		health=int.Parse(pData[3]);
		character.UpdateToTilePosition();
		
		HealthUpdated();
		
		string[] serverBonuses = pData[4].Split('!');
		// Length-1 skips the empty piece after the final '!'. For example, "3:2!5:1!" splits into
		// 3 parts, and 2 are read.
		int len = serverBonuses.Length-1;
		// All held bonuses are removed first, and the server's list is rebuilt without showing
		// turn messages. Type ids with no case are ignored.
		RemoveBonuses();
		for (int i=0; i<len; i++)
		{
			string[] bData = serverBonuses[i].Split(':');
			int typeId = int.Parse(bData[0]);
			int turns = int.Parse(bData[1]);
			switch(typeId)
			{
			case (int)BonusType.VANISH:
				AddBonus(new Vanish(turns), false);
				break;
			case (int)BonusType.BERSERKER:
				AddBonus(new Berserker(turns, Berserker.MULTIPLIER), false);
				break;
			case (int)BonusType.SHIELD:
				AddBonus(new Shield(turns), false);
				break;
			case (int)BonusType.MACE:
				AddBonus(new Mace(turns, 4), false);
				break;
			case (int)BonusType.EXTRA_JUMP:
				AddBonus(new ExtraJump(turns, ExtraJump.EXTRA_RANGE), false);
				break;
			case (int)BonusType.SLEEP:
				GameObject sleepEffect = BonusManager.GetInstance().sleepEffect;
				GameObject sleepInstance = UnityEngine.Object.Instantiate(sleepEffect) as GameObject;
				sleepInstance.transform.parent = character.spine.transform;
				// The sleep effect is parented to the spine, using the prefab's position as its
				// local offset. The poison effect sits at the head's origin.
				sleepInstance.transform.localPosition = sleepEffect.transform.position;
				sleepInstance.transform.rotation = sleepEffect.transform.rotation;
				
				AddBonus(new Sleep(turns, sleepInstance), false);
				break;
			case (int)BonusType.POISON:
				GameObject poisonEffect = BonusManager.GetInstance().poisonEffect;
				GameObject poisonInstance = UnityEngine.Object.Instantiate(poisonEffect) as GameObject;
				poisonInstance.transform.parent = character.head.transform;
				poisonInstance.transform.localPosition = Vector3.zero;
				poisonInstance.transform.rotation = Quaternion.identity;
				AddBonus(new Poison(turns, Poison.DAMAGE, playerId, poisonInstance), false);
				break;
			}
		}
	}
	
	public string GetDebugData()
	{
		string bonusString = string.Empty;
		int len = this.bonusList.Length;
		for (int i=0; i<len; i++)
		{
			TurnBonus curBonus = bonusList[i];
			if (curBonus != null)
			{
				// This builds the same "type:turns!" list that ValidateServerData reads. The full
				// result looks like "2,5,3,80,3:2!".
				bonusString += (((int)curBonus.type)+":"+curBonus.turnsLeft+"!");
			}
		}
		return playerId+","+x+","+y+","+health+","+bonusString;
	}
	
	public void Sync(string[] pData)
	{
		x = int.Parse(pData[1]);
		y = int.Parse(pData[2]);
		
		Vector3 pos = character.transform.position;
		Vector2 actualPos = Arena.GetInstance().GetTilePosition(x,y);
		pos.x = actualPos.x;
		pos.z = actualPos.y;
		character.transform.position = pos;
		
		health=int.Parse(pData[3]);
		
		if (health > 0)
		{
			character.gameObject.SetActive (true);
		}
		else
		{
			character.gameObject.SetActive (false);
		}
		
		// Only turnsLeft is overwritten for listed types, and empty pieces are skipped. No bonus
		// is added or removed, so a listed type must already be held.
		string[] bonuses = pData[4].Split('!');
		for (int i=0, len=bonuses.Length; i<len; i++) {
			if (bonuses[i].Length > 0) {
				string[] bData = bonuses[i].Split(':');
				bonusList [int.Parse (bData [0])].turnsLeft = int.Parse (bData [1]);
			}
		}
		
		// Visibility follows whether vanish is held, and shaders are refreshed after the updated
		// state.
		if (HasBonus (BonusType.VANISH)) {
			character.Hide ();
		} else {
			character.Show ();
		}
		
		character.RefreshShaders ();
	}
	
	public void PrecalculateAvailableTiles(Arena arena)
	{
		// The list is rebuilt on every call. A sleeping player ends up with an empty list, which
		// makes CalculateMove return a zero move.
		this.availableTiles = new List<Tile>();
		
		if (HasBonus(BonusType.SLEEP) == false)
		{ 

			int moveRange = GetMoveRange();
			// The scan covers a square of side 2*range+1 around x,y. With range 2 that is 5x5 = 25
			// candidates.
			for (int i=-moveRange; i<=moveRange; i++)
			{
				for (int j=-moveRange; j<=moveRange; j++)
				{
					//in range
					int tileX = this.x+i;
					int tileY = this.y+j;
					// Valid y runs from 1 to boardHeight-1, and row y is stored at arena.tiles[x,
					// y-1]. Only tiles holding a bonus are kept.
					if (tileX >= 0 && tileX < arena.boardWidth && tileY >= 1 && tileY < arena.boardHeight)
					{
						Tile tile = arena.tiles[tileX, tileY-1];
						if (tile.bonus != null)
						{
							if (tile.bonus.type == BonusType.VANISH)
							{
								// isVanishAvailable is only ever set here, never cleared.
								this.isVanishAvailable = true;
							}
							
							availableTiles.Add(tile);
						}
					}
				}
			}
		
		}
	}
	
	/// <summary>
	/// This uses availableTiles, so PrecalculateAvailableTiles must run first.
	/// </summary>
	public void CalculateMove(Arena arena, List<GamePlayer> otherPlayers)
	{
		List<Tile> moveTiles = new List<Tile>();

		MonkeyType curMonkeyType = this.character.monkeyType;

		foreach (Tile tile in availableTiles) {
						if (tile.bonus != null)
						{
							if (this.ai == AIIntelligence.RANDOM) {
								// Random AI gives each tile an integer weight of 10–49, because
								// the int overload of Random.Range excludes its maximum.
								tile.tempWeight = UnityEngine.Random.Range(10,50);
							} else {

								bool isBerserker = HasBonus(BonusType.BERSERKER);
								bool isMace = HasBonus(BonusType.MACE);
								bool isVanish = HasBonus(BonusType.VANISH);
								bool isShield = HasBonus(BonusType.SHIELD);
		
								switch (tile.bonus.type)
								{
								case BonusType.BERSERKER:
									if (isBerserker)
									{
										tile.tempWeight = 10;
									}
									else
									{
										tile.tempWeight = 40;
									}
									break;

								case BonusType.CLEANSE:
									tile.tempWeight = 20;
									break;
								
								case BonusType.EMPTY:
									tile.tempWeight = 0;
									break;

								case BonusType.EXTRA_JUMP:
									if (HasBonus(BonusType.EXTRA_JUMP))
									{
										tile.tempWeight = 5;
									}
									else
									{
										tile.tempWeight = 20;
									}
									break;

								case BonusType.HEALTH:
									// Health tiles grow more attractive as health drops: at 40
									// health the weight is 60.
									tile.tempWeight = 100-this.health;
									break;
									
								case BonusType.LIGHTNING:
									if (isBerserker)
									{
										tile.tempWeight = 80;
									}
									else
									{
										tile.tempWeight = 50;
									}
									break;
	
								case BonusType.MACE:
									if (isMace)
									{
										tile.tempWeight = 10;
									}
									else
									{
										tile.tempWeight = 40;
									}
									break;
								
								case BonusType.MINE:
									// A weight of -1 ranks a mine below every other tile.
									tile.tempWeight = -1;
									break;

								case BonusType.POISON:
									tile.tempWeight = 40;
									break;
									
								case BonusType.METEOR:
									tile.tempWeight = 50;
									break;
	
								case BonusType.SHIELD:
									if (isShield == false)
									{
										// Without a shield at 40 health, the weight is (60)/2 + 30
										// = 60.
										tile.tempWeight = (100-this.health)/2+30;
									}
									else
									{
										tile.tempWeight = 18;
									}
									break;
	
								case BonusType.SHOCKWAVE:
									if (isBerserker)
									{
										tile.tempWeight = 60;
									}
									else
									{
										tile.tempWeight = 45;
									}
									break;
									
								case BonusType.SHOTGUN:
									if (HasBonus(BonusType.BERSERKER))
									{
										tile.tempWeight = 70;
									}
									else
									{
										tile.tempWeight = 45;
									}
									break;
								
								case BonusType.SLEEP:
									tile.tempWeight = 45;
									break;
	
								case BonusType.SPECIAL:
									//monkey type plays a role here

									if (curMonkeyType == MonkeyType.ORANGUTAN)
									{
										//orang will always try to steal one pretty much
										if (HasBonus(BonusType.SHIELD))
										{
											tile.tempWeight = 100-this.health;
										}
										else
										{
											// Integer division applies here: at 90 health the
											// weight is 100 - 30 = 70.
											tile.tempWeight = 100-this.health/3;
										}
									}
									else
									{
										if (HasBonus(BonusType.BERSERKER))
										{
											tile.tempWeight = 85;
										}
										else
										{
											tile.tempWeight = 55;
										}
									}
									break;
	
								case BonusType.VANISH:
									if (isVanish)
									{
										tile.tempWeight = 18;
									}
									else
									{
										tile.tempWeight = 42;
									}
									break;
								
								default:
									break;
								}
							}
							
						}
						else
						{
							tile.tempWeight = 0;
						}
						moveTiles.Add(tile);
		}
		
		//sort
		if (moveTiles.Count > 0)
		{
			//calculate move
			availableTiles.Sort(delegate(Tile t1, Tile t2) { return t2.tempWeight.CompareTo(t1.tempWeight); });

            int maxMoveId = 0;
		
			Tile tile = availableTiles[maxMoveId];
			currentMove.x = tile.GetPos().x - x;
			currentMove.y = tile.GetPos().y - y + 1;
			
		}
		else
		{
			// With no candidate tiles, the player stays put.
			currentMove = Move.zero;
		}
	}

	public void MoveToBattleOffPos(int posId)
	{
		// A preset direction overrides posId and is reset to -1 at the end, so it applies to one
		// call only.
		if (presetBattleOffDir != -1)
		{
			posId = presetBattleOffDir;
		}
		
		int rotation = 0;
		float posX = 0f;
		float posY = 0f;

		// Ids 0 to 3 shift z by -0.75, x by -0.75, x by +0.75 and z by +0.75, facing 0, 90, 270
		// and 180 degrees respectively. Any other id leaves the position alone and faces 0.
		// Offsets are added to the current position, so a second call moves the character again.
		switch (posId)
		{
		case 0:
			posY = -0.75f;
			break;
		
		case 1:
			posX = -0.75f;
			rotation = 90;
			break;
		
		case 2:
			posX = 0.75f;
			rotation = 270;
			break;
		
		case 3:
			posY = 0.75f;
			rotation = 180;
			break;
		}
		
		character.transform.localPosition = new Vector3(
			character.transform.localPosition.x + posX,
			character.transform.localPosition.y,
			character.transform.localPosition.z + posY);

		character.transform.localRotation = Quaternion.Euler(new Vector3(
			character.transform.localRotation.eulerAngles.x,
			rotation,
			character.transform.localRotation.eulerAngles.z));
		
		presetBattleOffDir = -1;
	}
	
	public int dir
  	{
	 	get
		{
			// The y rotation is truncated to an int and rounded to the nearest 45 degrees. For
			// example, 100 gives remainder 10 and steps 2, so 90. 70 gives remainder 25, so 90.
			// 359 gives 360.
			int rot = (int)character.transform.localRotation.eulerAngles.y;
			
			int remainder = rot%45;
			
			int steps = Mathf.FloorToInt(rot/45);
			
			if (remainder > 22)
			{
				return ((steps + 1) * 45);
			}

			return (steps*45);
	  	}
  	}
	
	public bool CheckOutOfBounds()
	{
		// These are the same bounds the tile scan uses: x from 0 to width-1 and y from 1 to
		// height-1.
		return (this.x < 0 || this.x >= Arena.GetInstance().boardWidth || this.y < 1 || this.y >= Arena.GetInstance().boardHeight);
	}
}
