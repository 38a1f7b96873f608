using System.Collections;

/// <summary>
/// The monkey's special move: bombs on every opponent within three tiles.
/// </summary>
public static class BananaBombs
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
		yield return JobManager.instance.StartCoroutine(p.character.DoBananaBombs());
		player = null;
		Messenger.postMessage(GameMessageType.OnActionComplete);
	}

	/// <summary>
	/// Called by the fire event of the clip.
	/// </summary>
	public static IEnumerator Activate()
	{
		if (player == null) yield break;
		foreach (GamePlayer target in Bonus.GetTargets(player, 3))
		{
			Bonus.Hit(player, target, DAMAGE);
		}
	}
}
