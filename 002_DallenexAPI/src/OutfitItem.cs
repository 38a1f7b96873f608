using System;

/// <summary>
/// A whole outfit sold as one item: the ids of its clothing and of its addons.
/// </summary>
[Serializable]
public class OutfitItem : CustomisableItem
{
	public int[] clothingItems = new int[0];
	public int[] addonItems = new int[0];
}
