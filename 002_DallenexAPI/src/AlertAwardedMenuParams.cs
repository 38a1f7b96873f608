/// <summary>
/// Holds an ok-click callback, a daily bonus type and a reward amount.
/// </summary>
public class AlertAwardedMenuParams : Window2Params
{
	public AlertMenu.ClickAction okFunc;       // ok click
	public DailyBonusType type;
	public int rewardAmount;

}
