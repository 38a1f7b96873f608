using System;

/// <summary>
/// A server time as whole seconds since the Unix epoch, read and written as {"sec": n}.
/// </summary>
public class MongoDate : IJSONEntity, IJSONEncodable
{
	public long sec;

	public MongoDate() {}

	public MongoDate(long sec)
	{
		this.sec = sec;
	}

	public static MongoDate NowUTC
	{
		get { return new MongoDate(DateTimeOffset.UtcNow.ToUnixTimeSeconds()); }
	}

	public static MongoDate operator -(MongoDate a, MongoDate b)
	{
		return new MongoDate(a.sec - b.sec);
	}

	public void PopulateFromJSON(JSONWrapper json)
	{
		sec = json.GetLong("sec", 0);
	}

	public string ConvertToJSON()
	{
		JSONWrapper json = new JSONWrapper();
		json.Put("sec", sec);
		return json.ToString();
	}
}
