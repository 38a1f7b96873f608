using System.Collections;

/// <summary>
/// Blocks every hit while it lasts (not while asleep).
/// </summary>
public class Shield : TurnBonus
{
	public static int TURNS = 3;

	public Shield(int turns) : base(turns)
	{
		type = BonusType.SHIELD;
		nameCode = "Shield";
	}

	public static void ApplyLocal(GamePlayer p)
	{
		JobManager.instance.StartCoroutine(Apply(p, TURNS));
	}

	static IEnumerator Apply(GamePlayer p, int turns)
	{
		yield return JobManager.instance.StartCoroutine(p.character.GainShield());
		p.AddBonus(new Shield(turns));
		Messenger.postMessage(GameMessageType.OnActionComplete);
	}
}
