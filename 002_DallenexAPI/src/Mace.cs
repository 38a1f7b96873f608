using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A mace held for some turns: each turn its holder strikes the players next to it.
/// </summary>
public class Mace : TurnBonus
{
	public static int TURNS = 3;
	public static int DAMAGE = 15;
	static GamePlayer player;

	public int damage;

	public Mace(int turns, int damage) : base(turns)
	{
		type = BonusType.MACE;
		nameCode = "Mace";
		this.damage = damage;
	}

	public static void ApplyLocal(GamePlayer p)
	{
		JobManager.instance.StartCoroutine(Apply(p));
	}

	static IEnumerator Apply(GamePlayer p)
	{
		yield return JobManager.instance.StartCoroutine(p.character.DoMace(p.HasBonus(BonusType.MACE)));
		p.AddBonus(new Mace(TURNS, DAMAGE));
		Messenger.postMessage(GameMessageType.OnActionComplete);
	}

	/// <summary>
	/// The holder's swing at its neighbours; returns at once when there is nobody next to it.
	/// </summary>
	public static IEnumerator Strike(GamePlayer p)
	{
		p.isCheckedMace = true;
		if (Bonus.GetTargets(p, 1).Count == 0) yield break;
		player = p;
		yield return JobManager.instance.StartCoroutine(p.character.UnsheathMace());
		yield return JobManager.instance.StartCoroutine(p.character.UseMace());
		yield return JobManager.instance.StartCoroutine(p.character.SheathMace());
		player = null;
	}

	/// <summary>
	/// Called by the mace clip's impact event.
	/// </summary>
	public static IEnumerator ApplyImpact()
	{
		if (player == null) yield break;
		Mace mace = player.GetBonus(BonusType.MACE) as Mace;
		foreach (GamePlayer target in Bonus.GetTargets(player, 1))
		{
			Bonus.Hit(player, target, mace.damage);
		}
	}
}
