using UnityEngine;

/// <summary>
/// A buy button of the item purchase window: the price it shows in coins or gems, and whether the
/// player can pay it.
/// </summary>
[RequireComponent(typeof(InputElement))]
public class BuyButton : MonoBehaviour {
	public UICurrencyText coinsLabel;
	public UICurrencyText gemsLabel;
	public ItemCost cost;
	public bool isValidPurchase;

	public InputElement inputElement {
		get { return GetComponent<InputElement>(); }
	}
}
