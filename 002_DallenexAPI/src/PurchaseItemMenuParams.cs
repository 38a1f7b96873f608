/// <summary>
/// Window params that carry one CustomisableItem to the window opened with them.
/// </summary>
public class PurchaseItemMenuParams : Window2Params { 
	public CustomisableItem item;
}
