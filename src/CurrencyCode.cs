/// <summary>
/// Currency code values; CO is the only member.
/// </summary>
public enum CurrencyCode
{
    CO
}
