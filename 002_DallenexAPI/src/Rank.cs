using UnityEngine;

/// <summary>
/// A player rank from the settings list "rankLevels", reached at requiredScore rating. The
/// static colours tint the rank badges of the three rank tiers.
/// </summary>
public class Rank : IJSONEntity
{
	public static Color rank1Col1 = new Color(0.8f, 0.5f, 0.2f);
	public static Color rank1Col2 = new Color(0.5f, 0.3f, 0.1f);
	public static Color rank2Col1 = new Color(0.85f, 0.85f, 0.9f);
	public static Color rank2Col2 = new Color(0.5f, 0.5f, 0.55f);
	public static Color rank3Col1 = new Color(1f, 0.85f, 0.2f);
	public static Color rank3Col2 = new Color(0.7f, 0.5f, 0f);

	public int id;
	public string name = string.Empty;
	public int requiredScore;
	public bool isFinalRank;

	public void PopulateFromJSON(JSONWrapper json)
	{
		json.Get("id", ref id);
		json.Get("name", ref name);
		json.Get("requiredScore", ref requiredScore);
	}
}
