using System.Collections;
using UnityEngine;

/// <summary>
/// The special move of the bigger monkeys: a slam that hits every opponent within two tiles.
/// </summary>
public static class Smackdown
{
	public static int DAMAGE = 20;
	static GamePlayer player;

	public static void ApplyLocal(GamePlayer p)
	{
		JobManager.instance.StartCoroutine(Apply(p));
	}

	static IEnumerator Apply(GamePlayer p)
	{
		player = p;
		yield return JobManager.instance.StartCoroutine(p.character.DoSmackdown());
		player = null;
		Messenger.postMessage(GameMessageType.OnActionComplete);
	}

	public static void ShowBuildEffect(BMonkey monkey, Transform hand)
	{
		monkey.ChangeExpression(EyeType.SCRUNCH, MouthType.GRITTED);
	}

	/// <summary>
	/// Called by the strike event of the clip.
	/// </summary>
	public static void ShowStrikeEffects()
	{
		if (player == null) return;
		foreach (GamePlayer target in Bonus.GetTargets(player, 2))
		{
			Bonus.Hit(player, target, DAMAGE);
		}
	}
}
