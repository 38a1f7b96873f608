/// <summary>
/// Store product kinds: NONCONSUMABLE at zero, CONSUMABLE or SUBSCRIPTION.
/// </summary>
public enum StoreProductType {
	NONCONSUMABLE,
	CONSUMABLE,
	SUBSCRIPTION
}
