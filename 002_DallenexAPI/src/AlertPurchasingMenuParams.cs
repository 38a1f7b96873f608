/// <summary>
/// Window2Params subclass that carries a single IAPManager.IAP value in its type field.
/// </summary>
public class AlertPurchasingMenuParams : Window2Params
{
    public IAPManager.IAP type;
}
