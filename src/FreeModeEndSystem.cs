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

        // Errors are only logged, so on failure the promise never settles.
        CurrencyService.AddCurrency(CurrencyCode.CO, play.coins.value).Then(promise.Resolve).Catch(UnityEngine.Debug.LogException);

        return promise;
    }
}
