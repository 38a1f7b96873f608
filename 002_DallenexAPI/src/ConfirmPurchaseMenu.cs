/*
 * Asks the player to confirm buying an item at an ItemCost. It shows the body text and only the
 * price label for the cost's currency. Rawplot events are tracked on open ("ConfirmPurchase") and
 * on each answer ("ConfirmPurchase_Yes", "ConfirmPurchase_No"). Each event is sent only if the
 * game settings definition has an entry for its key. Yes passes the cost to yesFunc, which matches
 * the ConfirmPurchaseAction signature, and No calls noFunc; both are null-checked.
 */
using UnityEngine;
using System.Collections;
using P31;

public class ConfirmPurchaseMenu : Window2 {

	public InputElement yesButton;
	public InputElement noButton;

	public tk2dTextMesh bodyText;
	public UICurrencyText coinsLabel;
	public UICurrencyText gemsLabel;

	ConfirmPurchaseMenuParams param;
    public MenuSelector menuSelector;

    protected override void Enable()
    {
		yesButton.inputAction += OnInputAction;
		noButton.inputAction += OnInputAction;

        menuSelector.onSelectMenuItem += OnSelectMenuItem;
    }
	
	protected override void Disable()
	{
		yesButton.inputAction -= OnInputAction;
		noButton.inputAction -= OnInputAction;

        menuSelector.onSelectMenuItem -= OnSelectMenuItem;
    }


    void OnSelectMenuItem(string itemId)
    {
        switch (itemId)
        {
            case "Yes":
                SelectYes();
                break;
            case "No":
                SelectNo();
                break;
        }
    }
	
	void SelectYes()
	{
        CloseSelf();

		// GetRawplotItem fills item by ref and returns false when the key is not defined. In that
		// case nothing is tracked.
		RawplotItem item = new RawplotItem();
		if (GameSettings.instance.definition.GetRawplotItem(ref item, "ConfirmPurchase_Yes"))
		{
			// The event carries the item's name, its runtime type name, and its id converted to a
			// string.
			item.stringParamOne = param.item.name;
			item.stringParamTwo = param.item.GetType().ToString();
			item.intParamOne = param.item.id.ToString();
			Rawplot.Track(item);
		}

		if (param.yesFunc != null)
		{
			// The cost is passed on, so the callback gets both the currency type and the amount
			// that were shown.
			param.yesFunc(param.cost);
		}
	}
	
	void SelectNo()
	{
        CloseSelf();


		RawplotItem item = new RawplotItem();
		if (GameSettings.instance.definition.GetRawplotItem(ref item, "ConfirmPurchase_No"))
		{
			// The same three fields as on the Yes path, so the two answers can be compared by
			// item.
			item.stringParamOne = param.item.name;
			item.stringParamTwo = param.item.GetType().ToString();
			item.intParamOne = param.item.id.ToString();
			Rawplot.Track(item);
		}
		
		if (param.noFunc != null)
		{
			param.noFunc();
		}
	}
	
	void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		if (action == InputElement.InputAction.UP)
		{
			if (target == yesButton)
			{
				SelectYes();
			}
			else if (target == noButton)
			{
				SelectNo();
			}
		}
	}
	
	
	protected override IEnumerator ProcessOpen(Window2Params parameters)
	{
		
		param = (ConfirmPurchaseMenuParams) parameters;
		
		bodyText.text = param.text;
		bodyText.Commit();
		
		// A cost type that is neither COINS nor GEMS leaves both labels in place with neither one
		// updated.
		if (param.cost.type == ItemCostType.COINS)
		{
			coinsLabel.UpdateValue(param.cost.val);
			// The label for the other currency is removed entirely, not hidden, so this window
			// instance cannot switch currencies later.
			Destroy(gemsLabel.gameObject);
		}
		else if (param.cost.type == ItemCostType.GEMS)
		{
			gemsLabel.UpdateValue(param.cost.val);
			Destroy(coinsLabel.gameObject);
		}
		
		OnOpenComplete();
		
		RawplotItem trackingItem = new RawplotItem();
		// The open event is sent after OnOpenComplete, using the same item fields as the answer
		// events.
		if (GameSettings.instance.definition.GetRawplotItem(ref trackingItem, "ConfirmPurchase"))
		{
			trackingItem.stringParamOne = param.item.name;
			trackingItem.stringParamTwo = param.item.GetType().ToString();
			trackingItem.intParamOne = param.item.id.ToString();
			Rawplot.Track(trackingItem);
		}
		
		yield break;
	}
	
	//call back
	public delegate void ConfirmPurchaseAction(ItemCost cost);
	
}
