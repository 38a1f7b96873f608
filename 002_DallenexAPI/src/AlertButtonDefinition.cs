/// <summary>
/// A button of a server alert: its text and, optionally, the remote action run when it is chosen
/// ("action": {"type": "coins", "payload": "100"}).
/// </summary>
public class AlertButtonDefinition : IJSONEntity
{
	public string text = string.Empty;
	public RemoteAction action;

	public void PopulateFromJSON(JSONWrapper json)
	{
		json.Get("text", ref text);
		text = ReflectiveStrings.GetValue(text);
		JSONWrapper actionJson = null;
		if (json.Get("action", ref actionJson))
		{
			action = new RemoteAction { type = actionJson.GetString("type", string.Empty), payload = actionJson.GetString("payload", string.Empty) };
		}
	}
}
