/// <summary>
/// Settings of one monkey from the settings list "monkeys": unlock prices, the customise notice,
/// the start xp and where its outfit bundle is downloaded when isNew.
/// </summary>
public class BMonkeySettings : IJSONEntity
{
	public int characterId;
	public int coinCost;
	public int gemCost;
	public string customiseMessage = string.Empty;
	public int customiseVersion;
	public bool isNew;
	public string url = string.Empty;
	public int version;
	public int xpStart;

	public void PopulateFromJSON(JSONWrapper json)
	{
		json.Get("characterId", ref characterId);
		json.Get("coinCost", ref coinCost);
		json.Get("gemCost", ref gemCost);
		json.Get("customiseMessage", ref customiseMessage);
		json.Get("customiseVersion", ref customiseVersion);
		json.Get("isNew", ref isNew);
		json.Get("url", ref url);
		json.Get("version", ref version);
		json.Get("xpStart", ref xpStart);
	}
}
