/// <summary>
/// Button sets for an alert menu: OK alone, or YESNO.
/// </summary>
public enum AlertMenuButtonConfig
{
    OK, YESNO
}
