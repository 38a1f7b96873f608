/// <summary>
/// Direction changes, with NONE at zero, so a default value means none.
/// </summary>
public enum DirectionChange
{
    NONE,
    UP,
    DOWN,
    LEFT,
    RIGHT
}
