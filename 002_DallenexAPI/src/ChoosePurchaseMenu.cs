/*
 * Lets the player unlock something with either coins or gems, at prices supplied in the
 * parameters. Picking a currency checks the player's balance. If it is enough, the amount is
 * spent, the window closes, and that currency's callback from the parameters runs. If not, a "not
 * enough" overlay opens in the "Alerts" window manager. The gems overlay also carries
 * ClickMoreGems, which closes this window and goes to the gems menu.
 */
using UnityEngine;
using System.Collections;

public class ChoosePurchaseMenu : Window2 {

	public InputElement coinButton;
	public InputElement gemButton;
	public InputElement cancelButton;
	public tk2dTextMesh bodyText;
	public UICurrencyText coinPriceLabel;
	public UICurrencyText gemPriceLabel;
	/// <summary>
	/// Filled from the parameters in ProcessOpen and read by the Select methods. Both prices are 0
	/// until the window opens.
	/// </summary>
	int coinPrice;
	int gemPrice;
	ChoosePurchaseMenuParams param;
	public MenuSelector menuSelector;

    protected override void Enable()
    {
		coinButton.inputAction 			 += OnInputAction;
		gemButton.inputAction 			 += OnInputAction;
		cancelButton.inputAction 	 += OnInputAction;

        menuSelector.onSelectMenuItem += OnSelectMenuItem;
    }
	
	protected override void Disable()
	{
		coinButton.inputAction           -= OnInputAction;
		gemButton.inputAction 			 -= OnInputAction;
		cancelButton.inputAction     -= OnInputAction;

        menuSelector.onSelectMenuItem -= OnSelectMenuItem;
    }


    void OnSelectMenuItem(string itemId)
    {
        switch (itemId)
        {
            case "UnlockCoins":
                SelectUnlockCoins();
                break;
            case "UnlockGems":
                SelectUnlockGems();
                break;
            case "Cancel":
                SelectCancel();
                break;
        }
    }
	
	void SelectUnlockCoins()
	{
        // The spend happens only after CanSpend passes. With a price of 50 and a balance of 30,
        // the overlay opens and no coins are spent.
        if(PlayerProfile.GetInstance().coins.CanSpend(coinPrice))
        {
			PlayerProfile.GetInstance().coins.SpendAmount(coinPrice);
            CloseSelf();
            // yesCoinsFunc is called without a null check, so the parameters must supply it. The
            // same applies to yesGemsFunc.
            param.yesCoinsFunc();
        }
        else
        {
            WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertNotEnoughCoinsMenu");
        }
	}
	
	void SelectUnlockGems()
	{
        if(PlayerProfile.GetInstance().gems.CanSpend(gemPrice))
        {
            PlayerProfile.GetInstance().gems.SpendAmount(gemPrice);
            CloseSelf();
            param.yesGemsFunc();
        }
        else
        {
			// The overlay receives the missing purchase's gem price and ClickMoreGems as its yes
			// action. This window stays open underneath.
			WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertNotEnoughGemsMenu", new AlertNotEnoughGemsMenuParams {
				yesFunc = ClickMoreGems,
				purchaseAmount = gemPrice
			});
		}
	}
	
	void SelectCancel()
	{
		CloseSelf();
	}
	
	void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		if (action == InputElement.InputAction.UP)
		{
			// Only UP actions count. The three buttons map one-to-one to the three Select methods.
			if (target == coinButton)
			{
				SelectUnlockCoins();
			}
			else if (target == gemButton)
			{
				SelectUnlockGems();
			}
			else if (target == cancelButton)
			{
				SelectCancel();
			}
		}
	}

	void ClickMoreGems()
	{
		CloseSelf();
		WindowManager2.GetInstance().GoToGemsMenu();
	}
	
	protected override IEnumerator ProcessOpen(Window2Params parameters)
	{
		param = (ChoosePurchaseMenuParams) parameters;
		
		bodyText.text = param.text;
		bodyText.Commit();

		coinPrice = param.coinPrice;
		gemPrice = param.gemPrice;
		
		// The labels show the same prices that are stored in coinPrice and gemPrice above.
		coinPriceLabel.UpdateValue(param.coinPrice);
		gemPriceLabel.UpdateValue(param.gemPrice);
		
		OnOpenComplete();
		
		yield break;
	}
	
}
