using System.Collections.Generic;

/// <summary>
/// A remote change to one wardrobe item, from the settings list "itemCosts": its prices
/// ("costs": [{"type":"COINS","val":100}]), expiration (0 keeps the item's own) and order weight.
/// </summary>
public class OverrideItemCost : IJSONEntity
{
	public int itemId;
	public ItemCost[] costs = new ItemCost[0];
	public int expiration;
	public int weight;

	public void PopulateFromJSON(JSONWrapper json)
	{
		json.Get("itemId", ref itemId);
		json.Get("expiration", ref expiration);
		json.Get("weight", ref weight);
		List<JSONWrapper> list = new List<JSONWrapper>();
		if (json.Get("costs", ref list))
		{
			costs = new ItemCost[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				costs[i] = new ItemCost();
				costs[i].type = list[i].GetEnum("type", ItemCostType.COINS);
				costs[i].val = list[i].GetInt("val", 0);
			}
		}
	}
}
