/*
 * Shows a vehicle's name and price. A click on its buy button raises BuyVehicleButtonClickEvent
 * with the vehicle from the last Show.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehiclePurchasePanelController : BaseMonoBehaviour {
    [SerializeField] private Text nameText = null;
    [SerializeField] private Text priceText = null;
    [SerializeField] private Button buyVehicleButton = null;

    public delegate void BuyVehicleButtonClickEventHandler(CatalogItem vehicle);
    public static event BuyVehicleButtonClickEventHandler BuyVehicleButtonClickEvent = (vehicle) => { };

    private CatalogItem vehicle;

    public override void Init() {
        base.Init();
        // Reads the field at click time, so a later Show changes which vehicle is sent.
        buyVehicleButton.onClick.AddListener(() => BuyVehicleButtonClickEvent.Invoke(vehicle));
    }

    public void Show(Currency coins, CatalogItem vehicle) {
        base.Show();
        this.vehicle = vehicle;
        nameText.text = vehicle.displayName;
        priceText.text = vehicle.price.value.ToString();
    }
}
