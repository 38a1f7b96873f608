/// <summary>
/// Holds the callbacks for yes and no clicks, nothing else.
/// </summary>
public class AlertNotEnoughEnergyMenuParams : Window2Params
{
	public AlertMenu.ClickAction yesFunc;
	public AlertMenu.ClickAction noFunc;
}
