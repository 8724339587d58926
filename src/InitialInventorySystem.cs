/*
 * Gives a player with an empty inventory the Travis vehicle by buying it for zero CO. It then
 * resolves with the refreshed inventory, and errors reject the promise.
 */
using RSG;

public class InitialInventorySystem
{
    public static bool CanApply(Inventory inventory)
    {
        return inventory.IsEmpty;
    }

    public static Promise<Inventory> Apply(Player player)
    {
        var promise = new Promise<Inventory>();

        InventoryService.PurchaseItem(VehicleID.Travis.ToString(), CurrencyCode.CO, 0).
            Then((item) => InventoryService.GetInventory().Then((inventory) =>
            {
                promise.Resolve(inventory);
            })).Catch((error) =>
            {
                promise.Reject(error);
            });

        return promise;
    }
}
