using System.Globalization;

public static class IntExtensions
{
	/// <summary>
	/// The number with commas between each group of three digits, e.g. 1234567 gives "1,234,567".
	/// </summary>
	public static string ThousandSeperate(this int value)
	{
		return value.ToString("#,0", CultureInfo.InvariantCulture);
	}
}
