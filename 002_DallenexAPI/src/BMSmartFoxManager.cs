using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

/// <summary>
/// The game's link to the multiplayer game server: tournaments and custom (friend) games, the
/// player's moves out and the other players' moves in. The server is at the settings' mpIP; the
/// first request connects and logs in, and is sent once logged in.
/// </summary>
public class BMSmartFoxManager : MonoBehaviour
{
	public const int PORT = 9933;
	public const string ZONE = "BattleMonkeys";

	public delegate void CustomGameResults(string[] results);

	public static event CustomGameResults onCustomGameLocalResults;
	public static event CustomGameResults onCustomGameSearchResults;

	private static BMSmartFoxManager instance;

	private SmartFox smartFox;
	private bool isLoggedIn;
	private ExtensionRequest pendingRequest;

	public static BMSmartFoxManager GetInstance()
	{
		if (instance == null)
		{
			GameObject go = new GameObject("BMSmartFoxManager");
			instance = go.AddComponent<BMSmartFoxManager>();
			DontDestroyOnLoad(go);
		}
		return instance;
	}

	void Update()
	{
		if (smartFox != null) smartFox.ProcessEvents();
	}

	/// <summary>
	/// SERVER mode's start: a tournament, the custom game played last (play again), or the friend
	/// battle view to create or find one.
	/// </summary>
	public void StartGame()
	{
		if (GameModeSettings.serverMode == GameServerMode.TOURNAMENT)
		{
			// A tournament costs one energy; a friend game nothing.
			PlayerProfile.GetInstance().energy.SpendAmount(1);
			Send("tournament", GetPlayerParams());
		}
		else if (GameModeSettings.presetCustomGameID >= 0)
		{
			JoinCustomGame(GameModeSettings.presetCustomGameID);
		}
		else
		{
			ShowFriendBattle();
		}
	}

	public void CreateCustomGame()
	{
		Send("create", GetPlayerParams());
	}

	public void JoinCustomGame(int gameId)
	{
		SFSObject data = GetPlayerParams();
		data.PutInt("gameId", gameId);
		Send("join", data);
	}

	public void SearchCustomGame(string text)
	{
		SFSObject data = SFSObject.NewInstance();
		data.PutUtfString("text", text);
		Send("search", data);
	}

	public void SendMove(Move move)
	{
		SFSObject data = SFSObject.NewInstance();
		data.PutInt("x", move.x);
		data.PutInt("y", move.y);
		Send("move", data);
	}

	/// <summary>
	/// A server game is over for the player: the placings seen ("name,pos") and its kills and
	/// damage; the server answers with the player's result (a tournament) or the round's results.
	/// </summary>
	public void SendResult(string[] placings, int kills, int damage)
	{
		SFSObject data = SFSObject.NewInstance();
		data.PutUtfStringArray("placings", placings);
		data.PutInt("kills", kills);
		data.PutInt("damage", damage);
		Send("result", data);
	}

	public void Disconnect()
	{
		if (smartFox != null)
		{
			smartFox.Disconnect();
		}
		smartFox = null;
		isLoggedIn = false;
		pendingRequest = null;
	}

	private void ShowFriendBattle()
	{
		Send("list", SFSObject.NewInstance());
		DallenexOverlay.Open();
		DallenexOverlay.instance.ShowView<DallenexOverlayFriendBattleView>();
	}

	private SFSObject GetPlayerParams()
	{
		PlayerProfile profile = PlayerProfile.GetInstance();
		SFSObject data = SFSObject.NewInstance();
		data.PutUtfString("presName", profile.username);
		data.PutUtfString("char", string.Join("!", BMGameSettings.GetInstance().GetCurrentAvailableMonkey().GetCharData()));
		data.PutBool("guest", DallenexAPI.DallenexClientAPI.instance == null || !DallenexAPI.DallenexClientAPI.instance.isLoggedIn);
		data.PutInt("won", profile.won);
		data.PutInt("lost", profile.played - profile.won);
		data.PutInt("points", profile.rating);
		return data;
	}

	private void Send(string cmd, SFSObject data)
	{
		ExtensionRequest request = new ExtensionRequest(cmd, data);
		if (isLoggedIn)
		{
			smartFox.Send(request);
			return;
		}
		pendingRequest = request;
		if (smartFox == null)
		{
			smartFox = new SmartFox();
			smartFox.AddEventListener(SFSEvent.CONNECTION, OnConnection);
			smartFox.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
			smartFox.AddEventListener(SFSEvent.LOGIN, OnLogin);
			smartFox.AddEventListener(SFSEvent.LOGIN_ERROR, OnLoginError);
			smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
			smartFox.Connect(GameSettings.instance.definition.mpIP, PORT);
		}
	}

	private void OnConnection(BaseEvent evt)
	{
		if ((bool)evt.Params["success"])
		{
			smartFox.Send(new LoginRequest(PlayerProfile.GetInstance().username, string.Empty, ZONE));
		}
		else
		{
			Debug.Log("BMSmartFoxManager: no connection to " + GameSettings.instance.definition.mpIP);
			smartFox = null;
		}
	}

	private void OnConnectionLost(BaseEvent evt)
	{
		smartFox = null;
		isLoggedIn = false;
	}

	private void OnLogin(BaseEvent evt)
	{
		isLoggedIn = true;
		if (pendingRequest != null)
		{
			smartFox.Send(pendingRequest);
			pendingRequest = null;
		}
	}

	private void OnLoginError(BaseEvent evt)
	{
		Debug.Log("BMSmartFoxManager: " + evt.Params["errorMessage"]);
	}

	private void OnExtensionResponse(BaseEvent evt)
	{
		SFSObject data = (SFSObject)evt.Params["params"];
		GameScene game = GameScene.GetInstance();
		switch ((string)evt.Params["cmd"])
		{
		case "joined":
			if (GameModeSettings.serverMode == GameServerMode.CUSTOM) GameModeSettings.presetCustomGameID = data.GetInt("gameId");
			break;
		case "refused":
			ShowFriendBattle();
			break;
		case "games":
			if (onCustomGameLocalResults != null) onCustomGameLocalResults(data.GetUtfStringArray("games"));
			break;
		case "found":
			if (onCustomGameSearchResults != null) onCustomGameSearchResults(data.GetUtfStringArray("games"));
			break;
		case "start":
			if (game != null) game.OnServerGameStart(data.GetUtfStringArray("players"), data.GetIntArray("tiles"));
			break;
		case "moved":
			if (game != null) game.OnServerMoved(data.GetInt("userId"));
			break;
		case "moves":
			if (game != null) game.OnServerMoves(data.GetUtfStringArray("moves"), data.GetIntArray("row"), data.GetUtfStringArray("rolls"));
			break;
		case "result":
			// The server keeps a member's record; the profile shows it until the next download.
			PlayerProfile profile = PlayerProfile.GetInstance();
			profile.rating = data.GetInt("rating");
			profile.streak = data.GetInt("streak");
			profile.played = data.GetInt("played");
			profile.won = data.GetInt("won");
			profile.kills = data.GetInt("kills");
			profile.damageDealt = data.GetInt("damage_dealt");
			if (game != null) game.OnServerResult(new GameOverMenuParams { coins = data.GetInt("coins"), oldRating = data.GetInt("oldRating"), newRating = profile.rating, streak = profile.streak, dallenexResultStats = data.GetUtfStringArray("stats") });
			break;
		case "results":
			if (game != null) game.OnServerResults(data.GetUtfStringArray("results"));
			break;
		}
	}
}
