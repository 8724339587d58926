/// <summary>
/// The base catalog entry shared by prizes, vehicles, IAP items, accessories and skins.
/// </summary>
[System.Serializable]
public class CatalogItem
{
    public ItemType type;
    public string id;
    public string displayName;
    public string description;
    public Currency price;
    public CatalogItem(ItemType type, string id, string displayName, string description)
    {
        this.type = type;
        this.displayName = displayName;
        this.id = id;
        this.description = description;
    }
}
