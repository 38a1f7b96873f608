/// <summary>
/// Holds a daily bonus type, an integer amount and an isFirst flag.
/// </summary>
public class AlertDailyBonusMenuParams : Window2Params
{
	public DailyBonusType type;
	public bool isFirst;
	public int amount;
}
