/// <summary>
/// The bonus for one day of a run of daily visits, from the settings list "dailyBonuses":
/// type "coins", "gems" or "energy" and the amount.
/// </summary>
public class DailyBonusDef : IJSONEntity
{
	public string type = string.Empty;
	public int amount;

	public void PopulateFromJSON(JSONWrapper json)
	{
		json.Get("type", ref type);
		json.Get("amount", ref amount);
	}
}
