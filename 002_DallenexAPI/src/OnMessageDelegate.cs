/// <summary>
/// Void callback delegates that take zero, one or two typed arguments.
/// </summary>
public delegate void OnMessageDelegate();
public delegate void OnMessageDelegate<T>(T arg1);
public delegate void OnMessageDelegate<T, U>(T arg1, U arg2);
