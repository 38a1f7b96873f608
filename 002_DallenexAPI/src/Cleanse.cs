using System.Collections;

/// <summary>
/// Clears sleep and poison from the player who takes it.
/// </summary>
public static class Cleanse
{
	static GamePlayer player;

	public static void ApplyLocal(GamePlayer p)
	{
		JobManager.instance.StartCoroutine(Apply(p));
	}

	static IEnumerator Apply(GamePlayer p)
	{
		player = p;
		yield return JobManager.instance.StartCoroutine(p.character.DoCleanse());
		player = null;
		Messenger.postMessage(GameMessageType.OnActionComplete);
	}

	/// <summary>
	/// Called by the cleanse clip's event.
	/// </summary>
	public static void ShowEffect()
	{
		if (player == null) return;
		player.RemoveBonus(BonusType.SLEEP);
		player.RemoveBonus(BonusType.POISON);
	}
}
