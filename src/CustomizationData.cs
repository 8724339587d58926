/*
 * Keeps one customization record per vehicle, keyed by the vehicle id string. Init walks the
 * catalog's Car-class vehicles and creates a record only for vehicles that lack one, so later
 * calls keep earlier choices. Lookups by VehicleID compare the enum's name with the stored id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class CustomizationData
{
    /* Variables */
    public List<VehicleCustomizationData> vehiclesCustomizationData = new List<VehicleCustomizationData>();

    /* Methods */
    public void Init(Catalog catalog)
    {
        // Only Car-class vehicles get records here. Other classes are skipped.
        catalog.vehicles.Where(vehicle => vehicle.vehicleClass == VehicleClass.Car).ToList().ForEach(vehicle =>
        {
            InitVehicleCustomizationData(catalog.GetSkinByVehicleID(vehicle.id), vehicle.id);
        });
    }
    public VehicleCustomizationData InitVehicleCustomizationData(CatalogSkin skin, string vehicleID)
    {
        // An existing record is returned unchanged, so repeated calls neither duplicate entries
        // nor reset the skin.
        var vehicleCustomizationData = vehiclesCustomizationData.FirstOrDefault(data => data.vehicleID == vehicleID);
        if (vehicleCustomizationData == null)
        {
            vehicleCustomizationData = new VehicleCustomizationData(vehicleID);
            // New records start with the skin's base SkinID.
            vehicleCustomizationData.SetSkin(skin.baseSkinID);
            vehiclesCustomizationData.Add(vehicleCustomizationData);
        }
        return vehicleCustomizationData;
    }
    public VehicleCustomizationData GetVehicleCustomizationDataByVehicleID(VehicleID vehicleID)
    {
        // Returns null when no record exists for that vehicle.
        return vehiclesCustomizationData.FirstOrDefault(data => data.vehicleID == vehicleID.ToString());
    }
    public void SetVehicleCustomizationData(VehicleCustomizationData vehicleCustomizationData)
    {
        // Replaces by vehicle id. The old entry is removed and the new one is appended at the end,
        // so list order changes.
        var previousData = vehiclesCustomizationData.FirstOrDefault(data => data.vehicleID == vehicleCustomizationData.vehicleID);
        if (previousData != null)
        {
            vehiclesCustomizationData.Remove(previousData);
        }
        vehiclesCustomizationData.Add(vehicleCustomizationData);
    }
}
