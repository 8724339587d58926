/*
 * Holds one vehicle's chosen front and side accessories and skin. SetAccessory toggles an
 * accessory in its slot: choosing the one already fitted clears the slot, and choosing another
 * replaces it. HasWeapon looks only at the front slot.
 */
using System;

[Serializable]
public class VehicleCustomizationData
{
    public string vehicleID;
    public CatalogAccessory frontAccessory;
    public CatalogAccessory sideAccessory;
    public SkinID skinID;

    public VehicleCustomizationData() { }
    public VehicleCustomizationData(string vehicleID)
    {
        this.vehicleID = vehicleID;
    }

    /* Computed Properties */
    public bool HasWeapon
    {
        get
        {
            // Reads the stored isWeapon flag, not CatalogAccessory.IsWeapon, and ignores the side
            // slot.
            return frontAccessory != null && frontAccessory.isWeapon;
        }
    }

    /* Methods */
    public void SetAccessory(CatalogAccessory catalogAccessory)
    {
        switch (catalogAccessory.position)
        {
            case AccessoryPosition.Front:
                // Compared by id. Fitting accessory A twice leaves the slot empty, while fitting A
                // and then B leaves B.
                if (frontAccessory == null || frontAccessory.id != catalogAccessory.id)
                {
                    frontAccessory = catalogAccessory;
                }
                else
                {
                    frontAccessory = null;
                }
                break;
            case AccessoryPosition.Side:
                if (sideAccessory == null || sideAccessory.id != catalogAccessory.id)
                {
                    sideAccessory = catalogAccessory;
                }
                else
                {
                    sideAccessory = null;
                }
                break;
            // Accessories with any other position change nothing.
            default:
                break;
        }
    }
    public void SetSkin(SkinID skinID)
    {
        this.skinID = skinID;
    }
}
