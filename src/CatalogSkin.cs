/// <summary>
/// A catalog skin bound to one vehicle. CustomizationData applies its baseSkinID as that vehicle's
/// starting skin.
/// </summary>
public class CatalogSkin : CatalogItem
{
    public VehicleID vehicleID;
    public SkinID baseSkinID;
    public CatalogSkin(ItemType itemType, string id, string displayName, string description, VehicleID vehicleID, SkinID baseSkinID) : base(itemType, id, displayName, description)
    {
        this.vehicleID = vehicleID;
        this.baseSkinID = baseSkinID;
    }
}
