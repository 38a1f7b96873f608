/// <summary>
/// Log entry pairing a message string with a float time value.
/// </summary>
public struct DebugLog
{
    public string message;
    public float time;
}
