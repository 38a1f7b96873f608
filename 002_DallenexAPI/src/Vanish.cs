using System.Collections;

/// <summary>
/// Hides the player: attacks cannot target it until it ends or the player is hit.
/// </summary>
public class Vanish : TurnBonus
{
	public static int TURNS = 3;
	static GamePlayer player;

	public Vanish(int turns) : base(turns)
	{
		type = BonusType.VANISH;
		nameCode = "Vanish";
	}

	public static void ApplyLocal(GamePlayer p)
	{
		JobManager.instance.StartCoroutine(Apply(p));
	}

	static IEnumerator Apply(GamePlayer p)
	{
		player = p;
		yield return JobManager.instance.StartCoroutine(p.character.DoVanish());
		player = null;
		Messenger.postMessage(GameMessageType.OnActionComplete);
	}

	/// <summary>
	/// Called by the Vanish clip's smoke event.
	/// </summary>
	public static void ShowEffect(BMonkey monkey)
	{
		if (player == null) return;
		player.AddBonus(new Vanish(TURNS));
		monkey.Hide();
	}
}
