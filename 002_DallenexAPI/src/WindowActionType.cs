/// <summary>
/// Window action kinds: OPEN at zero as the default, or CLOSE.
/// </summary>
public enum WindowActionType
{
	OPEN,
	CLOSE
}
