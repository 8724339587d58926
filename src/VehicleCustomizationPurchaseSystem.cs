/*
 * Pays for a customization cart. CanApply needs enough coins and some pending change. Apply
 * deducts the cost locally and stores the new customization data on the player. When the cost is
 * nonzero, it also subtracts the coins on the currency service before resolving.
 */
using RSG;

public class VehicleCustomizationPurchaseSystem
{
    public static bool CanApply(Player player, VehicleCustomizationCart cart)
    {
        return player.coins.value >= cart.Cost && cart.HasChanges;
    }

    public static Promise Apply(Player player, VehicleCustomizationCart cart)
    {
        Promise promise = new Promise();

        player.coins.DecreaseValue(cart.Cost);

        player.playerData.customizationData.SetVehicleCustomizationData(cart.currentCustomizationData);

        if (cart.Cost > 0)
        {
            CurrencyService.SubstractCurrency(CurrencyCode.CO, cart.Cost).Then(coins =>
            {
                promise.Resolve();
            }).Catch(promise.Reject);
        }
        else
        {
            promise.Resolve();
        }

        return promise;
    }
}
