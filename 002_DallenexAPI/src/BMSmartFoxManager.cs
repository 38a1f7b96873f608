using UnityEngine;

/// <summary>
/// The game's link to the multiplayer game server: tournaments and custom (friend) games, the
/// player's moves out and the other players' moves in.
/// </summary>
public class BMSmartFoxManager : MonoBehaviour
{
	public delegate void CustomGameResults(string[] results);

	public static event CustomGameResults onCustomGameLocalResults;
	public static event CustomGameResults onCustomGameSearchResults;

	private static BMSmartFoxManager instance;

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

	public void CreateCustomGame()
	{
	}

	public void JoinCustomGame(int gameId)
	{
	}

	public void SearchCustomGame(string text)
	{
	}

	public void SendMove(Move move)
	{
	}

	public void Disconnect()
	{
	}
}
