/// <summary>
/// Whether the trophies in the Cave can be touched; the achievements view turns it on while it
/// shows them.
/// </summary>
public static class AchievementTrophy
{
	public static bool isAvailable;
}
