/*
 * Sleep is cast through JobManager so the coroutine outlives its caller. Apply keeps the caster in
 * the shared static player while the cast clip runs. The clip's event calls ApplyEffect, which
 * puts a Sleep bonus and its effect on the nearest opponent. Apply then clears player and posts
 * OnActionComplete.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Puts the nearest opponent to sleep: it cannot move and its shield does not count.
/// </summary>
public class Sleep : TurnBonus
{
	public static int TURNS = 2;
	static GamePlayer player;

	public GameObject effect;

	public Sleep(int turns, GameObject effect) : base(turns)
	{
		type = BonusType.SLEEP;
		nameCode = "Sleep";
		this.effect = effect;
	}

	public static void ApplyLocal(GamePlayer p)
	{
		JobManager.instance.StartCoroutine(Apply(p));
	}

	static IEnumerator Apply(GamePlayer p)
	{
		player = p;
		yield return JobManager.instance.StartCoroutine(p.character.CastSleep());
		// Once player is cleared, a late clip event finds no caster and does nothing.
		player = null;
		Messenger.postMessage(GameMessageType.OnActionComplete);
	}

	/// <summary>
	/// Called by the cast clip's event.
	/// </summary>
	public static void ApplyEffect()
	{
		if (player == null) return;
		GamePlayer target = Bonus.GetNearestTarget(player);
		if (target == null) return;
		GameObject sleepEffect = BonusManager.GetInstance().sleepEffect;
		GameObject instance = Object.Instantiate(sleepEffect) as GameObject;
		instance.transform.parent = target.character.spine;
		// The prefab's own position becomes the offset from the spine.
		instance.transform.localPosition = sleepEffect.transform.position;
		target.AddBonus(new Sleep(TURNS, instance));
		target.character.ReceiveSleep();
	}

	public static void RemoveEffect(Sleep bonus)
	{
		if (bonus.effect != null) Object.Destroy(bonus.effect);
	}
}
