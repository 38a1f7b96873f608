using System;
using UnityEngine;

/// <summary>
/// A piece of clothing painted onto the monkey's skin: its texture goes at coords, heavier items
/// over lighter ones. Each slot (type) holds one item at a time.
/// </summary>
[Serializable]
public class WearableItem : CustomisableItem
{
	public ItemType type;
	public Color colour;
	public Vector2 coords;
	public bool isHideEyes;
	public bool isHideMouth;
	public bool isTextureLo;
	public string textureName;
	public int weight;
}
