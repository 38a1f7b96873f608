/// <summary>
/// Daily bonus record whose type is a string, plus a COINS/GEMS/ENERGY enum.
/// </summary>
public struct DailyBonus
{
    public string type;
    public int seqDays;
    public int amount;
    public bool isFirst;
}

public enum DailyBonusType
{
	COINS,
	GEMS,
	ENERGY
}
