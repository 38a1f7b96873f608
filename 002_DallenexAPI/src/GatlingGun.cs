using System.Collections;

/// <summary>
/// The chimp's special move: fire on every opponent on the board.
/// </summary>
public static class GatlingGun
{
	public static int DAMAGE = 12;
	static GamePlayer player;

	public static void ApplyLocal(GamePlayer p)
	{
		JobManager.instance.StartCoroutine(Apply(p));
	}

	static IEnumerator Apply(GamePlayer p)
	{
		player = p;
		yield return JobManager.instance.StartCoroutine(p.character.DoGatlingGun());
		player = null;
		Messenger.postMessage(GameMessageType.OnActionComplete);
	}

	/// <summary>
	/// Called by the fire event of the clip.
	/// </summary>
	public static IEnumerator Activate()
	{
		if (player == null) yield break;
		foreach (GamePlayer target in Bonus.GetTargets(player, -1))
		{
			Bonus.Hit(player, target, DAMAGE);
		}
	}
}
