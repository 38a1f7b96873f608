using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the bonuses a player holds; the colours are those of the bonus messages. The static
/// helpers pick the targets of an attack and deal its damage.
/// </summary>
public class Bonus
{
	public static Color LIGHT_BLUE = new Color(0.5f, 0.8f, 1f);
	public static Color DARK_BLUE = new Color(0f, 0.2f, 0.6f);
	public static Color GREY = new Color(0.6f, 0.6f, 0.6f);

	/// <summary>
	/// Living, visible players other than p within range tiles of it (range -1: anywhere).
	/// </summary>
	public static List<GamePlayer> GetTargets(GamePlayer p, int range)
	{
		List<GamePlayer> targets = new List<GamePlayer>();
		foreach (GamePlayer other in GameScene.GetInstance().playerManager.playerList)
		{
			if (other == p || other.health <= 0 || other.HasBonus(BonusType.VANISH)) continue;
			if (range < 0 || (Mathf.Abs(other.x - p.x) <= range && Mathf.Abs(other.y - p.y) <= range)) targets.Add(other);
		}
		return targets;
	}

	/// <summary>
	/// The closest target of p, or null.
	/// </summary>
	public static GamePlayer GetNearestTarget(GamePlayer p)
	{
		GamePlayer nearest = null;
		int best = int.MaxValue;
		foreach (GamePlayer other in GetTargets(p, -1))
		{
			int dist = System.Math.Max(Mathf.Abs(other.x - p.x), Mathf.Abs(other.y - p.y));
			if (dist < best)
			{
				best = dist;
				nearest = other;
			}
		}
		return nearest;
	}

	/// <summary>
	/// Damage times the attacker's multiplier; a valid shield blocks it.
	/// </summary>
	public static void Hit(GamePlayer attacker, GamePlayer target, int damage)
	{
		if (target.HasValidShield())
		{
			target.ShowBlock();
			return;
		}
		target.RemoveHealth(damage * attacker.GetDamageMultiplier(), attacker.playerId);
		JobManager.instance.StartCoroutine(target.character.Knockback(true, attacker.character.transform, true));
	}
}
