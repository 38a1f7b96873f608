using System;
using UnityEngine;

/// <summary>
/// How a GeekSprite is drawn: a tint and the colours of its four corners.
/// </summary>
[Serializable]
public class GeekSpriteConfig
{
	public Color color = Color.white;
	public Color[] colors = new Color[4] { Color.white, Color.white, Color.white, Color.white };
}
