/// <summary>
/// Optional callbacks for AlertNoVideosAvailableMenu. yesFunc replaces the default jump to the
/// energy menu, and noFunc runs after the window closes.
/// </summary>
public class AlertNoVideosAvailableMenuParams : Window2Params
{
    public AlertMenu.ClickAction yesFunc;

    public AlertMenu.ClickAction noFunc;
}
