/// <summary>
/// Match modes LOCAL, SERVER or TRAINING, numbered 0 to 2, LOCAL by default.
/// </summary>
public enum GameMode
{
    LOCAL,
    SERVER,
    TRAINING
}
