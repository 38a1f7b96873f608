using System;
using UnityEngine;

/// <summary>
/// One kind of tile bonus: its id (the BonusType value), texts, colours, icon offset on the tile
/// texture and how often it is dealt. Disabled bonuses are not dealt.
/// </summary>
[Serializable]
public class BonusInfo
{
	public int id;
	public BonusType type;
	public string title;
	public string description;
	public Color col1 = Color.white;
	public Color col2 = Color.white;
	public float tileOffsetX;
	public float tileOffsetY;
	public int frequency;
	public bool isEnabled = true;

	public void Enable()
	{
		isEnabled = true;
	}

	public void Disable()
	{
		isEnabled = false;
	}
}
