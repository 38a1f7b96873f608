/// <summary>
/// Heals the player who takes it.
/// </summary>
public static class Health
{
	public static int AMOUNT = 20;

	public static void ApplyLocal(GamePlayer p)
	{
		JobManager.instance.StartCoroutine(ExtraJump.Channel(p));
	}

	public static void ShowEffect(GamePlayer player)
	{
		player.AddHealth(AMOUNT);
	}
}
