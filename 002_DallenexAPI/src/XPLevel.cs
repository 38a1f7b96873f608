/// <summary>
/// One monkey level from the settings list "xpLevels": the xp needed to reach it.
/// </summary>
public class XPLevel : IJSONEntity
{
	public int xpRequired;

	public void PopulateFromJSON(JSONWrapper json)
	{
		json.Get("xpRequired", ref xpRequired);
	}
}
