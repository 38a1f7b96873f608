/// <summary>
/// Settings for the achievement info pop-up: the achievement shown and what to run when it closes.
/// </summary>
public class AchievementInfoMenuParams : Window2Params
{
	public Achievement achievement;
	public System.Action closeFunc;
}
