using System;

/// <summary>
/// Something a monkey can be given: an outfit, a piece of clothing, an addon or a victory dance.
/// An item with a cost stays locked until it is bought or its achievement is done.
/// </summary>
[Serializable]
public class CustomisableItem
{
	public int id;
	public string name;
	public string description;
	public ItemCost[] costs = new ItemCost[0];
	/// <summary>
	/// A Unix time in seconds when the offer ends, 0 for none, or a status code below zero (see
	/// CustomisableItemDisplay).
	/// </summary>
	public int expiration;
	public int orderWeight;
	public bool isLocked;
	/// <summary>The monkey (MonkeyType) whose pack holds the item; set by the wardrobe.</summary>
	public int characterId;
}
