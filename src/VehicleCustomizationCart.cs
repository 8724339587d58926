/// <summary>
/// Edits a copy of the saved customization of one vehicle and prices what differs from it.
/// </summary>
public class VehicleCustomizationCart
{
    /// <summary>
    /// The working copy. SetInitialCustomizationData replaces it with a new object, so references
    /// to an older copy stop affecting the cart.
    /// </summary>
    public VehicleCustomizationData currentCustomizationData;

    /// <summary>
    /// The saved data, kept by reference and only compared against; the cart never writes to it.
    /// </summary>
    private VehicleCustomizationData initialCustomizationData;
    private Catalog catalog;

    public bool HasChanges
    {
        get
        {
            // Ids are compared through null-conditional access, so two nulls match. Taking an
            // accessory off counts as a change even though Cost adds nothing for it.
            return currentCustomizationData.frontAccessory?.id != initialCustomizationData.frontAccessory?.id ||
                currentCustomizationData.sideAccessory?.id != initialCustomizationData.sideAccessory?.id ||
                IsNewSkin;
        }
    }

    /// <summary>
    /// Only what the saved data lacks is charged: a newly fitted accessory, and a skin change.
    /// </summary>
    public int Cost
    {
        get
        {
            // Example: saved front A and no side; current front B, side C and a changed skin. Cost
            // = price of B + price of C + the vehicle's skin price.
            int cost = 0;

            if (IsNewAccessory(currentCustomizationData.frontAccessory, initialCustomizationData.frontAccessory))
            {
                // The price is looked up in the catalog by id, not read from the stored accessory.
                cost += catalog.GetAccessoryByID(currentCustomizationData.frontAccessory.id).price.value;
            }

            if (IsNewAccessory(currentCustomizationData.sideAccessory, initialCustomizationData.sideAccessory))
            {
                cost += catalog.GetAccessoryByID(currentCustomizationData.sideAccessory.id).price.value;
            }

            if (IsNewSkin)
            {
                // The skin price depends only on the vehicle, so which skin is picked does not
                // change it.
                cost += catalog.GetSkinByVehicleID(currentCustomizationData.vehicleID).price.value;
            }

            return cost;
        }
    }

    private bool IsNewSkin
    {
        get { return currentCustomizationData.skinID != initialCustomizationData.skinID; }
    }

    public void SetInitialCustomizationData(Catalog catalog, VehicleCustomizationData vehicleCustomizationData)
    {
        this.catalog = catalog;
        initialCustomizationData = vehicleCustomizationData;

        // The copy is a new object, so edits to it leave the saved data as it was, but both share
        // the same accessory objects.
        currentCustomizationData = new VehicleCustomizationData(vehicleCustomizationData.vehicleID);
        currentCustomizationData.frontAccessory = vehicleCustomizationData.frontAccessory;
        currentCustomizationData.sideAccessory = vehicleCustomizationData.sideAccessory;
        currentCustomizationData.skinID = vehicleCustomizationData.skinID;
    }

    private bool IsNewAccessory(CatalogAccessory accessory, CatalogAccessory initialAccessory)
    {
        return accessory != null && (initialAccessory == null || initialAccessory.id != accessory.id);
    }
}
