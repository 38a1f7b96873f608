/// <summary>
/// Purchase contract combining JSON encoding and population with its product, raw receipt and
/// validation result.
/// </summary>
public interface StorePurchase : IJSONEncodable, IJSONEntity {
	StoreProduct product { get; }
	string rawReceipt { get; }

	string GenerateUniqueHash();
	bool isValid { get; }

	void SetReceiptValidationReponse(JSONWrapper json, bool forceSuccess);
}
