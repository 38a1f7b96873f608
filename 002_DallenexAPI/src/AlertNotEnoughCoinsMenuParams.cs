/// <summary>
/// Holds only the callback to run on an ok click.
/// </summary>
public class AlertNotEnoughCoinsMenuParams : Window2Params
{
	public AlertMenu.ClickAction okFunc;       // ok click
}
