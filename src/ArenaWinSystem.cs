using RSG;

public class ArenaWinSystem
{
    public static bool CanApply(Play play)
    {
        // The round is won once no rivals remain.
        return play.HasRivals == false;
    }

    public static Promise<Currency> Apply(CatalogPrize arenaWinPrize)
    {
        Promise<Currency> promise = new Promise<Currency>();

        // Errors are only logged, so on failure the promise never settles.
        CurrencyService.AddCurrency(CurrencyCode.CO, arenaWinPrize.bundledCoins).Then(promise.Resolve).Catch(UnityEngine.Debug.LogException);

        return promise;
    }
}
