/// <summary>
/// Two cave views: MONKEYS at 0, the default, and ACHIEVEMENTS at 1.
/// </summary>
public enum CaveView
{
    MONKEYS,
    ACHIEVEMENTS
}
