/// <summary>
/// Game states declared in order from LOADING at 0 to QUIT at 4.
/// </summary>
public enum GameState
{
    LOADING,
    INTRO,
    PLAY,
    COMPLETE,
    QUIT
}
