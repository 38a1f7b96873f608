/// <summary>
/// Cost kinds for an item: COINS, GEMS or an ACHIEVEMENT, COINS by default.
/// </summary>
public enum ItemCostType {
    COINS,
	GEMS,
	ACHIEVEMENT
}
