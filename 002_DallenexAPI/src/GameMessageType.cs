/// <summary>
/// Enumerates seven message kinds, numbered in declaration order from OnAnimComplete as 0 to
/// OnLicenseUpdated as 6.
/// </summary>
public enum GameMessageType{
    OnAnimComplete,
    OnActionComplete,
    OnBonusUpdated,
    OnScoreboardPlayerUpdated,
    OnGamePaused,
    OnGameResumed,
    OnLicenseUpdated
}
