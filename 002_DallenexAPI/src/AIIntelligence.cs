/// <summary>
/// Values are implicit, 0 to 4, so reordering changes any stored or compared number.
/// </summary>
public enum AIIntelligence
{
    EASY, MEDIUM, HARD, TRAINING, RANDOM
}
