/*
 * Lists the accessories for one slot, front or side, and marks the fitted one. Show keeps only the
 * accessories whose position matches the slot, fills one row per match, and hides rows left over
 * from an earlier, longer list. The clear button raises ClearButtonClickEvent with the slot from
 * the last Show.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VehicleAccessoriesPanelController : BaseMonoBehaviour {
    [SerializeField] private Button clearButton = null;
    [SerializeField] private VehicleAccessoryPanelController vehicleAccessoryPanelController = null;

    public delegate void ClearButtonClickEventHandler(AccessoryPosition accessoryPosition);
    public static event ClearButtonClickEventHandler ClearButtonClickEvent = (accessoryPosition) => { };

    private AccessoryPosition accessoryPosition;
    private List<VehicleAccessoryPanelController> vehicleAccessoryPanelControllers = new List<VehicleAccessoryPanelController>();

    public override void Init() {
        base.Init();
        // vehicleAccessoryPanelController is a template. It stays hidden and is cloned once per
        // accessory under the same parent; clones are reused by later Shows.
        vehicleAccessoryPanelController.gameObject.SetActive(false);
        clearButton.onClick.AddListener(() => ClearButtonClickEvent.Invoke(accessoryPosition));
    }

    public void Show(AccessoryPosition accessoryPosition, List<CatalogAccessory> accessories, CatalogAccessory fittedAccessory) {
        base.Show();
        this.accessoryPosition = accessoryPosition;
        List<CatalogAccessory> slotAccessories = accessories.FindAll(accessory => accessory.position == accessoryPosition);
        for (int i = 0; i < slotAccessories.Count; i++) {
            // A row is cloned only when the index reaches the pool's size, so the pool grows one
            // row at a time and never shrinks. For example, 3 rows and then 5 matches clone 2
            // more.
            if (i == vehicleAccessoryPanelControllers.Count) {
                VehicleAccessoryPanelController instantiatedPanelController = Instantiate(vehicleAccessoryPanelController, vehicleAccessoryPanelController.transform.parent).GetComponent<VehicleAccessoryPanelController>();
                instantiatedPanelController.Init();
                vehicleAccessoryPanelControllers.Add(instantiatedPanelController);
            }
            // Fitted is matched by id, not by reference; a null fittedAccessory marks no row.
            vehicleAccessoryPanelControllers[i].Show(slotAccessories[i], fittedAccessory != null && fittedAccessory.id == slotAccessories[i].id);
        }
        // For example, a Show with 2 matches after one with 5 hides rows 2 to 4.
        for (int i = slotAccessories.Count; i < vehicleAccessoryPanelControllers.Count; i++) {
            vehicleAccessoryPanelControllers[i].Hide();
        }
    }
}
