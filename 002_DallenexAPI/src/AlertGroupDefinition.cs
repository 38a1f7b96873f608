using System.Collections.Generic;

/// <summary>
/// The alerts that may show at one place of the game (e.g. "MainMenu"), from the settings list
/// "alerts". One of them shows once the place has been reached impressions times (default the
/// setting defaultImpressionAlertCount).
/// </summary>
public class AlertGroupDefinition : IJSONEntity
{
	public string name = string.Empty;
	public int impressions;
	public List<AlertDefinition> alerts = new List<AlertDefinition>();

	public void PopulateFromJSON(JSONWrapper json)
	{
		json.Get("name", ref name);
		impressions = json.GetInt("impressions", GameSettings.instance.definition.defaultImpressionAlertCount);
		json.Get<AlertDefinition>("alerts", ref alerts);
	}
}
