/*
 * Buys an in-app item at its catalog price and consumes one unit of the new instance. It then
 * fetches the CO balance and resolves with it, and any failure along the chain rejects the
 * returned promise.
 */
using RSG;

public class IAPItemPurchaseSystem
{
    public static Promise<Currency> Apply(CatalogItem iapItem)
    {
        var promise = new Promise<Currency>();

        UnityEngine.Debug.LogWarning("iapItem.id "+ iapItem.id);
        UnityEngine.Debug.LogWarning("iapItem.price.value " + iapItem.price.value.ToString());

        InventoryService.PurchaseItem(iapItem.id, iapItem.price.code, iapItem.price.value)
            .Then(item => InventoryService.ConsumeItem(item.instanceID, 1))
            .Then(item =>
            {
                return CurrencyService.GetCurrency(CurrencyCode.CO).
                    Then(promise.Resolve).Catch(promise.Reject);
            }).Catch(promise.Reject);

        return promise;
    }
}
