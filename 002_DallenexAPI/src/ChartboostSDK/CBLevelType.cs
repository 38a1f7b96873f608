/*
 * Level kinds numbered explicitly 1 to 5, so no member equals default zero.
 */
namespace ChartboostSDK
{
    /// <summary>
    /// Level types possible
    /// </summary>
    public enum CBLevelType
    {
        HIGHEST_LEVEL_REACHED = 1,
        CURRENT_AREA = 2,
        CHARACTER_LEVEL = 3,
        OTHER_SEQUENTIAL = 4,
        OTHER_NONSEQUENTIAL = 5
    }
}
