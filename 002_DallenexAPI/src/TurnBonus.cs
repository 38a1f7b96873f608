/// <summary>
/// A bonus that lasts for a number of turns; GamePlayer keeps one per BonusType.
/// </summary>
public class TurnBonus : Bonus
{
	public BonusType type;
	public string nameCode;
	public int turnsLeft;
	public bool isValidAutoDecrement = true;

	public TurnBonus(int turns)
	{
		turnsLeft = turns;
	}

	public void AddTurns(int turns)
	{
		turnsLeft += turns;
	}

	public void DecrementTurn()
	{
		turnsLeft--;
	}

	public int GetTurnsLeft()
	{
		return turnsLeft;
	}
}
