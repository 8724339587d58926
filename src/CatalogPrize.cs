/// <summary>
/// A catalog prize item carrying how many coins it bundles.
/// </summary>
[System.Serializable]
public class CatalogPrize : CatalogItem
{
    public int bundledCoins;
    public CatalogPrize(ItemType type, string id, string displayName, string description, int bundledCoins) : base(type, id, displayName, description)
    {
        this.bundledCoins = bundledCoins;
    }
}
