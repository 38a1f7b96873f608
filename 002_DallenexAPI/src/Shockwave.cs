using System.Collections;
using UnityEngine;

/// <summary>
/// A blast that hits every opponent next to the player.
/// </summary>
public static class Shockwave
{
	public static int DAMAGE = 15;
	static GamePlayer player;

	public static void ApplyLocal(GamePlayer p)
	{
		JobManager.instance.StartCoroutine(Apply(p));
	}

	static IEnumerator Apply(GamePlayer p)
	{
		player = p;
		yield return JobManager.instance.StartCoroutine(p.character.DoShockwave());
		CameraManager.GetInstance().ResetCamera();
		player = null;
		Messenger.postMessage(GameMessageType.OnActionComplete);
	}

	public static void ShowBuildEffect(BMonkey monkey, Transform hand)
	{
		monkey.ChangeExpression(EyeType.ANGRY_THIN, MouthType.GRITTED);
	}

	public static void ChangeCamera()
	{
		if (player != null) CameraManager.GetInstance().ChangeToCamera(player.character.personalCamera);
	}

	/// <summary>
	/// Called by the strike event of the clip.
	/// </summary>
	public static void ShowStrikeEffects()
	{
		if (player == null) return;
		foreach (GamePlayer target in Bonus.GetTargets(player, 1))
		{
			Bonus.Hit(player, target, DAMAGE);
		}
	}
}
