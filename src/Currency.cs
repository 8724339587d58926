/// <summary>
/// A coin amount tagged with a currency code, changed in place by Play and Player.
/// </summary>
[System.Serializable]
public class Currency
{
    /* Variables */
    public CurrencyCode code;
    public int value;

    /* Constructor */
    public Currency(CurrencyCode code, int value = 0)
    {
        this.code = code;
        this.value = value;
    }

    /* Methods */
    public void SetValue(int value)
    {
        this.value = value;
    }
    public void DecreaseValue(int amount = 1)
    {
        // Subtracts only when the value is positive, otherwise it resets to 0. For example, 5 with
        // amount 2 gives 3.
        this.value = this.value > 0 ? this.value - amount : 0;
    }
    public void IncreaseValue(int amount)
    {
        this.value += amount;
    }
}
