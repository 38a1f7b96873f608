using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A shower that hits every fighter on the board, the caster too.
/// </summary>
public static class Meteor
{
	public static int DAMAGE = 10;
	static GamePlayer player;

	public static void ApplyLocal(GamePlayer p)
	{
		JobManager.instance.StartCoroutine(Apply(p));
	}

	static IEnumerator Apply(GamePlayer p)
	{
		player = p;
		p.character.face.QueueExpression(EyeType.ANGRY_THIN, MouthType.GRIN);
		yield return JobManager.instance.StartCoroutine(p.character.DoMeteor());
		player = null;
		Messenger.postMessage(GameMessageType.OnActionComplete);
	}

	public static void ShowBuildEffect(BMonkey monkey, Transform leftHand, Transform rightHand)
	{
		monkey.ChangeEyes(EyeType.LOOK_UP);
	}

	/// <summary>
	/// Called by the activate event of the clip.
	/// </summary>
	public static IEnumerator ShowStrike()
	{
		if (player == null) yield break;
		List<GamePlayer> targets = Bonus.GetTargets(player, -1);
		if (!player.HasBonus(BonusType.VANISH)) targets.Add(player);
		foreach (GamePlayer target in targets)
		{
			Bonus.Hit(player, target, DAMAGE);
		}
	}
}
