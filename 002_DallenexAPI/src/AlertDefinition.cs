using System.Collections.Generic;

/// <summary>
/// A server alert: the handler that shows it, its title, body and buttons, and how many times it
/// may be shown (maxCount, default the setting defaultAlertMaxCount).
/// </summary>
public class AlertDefinition : IJSONEntity
{
	public string id = string.Empty;
	public string handler = string.Empty;
	public string title = string.Empty;
	public string body = string.Empty;
	public List<AlertButtonDefinition> buttons = new List<AlertButtonDefinition>();
	public int maxCount;

	public void PopulateFromJSON(JSONWrapper json)
	{
		json.Get("id", ref id);
		json.Get("handler", ref handler);
		json.Get("title", ref title);
		json.Get("body", ref body);
		// Tokens such as [Coins] give the player's values as they are when the alert is read.
		title = ReflectiveStrings.GetValue(title);
		body = ReflectiveStrings.GetValue(body);
		json.Get<AlertButtonDefinition>("buttons", ref buttons);
		maxCount = json.GetInt("maxCount", GameSettings.instance.definition.defaultAlertMaxCount);
	}
}
