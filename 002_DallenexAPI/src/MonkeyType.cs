/// <summary>
/// Monkey kinds, from MONKEY at 0 through GORILLA at 4.
/// </summary>
public enum MonkeyType
{
    MONKEY,
    CHIMP,
    BABOON,
    ORANGUTAN,
    GORILLA
}
