using UnityEngine;

/// <summary>
/// Logs the battle's events, one line each.
/// </summary>
public class DebugLogger
{
	private static DebugLogger instance;

	public static DebugLogger GetInstance()
	{
		if (instance == null)
		{
			instance = new DebugLogger();
		}
		return instance;
	}

	public void LogEvent(string evt)
	{
		Debug.Log("[Event] " + evt);
	}
}
