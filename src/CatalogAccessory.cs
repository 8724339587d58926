/// <summary>
/// A catalog accessory tied to one vehicle and fitted at a front or side position, which
/// VehicleCustomizationData.SetAccessory uses to pick its slot.
/// </summary>
[System.Serializable]
public class CatalogAccessory : CatalogItem
{
    public VehicleID vehicleID;
    public AccessoryPosition position;
    public AccessoryTheme theme;
    public AccessoryType accessoryType;    
    public bool isWeapon;
    /// <summary>
    /// The isWeapon argument is stored as given. It is independent of the IsWeapon property below.
    /// </summary>
    public CatalogAccessory(ItemType itemType, string id, string displayName, string description, VehicleID vehicleID, AccessoryPosition position, AccessoryTheme theme, AccessoryType accessoryType, bool isWeapon) : base(itemType, id, displayName, description)
    {
        this.vehicleID = vehicleID;
        this.position = position;
        this.theme = theme;
        this.accessoryType = accessoryType;
        this.isWeapon = isWeapon;
    }
    // Computed Properties
    public bool IsWeapon
    {
        get
        {
            // This is derived only from accessoryType, so it can differ from the stored isWeapon
            // field.
            return accessoryType == AccessoryType.CannonBall || accessoryType == AccessoryType.Hammer;
        }
    }
}
