using System.Collections;
using UnityEngine;

/// <summary>
/// A bolt on one opponent anywhere on the board.
/// </summary>
public static class Lightning
{
	public static int DAMAGE = 25;
	static GamePlayer player;

	public static void ApplyLocal(GamePlayer p)
	{
		JobManager.instance.StartCoroutine(Apply(p));
	}

	static IEnumerator Apply(GamePlayer p)
	{
		player = p;
		p.character.face.QueueExpression(EyeType.ANGRY_THIN, MouthType.GRIN);
		yield return JobManager.instance.StartCoroutine(p.character.DoLightning());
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
	public static IEnumerator ShowStrikeEffects()
	{
		if (player == null) yield break;
		System.Collections.Generic.List<GamePlayer> targets = Bonus.GetTargets(player, -1);
		if (targets.Count > 0) Bonus.Hit(player, targets[Random.Range(0, targets.Count)], DAMAGE);
	}
}
