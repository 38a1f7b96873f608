/// <summary>
/// Names a sprite: the sprite manager (collection) that holds it and its name there.
/// </summary>
public class GeekSpriteReference
{
	public string managerName;
	public string spriteName;

	public GeekSpriteReference(string managerName, string spriteName)
	{
		this.managerName = managerName;
		this.spriteName = spriteName;
	}
}
