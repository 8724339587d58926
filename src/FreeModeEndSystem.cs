/*
 * At the end of a free-mode play with coins collected, adds those coins to the CO currency through
 * the currency service and returns a promise of the updated currency.
 */
using RSG;

public class FreeModeEndSystem
{
    public static bool CanApply(Play play)
    {
        return play.coins.value > 0;
    }

    public static Promise<Currency> Apply(Play play)
    {
        Promise<Currency> promise = new Promise<Currency>();

        // Errors are logged and reject the returned promise.
        CurrencyService.AddCurrency(CurrencyCode.CO, play.coins.value).Then(promise.Resolve).Catch(ex =>
        {
            UnityEngine.Debug.LogException(ex);
            promise.Reject(ex);
        });

        return promise;
    }
}
