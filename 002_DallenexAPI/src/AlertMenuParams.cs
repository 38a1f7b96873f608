/// <summary>
/// Bundles title, body and button texts, an alert definition, a button config and separate yes, no
/// and ok click callbacks.
/// </summary>
public class AlertMenuParams : Window2Params
{
	public string	titleText;
	public string	text;
	public string	yesText;
	public string	noText;
	public string	okText;

	public AlertDefinition alert;

	public AlertMenuButtonConfig buttonConfig;

	public AlertMenu.ClickAction yesFunc;      // yes click
	public AlertMenu.ClickAction noFunc;       // no click
	public AlertMenu.ClickAction okFunc;       // ok click
}
