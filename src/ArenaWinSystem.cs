/*
 * Adds the bundled coins of an arena-win prize to the CO currency when the play had no rivals, and
 * returns a promise of the updated currency.
 */
using RSG;

public class ArenaWinSystem
{
    public static bool CanApply(Play play)
    {
        return play.HasRivals == false;
    }

    public static Promise<Currency> Apply(CatalogPrize arenaWinPrize)
    {
        Promise<Currency> promise = new Promise<Currency>();

        // Errors are logged and reject the returned promise.
        CurrencyService.AddCurrency(CurrencyCode.CO, arenaWinPrize.bundledCoins).Then(promise.Resolve).Catch(ex =>
        {
            UnityEngine.Debug.LogException(ex);
            promise.Reject(ex);
        });

        return promise;
    }
}
