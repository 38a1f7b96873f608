/// <summary>
/// Tile side display states, DEFAULT at zero through SELECTABLE_PRIMED_HIGH at nine.
/// </summary>
public enum TileSideType
{
    DEFAULT,
    RED,
    SELECTABLE,
    SELECTED,
    FLASH_1,
    FLASH_2,
    CHAOS,
    CLEAR,
    SELECTABLE_PRIMED,
    SELECTABLE_PRIMED_HIGH
}
