/// <summary>
/// Open parameters for AlertChampsMenu. They hold the alert to report, the button texts passed to
/// Alerts.CloseAlert, and optional callbacks.
/// </summary>
public class AlertChampsMenuParams : Window2Params
{
    public string titleText;

    public string text;

    public string yesText;

    public string noText;

    public AlertDefinition alert;

    public AlertMenu.ClickAction yesFunc;

    public AlertMenu.ClickAction noFunc;
}
