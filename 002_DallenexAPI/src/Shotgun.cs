using System.Collections;

/// <summary>
/// Two shots at the nearest opponent.
/// </summary>
public static class Shotgun
{
	public static int DAMAGE = 10;
	static GamePlayer player;
	static GamePlayer target;

	public static void ApplyLocal(GamePlayer p)
	{
		JobManager.instance.StartCoroutine(Apply(p));
	}

	static IEnumerator Apply(GamePlayer p)
	{
		player = p;
		target = Bonus.GetNearestTarget(p);
		yield return JobManager.instance.StartCoroutine(p.character.DoShotgun());
		if (target != null)
		{
			p.character.transform.LookAt(target.character.transform);
			yield return JobManager.instance.StartCoroutine(p.character.DoShotgunFire(1f));
			yield return JobManager.instance.StartCoroutine(p.character.DoShotgunReload());
			yield return JobManager.instance.StartCoroutine(p.character.DoShotgunFire(1f));
		}
		yield return JobManager.instance.StartCoroutine(p.character.DoShotgunHolster());
		player = null;
		target = null;
		Messenger.postMessage(GameMessageType.OnActionComplete);
	}

	/// <summary>
	/// Aims before a shot and after it.
	/// </summary>
	public static void PrepShot()
	{
		if (target != null) player.character.transform.LookAt(target.character.transform);
	}

	/// <summary>
	/// Called by the fire event of the shoot clip. A target that fell to the first shot is spared the
	/// second, as every weapon spares the fallen.
	/// </summary>
	public static IEnumerator ApplyShot()
	{
		if (target == null || target.health <= 0) yield break;
		Bonus.Hit(player, target, DAMAGE);
	}
}
