/// <summary>
/// Server game modes, TOURNAMENT at zero as the default, or CUSTOM.
/// </summary>
public enum GameServerMode
{
    TOURNAMENT,
	CUSTOM
}
