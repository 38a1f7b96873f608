/// <summary>
/// Item, prompt text and cost for a confirmation, with separate yes and no callbacks.
/// </summary>
public class ConfirmPurchaseMenuParams : Window2Params
{
	public CustomisableItem 				item;
	public string 							text;
	public ItemCost							cost;
	public ConfirmPurchaseMenu.ConfirmPurchaseAction yesFunc;
	public AlertMenu.ClickAction			noFunc;
}
