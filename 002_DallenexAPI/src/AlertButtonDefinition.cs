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
		JSONWrapper a = null;
		if (json.Get("action", ref a))
		{
			action = new RemoteAction { type = a.GetString("type", string.Empty), payload = a.GetString("payload", string.Empty) };
		}
	}
}
