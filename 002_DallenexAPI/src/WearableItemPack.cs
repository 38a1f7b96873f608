using UnityEngine;

/// <summary>
/// The clothing of one monkey, as a content pack holds it: outfits, the items they are made of,
/// addons, and the textures the items paint with.
/// </summary>
public class WearableItemPack : MonoBehaviour
{
	public int characterId;
	public OutfitItem[] outfits = new OutfitItem[0];
	public WearableItem[] items = new WearableItem[0];
	public AddonItem[] addons = new AddonItem[0];
	public Texture2D[] textures = new Texture2D[0];
}
