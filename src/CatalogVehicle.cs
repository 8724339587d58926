/// <summary>
/// A catalog vehicle with a class. CustomizationData only sets up customization for the Car class.
/// </summary>
public class CatalogVehicle : CatalogItem
{
    public VehicleClass vehicleClass;
    public CatalogVehicle(ItemType itemType, string id, string displayName, string description, VehicleClass vehicleClass) : base(itemType, id, displayName, description)
    {
        this.vehicleClass = vehicleClass;
    }
}
