/// <summary>
/// Bonus kinds numbered 0 to 16, plus MACE_PRE at 110 and POISON_PRE at 160.
/// </summary>
public enum BonusType
{
    EMPTY,
    SHOCKWAVE,
    CLEANSE,
    VANISH,
    BERSERKER,
    SHIELD,
    HEALTH,
    MINE,
    SHOTGUN,
    VOIDED,
    METEOR,
    MACE,
    MACE_PRE=110,
    LIGHTNING=12,
    EXTRA_JUMP,
    SLEEP,
    SPECIAL,
    POISON,
    POISON_PRE=160
}
