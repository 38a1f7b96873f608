using System;

/// <summary>
/// The server's clock, kept as an offset from the local one that each server answer refreshes.
/// </summary>
public static class NTPDate
{
	private static long offset;

	public static MongoDate Now
	{
		get { return new MongoDate(MongoDate.NowUTC.sec + offset); }
	}

	/// <summary>The server's time is taken as of half way through the request.</summary>
	public static void Refresh(MongoDate requestStartTime, MongoDate serverTime)
	{
		long now = MongoDate.NowUTC.sec;
		offset = serverTime.sec - (requestStartTime.sec + now) / 2;
	}
}
