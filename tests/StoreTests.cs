using System.Collections.Generic;
using Xunit;

public class StoreTests : GameTest
{
    [Fact]
    public void ProductsAreListedWithTheirKind()
    {
        StoreManager.instance.Init(IAPManager.GetIAPList());
        Assert.Equal(StoreProductType.NONCONSUMABLE, StoreManager.instance.GetProduct(IAPManager.GetIAP(IAPManager.IAP.FULLY_LOADED)).type);
        Assert.Equal(StoreProductType.NONCONSUMABLE, StoreManager.instance.GetProduct(IAPManager.GetIAP(IAPManager.IAP.INFINITE_ENERGY)).type);
        Assert.Equal(StoreProductType.CONSUMABLE, StoreManager.instance.GetProduct(IAPManager.GetIAP(IAPManager.IAP.SMALL_GEMS)).type);
        Assert.Equal(8, IAPManager.GetIAPList().Count);
    }
}
