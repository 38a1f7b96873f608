/// <summary>
/// A board step or position: x is the column, y the row.
/// </summary>
public class Move
{
	public int x;
	public int y;

	public Move(int x, int y)
	{
		this.x = x;
		this.y = y;
	}

	/// <summary>
	/// A new instance each read, so a player's move can be changed without touching another's.
	/// </summary>
	public static Move zero
	{
		get { return new Move(0, 0); }
	}
}
