/// <summary>
/// A country code and city pair with setters for each.
/// </summary>
public class Location
{
    /* Variables */
    public string countryCode;
    public string city;

    /* Constructors */
    public Location(string countryCode, string city)
    {
        this.countryCode = countryCode;
        this.city = city;
    }

    /* Methods */
    public void SetCountryCode(string countryCode)
    {
        this.countryCode = countryCode;
    }
    public void SetCity(string city)
    {
        this.city = city;
    }
}
