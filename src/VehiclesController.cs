/*
 * Keeps one vehicle object per VehicleID, indexed by the enum's int value, with one active as
 * current. Init initializes every vehicle's customization and hides it, then makes Travis current.
 * Show hides the current vehicle, activates the chosen one at the spawn point, and applies
 * customization when given.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds one vehicle per VehicleID, in enum order, and shows one at a time.
/// </summary>
public class VehiclesController : BaseMonoBehaviour
{
    [SerializeField]
    private List<GameObject> vehicles;

    public GameObject currentVehicle;
    public VehicleCustomizationController currentVehicleCustomizationController;

    public override void Init()
    {
        vehicles.ForEach(vehicle => {
            vehicle.GetComponent<VehicleCustomizationController>().Init();
            vehicle.SetActive(false);
        });

        // Travis ends Init active, undoing the hide the loop gave it.
        SetCurrentVehicle(VehicleID.Travis);
    }

    /// <summary>
    /// Null customization data leaves the vehicle's accessories and skin as they are.
    /// </summary>
    public void Show(VehicleID vehicleID, Transform spawnPoint, VehicleCustomizationData vehicleCustomizationData)
    {
        currentVehicle.SetActive(false);
        SetCurrentVehicle(vehicleID);

        currentVehicle.transform.position = spawnPoint.position;
        currentVehicle.transform.rotation = spawnPoint.rotation;

        if (vehicleCustomizationData != null)
        {
            ShowVehicleCustomization(vehicleCustomizationData);
        }
    }

    public void ShowVehicleCustomization(VehicleCustomizationData vehicleCustomizationData)
    {
        currentVehicleCustomizationController.Show(vehicleCustomizationData);
    }

    private void SetCurrentVehicle(VehicleID vehicleID)
    {
        // The list order must match the enum: an ID whose int value is at or past the list's count
        // throws here.
        currentVehicle = vehicles[(int)vehicleID];
        currentVehicleCustomizationController = currentVehicle.GetComponent<VehicleCustomizationController>();
        currentVehicle.SetActive(true);
    }
}
