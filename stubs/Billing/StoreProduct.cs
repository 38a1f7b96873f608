// Stand-in for the billing service's product: an id and type the game registers, and the store's price text (none here).
using System;

public class StoreProduct
{
	public string id;
	public StoreProductType type;
	public string formattedPrice = String.Empty;

	public StoreProduct(string id, StoreProductType type)
	{
		this.id = id;
		this.type = type;
	}
}
