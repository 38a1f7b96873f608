using System.Collections;
using UnityEngine;

/// <summary>
/// A shower that hits every opponent on the board.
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
		foreach (GamePlayer target in Bonus.GetTargets(player, -1))
		{
			Bonus.Hit(player, target, DAMAGE);
		}
	}
}
