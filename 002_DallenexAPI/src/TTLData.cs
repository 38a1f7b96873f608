using System;

/// <summary>
/// A cached value with a time to live, counted from when it was made.
/// </summary>
public class TTLData<T>
{
	public T data;
	private readonly DateTime expiresAt;

	public TTLData(T data, double ttlSeconds)
	{
		this.data = data;
		expiresAt = DateTime.UtcNow.AddSeconds(ttlSeconds);
	}

	public bool expired
	{
		get { return DateTime.UtcNow >= expiresAt; }
	}
}
