/// <summary>
/// Settings for the achievement toast: the achievement just completed.
/// </summary>
public class AchievementAlertMenuParams : Window2Params
{
	public Achievement achievement;
}
