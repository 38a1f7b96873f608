// Stand-in for the Tapjoy offer-wall service: no offers to show and no currency earned; calls are logged.
using UnityEngine;

public static class TapjoyHandler
{
	public delegate void CurrencyEarned(string currencyID, int amount);

	/// <summary>Raised when the service credits currency; it never does here.</summary>
	public static event CurrencyEarned onCurrencyEarnedEvent;

	public static void ActionComplete(string actionId)
	{
		Debug.Log("[Tapjoy] action complete: " + actionId);
	}

	public static void ShowOffersWithCurrencyID(string currencyId, bool enableCurrencySelector)
	{
		Debug.Log("[Tapjoy] no offers to show for currency " + currencyId);
	}

	public static void TriggerInitialCheck()
	{
		Debug.Log("[Tapjoy] check for earned currency: none");
	}
}
