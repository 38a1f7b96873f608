using System;

/// <summary>
/// One way to pay for an item: coins or gems (val is the amount), or an achievement (val is its
/// index in the achievement list).
/// </summary>
[Serializable]
public class ItemCost
{
	public ItemCostType type;
	public int val;
}
