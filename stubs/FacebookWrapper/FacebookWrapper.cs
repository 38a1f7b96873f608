// Stand-in for the Facebook sign-in plug-in wrapper: no Facebook here, so it is never logged in and
// Login fails. Compiled with the game (Game.csproj), as its settings are the game's FacebookDefinition.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class FacebookWrapper
{
	public class Friend
	{
		public string id;
	}

	public static event Action OnUserDataUpdated;
	public static event Action OnFacebookFriendsUpdated;
	public static event Action OnFacebookFailed;

	public static string facebookID;
	public static string facebookToken;
	public static string facebookEmail;
	public static string facebookName;
	public static List<string> facebookIDList = new List<string>();
	public static List<Friend> friends = new List<Friend>();
	public static FacebookDefinition settings = new FacebookDefinition();

	/// <summary>Takes the wall-post texts from the game settings.</summary>
	public static void Init()
	{
		settings = GameSettings.instance.definition.GetFacebookDefinition();
	}

	public static bool IsLoggedIn()
	{
		return false;
	}

	public static void Login()
	{
		Debug.Log("[FacebookWrapper] Login: Facebook sign-in is not available");
		if (OnFacebookFailed != null) OnFacebookFailed();
	}

	/// <summary>There is never a session, so there is no user data to fetch.</summary>
	public static void HandleNewSession() {}

	public static void ShowWallPostDialog()
	{
		Debug.Log("[FacebookWrapper] ShowWallPostDialog: not logged in");
	}

	public static void ShowWallPostDialog(string toFacebookId, string message)
	{
		Debug.Log("[FacebookWrapper] ShowWallPostDialog to " + toFacebookId + ": not logged in");
	}
}
