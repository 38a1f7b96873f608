/// <summary>
/// Window2Params subclass that passes one BonusInfo object through its bonusInfo field.
/// </summary>
public class BonusInfoMenuParams : Window2Params
{
    public BonusInfo bonusInfo;
}
