/// <summary>
/// Window manager states; IDLE is zero, so a default value reads as idle.
/// </summary>
public enum WindowManagerState
{
	IDLE,
	LOADING,
	CLOSING,
	OPENING,
	EMPTY,
	PREPPING
}
