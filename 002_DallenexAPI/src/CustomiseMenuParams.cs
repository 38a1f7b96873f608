/// <summary>
/// Window2Params subclass whose only setting is the isRefresh flag.
/// </summary>
public class CustomiseMenuParams : Window2Params
{
	public bool isRefresh;
}
