/// <summary>
/// Prompt text plus coin and gem prices, each with its own yes callback.
/// </summary>
public class ChoosePurchaseMenuParams : Window2Params
{
	public string 					text;
	public int						coinPrice;
	public int						gemPrice;
	public AlertMenu.ClickAction 	yesCoinsFunc;
	public AlertMenu.ClickAction 	yesGemsFunc;
}
