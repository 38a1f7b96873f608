/// <summary>
/// Eye expression kinds with implicit ordinals 0 to 15 in declaration order.
/// </summary>
public enum EyeType
{
    CLOSED,
    DEFAULT,
    ANGRY_THIN,
    CONFUSED,
    DEFAULT_DIM,
    BRUISED,
    TBC3,
    TBC4,
    SCRUNCH,
	NORMAL,
    AFRAID,
    SURPRISE,
    LOOK_UP,
    LOOK_RIGHT,
    LOOK_LEFT,
    LOOK_DOWN
}
