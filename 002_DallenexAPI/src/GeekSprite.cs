using UnityEngine;

/// <summary>
/// A sprite drawn from a named sprite manager, with a tint and corner colours. SwapSprite shows
/// another sprite; UpdateColors applies a changed config.
/// </summary>
public class GeekSprite : MonoBehaviour
{
	public GeekSpriteConfig config = new GeekSpriteConfig();
	public GeekSpriteReference sprite;

	// The colours the corners are drawn with: each corner colour tinted by config.color.
	[HideInInspector]
	public Color[] cornerColors = new Color[4];

	public void SwapSprite(GeekSpriteReference reference)
	{
		sprite = reference;
	}

	public void UpdateColors()
	{
		for (int i = 0; i < cornerColors.Length && i < config.colors.Length; i++)
		{
			Color c = config.colors[i];
			cornerColors[i] = new Color(c.r * config.color.r, c.g * config.color.g, c.b * config.color.b, c.a * config.color.a);
		}
	}
}
