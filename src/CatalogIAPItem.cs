/// <summary>
/// A purchasable catalog item that grants bundled coins.
/// </summary>
[System.Serializable]
public class CatalogIAPItem : CatalogItem
{
    public int bundledCoins;
    public Currency storePrice;
    public CatalogIAPItem(ItemType type, string id, string displayName, string description, int bundledCoins) : base(type, id, displayName, description)
    {
        this.bundledCoins = bundledCoins;
        // Sets the inherited price to zero coins. storePrice is left unset by this constructor.
        price = new Currency(CurrencyCode.CO);
    }
}
