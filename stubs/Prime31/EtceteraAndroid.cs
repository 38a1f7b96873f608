// Stand-in for Prime31's Etcetera plug-in (web view): the call is logged.
using UnityEngine;

public class EtceteraAndroid
{
	public static void showWebView(string url)
	{
		Debug.Log("[Etcetera] web view: " + url);
	}
}
