/// <summary>
/// Mouth expression kinds, implicitly numbered 0 to 15 in declaration order.
/// </summary>
public enum MouthType
{
    FEAR,
    WIDE,
    SAD,
    GRITTED,
    SMILE,
    WRY,
    TONGUE1,
	TONGUE2,
    DEFAULT,
    OH,
    V_SAD,
    LAUGH,
    GRIN,
    WORRY,
    TBC1,
    TBC2
}
