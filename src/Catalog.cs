/*
 * Holds the store's item lists and looks up entries by id or vehicle. Each lookup returns the
 * first match, or null when none matches. Enum-based lookups match by comparing the enum's name
 * with a string id.
 */
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class Catalog
{
    public List<CatalogPrize> prizes = new List<CatalogPrize>();
    public List<CatalogVehicle> vehicles = new List<CatalogVehicle>();
    public List<CatalogIAPItem> iapItems = new List<CatalogIAPItem>();
    public List<CatalogAccessory> accessories = new List<CatalogAccessory>();
    public List<CatalogSkin> skins = new List<CatalogSkin>();

    // Computed Properties
    public bool IsEmpty
    {
        get
        {
            return (vehicles.Count == 0 &&
                prizes.Count == 0 &&
                iapItems.Count == 0 && accessories.Count == 0 && skins.Count == 0);
        }
    }
    public CatalogPrize GetPrizeByID(string id)
    {
        return prizes.FirstOrDefault(prize => prize.id == id);
    }
    public CatalogPrize GetPrizeByType(PrizeType prizeType)
    {
        // Prize ids must equal a PrizeType member name. For example, a prize whose id is the
        // enum's name text is found by that enum value.
        return prizes.FirstOrDefault(prize => prize.id == prizeType.ToString());
    }
    public CatalogVehicle GetVehicleByID(string id)
    {
        return vehicles.FirstOrDefault(vehicle => vehicle.id == id);
    }
    public CatalogItem GetIAPItemByID(string id)
    {
        return iapItems.FirstOrDefault(iapItem => iapItem.id == id);
    }
    public CatalogAccessory GetAccessoryByID(string id)
    {
        return accessories.FirstOrDefault(accessory => accessory.id == id);
    }
    public List<CatalogAccessory> GetAccessoriesByVehicleID(VehicleID vehicleID)
    {
        return accessories.Where(accessory => accessory.vehicleID == vehicleID).ToList();
    }
    public bool HasAccessories(VehicleID vehicleID)
    {
        return accessories.Any(accessory => accessory.vehicleID == vehicleID);
    }
    public bool IsWeapon(string accessoryID)
    {
        // When no accessory has that id, the null-conditional yields null, and comparing with true
        // gives false. This reads the stored isWeapon field, not the IsWeapon property.
        return accessories.FirstOrDefault(accessory => accessory.id == accessoryID)?.isWeapon == true;
    }
    public CatalogSkin GetSkinByVehicleID(string vehicleID)
    {
        // Skins store a VehicleID enum, so the enum's name is compared with the given string id.
        return skins.FirstOrDefault(skin => skin.vehicleID.ToString() == vehicleID);
    }
}
