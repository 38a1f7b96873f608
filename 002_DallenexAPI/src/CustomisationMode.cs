/// <summary>
/// Customisation modes, CLOTHING at 0 as the default and ANIMATIONS at 1.
/// </summary>
public enum CustomisationMode
{
    CLOTHING,
    ANIMATIONS
}
