/// <summary>
/// The coins a single player challenge pays, one entry per difficulty in the settings list
/// "singleRewards".
/// </summary>
public class SingleReward : IJSONEntity
{
	public int amount1;

	public void PopulateFromJSON(JSONWrapper json)
	{
		json.Get("amount1", ref amount1);
	}
}
