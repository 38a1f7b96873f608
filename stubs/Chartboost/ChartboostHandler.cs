// Stand-in for the Chartboost rewarded-video service: there is no video to show; calls are logged.
using UnityEngine;

public static class ChartboostHandler
{
	/// <summary>False: no video could be shown.</summary>
	public static bool ShowRewardedVideo(string location)
	{
		Debug.Log("[Chartboost] no rewarded video available at " + location);
		return false;
	}
}
