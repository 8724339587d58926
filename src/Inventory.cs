/*
 * Holds the player's owned prizes, vehicles and accessories as Item lists. Lookups return the
 * first match or null. Vehicle and prize-type lookups expect each Item id to equal the enum
 * member's name.
 */
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class Inventory
{
    /* Variables */
    public List<Item> prizes = new List<Item>();
    public List<Item> vehicles = new List<Item>();
    public List<Item> accessories = new List<Item>();

    /* Computed Properties */
    public bool IsEmpty
    {
        get
        {
            // Count() here is the LINQ extension on each list. The result is true only when all
            // three lists are empty.
            return vehicles.Count() == 0 && prizes.Count() == 0 && accessories.Count() == 0;
        }
    }
    public Item GetPrizeById(string id)
    {
        return prizes.FirstOrDefault(prize => prize.id == id);
    }
    public Item GetPrizeByType(PrizeType prizeType)
    {
        // Matches a prize whose id is the PrizeType name.
        return prizes.FirstOrDefault(prize => prize.id == prizeType.ToString());
    }
    public Item GetVehicleByType(VehicleID vehicleID)
    {
        // Vehicle items are keyed by the VehicleID name, so an item's id must match that text
        // exactly.
        return vehicles.FirstOrDefault(vehicle => vehicle.id == vehicleID.ToString());
    }
    public bool HasVehicle(VehicleID vehicleID)
    {
        return vehicles.Any(vehicle => vehicle.id == vehicleID.ToString());
    }
    public Item GetAccessoryByID(string id)
    {
        return accessories.FirstOrDefault(accessory => accessory.id == id);
    }
}
