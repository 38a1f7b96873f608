using System.Collections;

/// <summary>
/// Adds to the player's move range while it lasts.
/// </summary>
public class ExtraJump : TurnBonus
{
	public static int TURNS = 3;
	public static int EXTRA_RANGE = 1;

	public int extraRange;

	public ExtraJump(int turns, int range) : base(turns)
	{
		type = BonusType.EXTRA_JUMP;
		nameCode = "ExtraJump";
		extraRange = range;
	}

	public static void ApplyLocal(GamePlayer p)
	{
		JobManager.instance.StartCoroutine(Channel(p));
	}

	/// <summary>
	/// The channel clip of HEALTH and EXTRA_JUMP: its start event applies the bonus.
	/// </summary>
	public static IEnumerator Channel(GamePlayer p)
	{
		yield return JobManager.instance.StartCoroutine(p.character.Channel());
		Messenger.postMessage(GameMessageType.OnActionComplete);
	}

	public static void ShowEffect(GamePlayer player)
	{
		player.AddBonus(new ExtraJump(TURNS, EXTRA_RANGE));
	}
}
