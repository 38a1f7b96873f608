/// <summary>
/// Lists two local game modes; by declaration order CHALLENGE has value 0 and SURVIVAL has value 1.
/// </summary>
public enum GameLocalMode{
        CHALLENGE,
        SURVIVAL
}
