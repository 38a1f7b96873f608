/// <summary>
/// Holds yes and no click callbacks and an integer purchase amount.
/// </summary>
public class AlertNotEnoughGemsMenuParams : Window2Params
{
	public AlertMenu.ClickAction yesFunc;
	public AlertMenu.ClickAction noFunc;
	public int purchaseAmount;
}
