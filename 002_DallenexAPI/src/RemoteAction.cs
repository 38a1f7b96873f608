/// <summary>
/// Something the server asks the game to do: type "coins", "gems" or "energy" with the amount
/// as payload, "review", "internal" with a product name, or a type and URL from the settings.
/// </summary>
public class RemoteAction
{
	public string type;
	public string payload;
}
