using System.Collections;
using UnityEngine;

/// <summary>
/// A dart that poisons the nearest opponent: it loses DAMAGE health each turn while it lasts.
/// </summary>
public class Poison : TurnBonus
{
	public static int TURNS = 3;
	public static int DAMAGE = 5;
	static GamePlayer player;
	static GamePlayer target;

	public int damage;
	public int playerId;
	public GameObject effect;

	public Poison(int turns, int damage, int playerId, GameObject effect) : base(turns)
	{
		type = BonusType.POISON;
		nameCode = "Poison";
		this.damage = damage;
		this.playerId = playerId;
		this.effect = effect;
	}

	public static void ApplyLocal(GamePlayer p)
	{
		JobManager.instance.StartCoroutine(Apply(p));
	}

	static IEnumerator Apply(GamePlayer p)
	{
		player = p;
		target = Bonus.GetNearestTarget(p);
		if (target != null)
		{
			yield return JobManager.instance.StartCoroutine(p.character.BlowDart(target));
		}
		player = null;
		target = null;
		Messenger.postMessage(GameMessageType.OnActionComplete);
	}

	/// <summary>
	/// The target looks at the blowpipe being made.
	/// </summary>
	public static void DoTargetReaction()
	{
		if (target != null) target.character.ChangeExpression(EyeType.AFRAID, MouthType.WORRY);
	}

	/// <summary>
	/// Flies the dart to the target, then poisons it.
	/// </summary>
	public static IEnumerator BlowDart(GameObject dart)
	{
		if (target == null) yield break;
		GamePlayer attacker = player;
		GamePlayer victim = target;
		iTween.MoveTo(dart, iTween.Hash("time", 0.3f, "position", victim.character.head.position, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.3f);
		Object.Destroy(dart);
		if (victim.HasValidShield())
		{
			victim.ShowBlock();
			yield break;
		}
		GameObject poisonEffect = BonusManager.GetInstance().poisonEffect;
		GameObject instance = Object.Instantiate(poisonEffect) as GameObject;
		instance.transform.parent = victim.character.head;
		instance.transform.localPosition = Vector3.zero;
		victim.AddBonus(new Poison(TURNS, DAMAGE, attacker.playerId, instance));
	}

	/// <summary>
	/// The turn's poison damage, dealt once a turn.
	/// </summary>
	public static void Tick(GamePlayer p)
	{
		Poison poison = p.GetBonus(BonusType.POISON) as Poison;
		if (poison == null || p.isCheckedPoison) return;
		p.isCheckedPoison = true;
		p.RemoveHealth(poison.damage, poison.playerId);
	}

	public static void RemoveEffect(Poison bonus)
	{
		if (bonus.effect != null) Object.Destroy(bonus.effect);
	}
}
