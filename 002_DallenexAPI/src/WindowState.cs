/// <summary>
/// Window states, from INACTIVE at zero through OPEN to CLOSED at six.
/// </summary>
public enum WindowState
{
	INACTIVE,
	LOADING,
	LOADED,
	OPENING,
	OPEN,
	CLOSING,
	CLOSED
}
