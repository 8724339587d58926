/*
 * Buys a catalog vehicle through the inventory service at its listed price and currency. The
 * promise resolves with the purchased item or rejects with the service error.
 */
using RSG;

public class VehiclePurchasingSystem
{
    public static bool CanApply(Currency coins, CatalogItem vehicle)
    {
        return coins.value >= vehicle.price.value;
    }

    public static Promise<Item> Apply(Player player, CatalogItem vehicle)
    {
        var promise = new Promise<Item>();

        InventoryService.PurchaseItem(vehicle.id, vehicle.price.code, vehicle.price.value).Then((item) =>
          {
              promise.Resolve(item);
          }).Catch((error) =>
           {
               promise.Reject(error);
           });

        return promise;
    }
}
