/*
 * Static settings shared across the whole game that other code reads and writes. For example,
 * GamePlayer picks training or normal start positions from mode. Values stay until reassigned.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameModeSettings
{
	public static GameMode mode = GameMode.LOCAL;
	public static GameServerMode serverMode = GameServerMode.TOURNAMENT;
	public static GameLocalMode localMode = GameLocalMode.CHALLENGE;
	public static AILevel currentAILevel;

	public static string overrideStartWindow = string.Empty;

	public static List<string> queuedDallenexAlerts = new List<string>();

	public static int presetCustomGameID = -1;
}
