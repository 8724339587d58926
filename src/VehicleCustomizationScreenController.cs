/*
 * The customization screen shows the player's coins, the front and side accessory lists, the skin
 * choices and the cart panel, all driven by one VehicleCustomizationCart. Show passes the cart's
 * current data to each child panel, which marks the fitted accessories and the chosen skin and
 * shows the cost. Init sets up those children and wires settings and return to static events, so
 * it must come before Show.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VehicleCustomizationScreenController : BaseMonoBehaviour {
    [SerializeField] private Button settingsButton = null;
    [SerializeField] private Button returnButton = null;
    [SerializeField] private Text coinsText = null;
    [SerializeField] private VehicleAccessoriesPanelController frontAccessoriesPanelController = null;
    [SerializeField] private VehicleAccessoriesPanelController sideAccessoriesPanelController = null;
    [SerializeField] private VehicleSkinsPanelController vehicleSkinsPanelController = null;
    [SerializeField] private VehicleCustomizationCartPanelController vehicleCustomizationCartPanelController = null;

    public delegate void SettingsButtonClickEventHandler();
    public static event SettingsButtonClickEventHandler SettingsButtonClickEvent = () => { };

    public delegate void ReturnButtonClickEventHandler();
    public static event ReturnButtonClickEventHandler ReturnButtonClickEvent = () => { };

    private Player player;

    void Update() {
        // Reads the player that Show stored, so a change to the coin count appears without another
        // Show.
        coinsText.text = player.coins.value.ToString();
    }

    public override void Init() {
        base.Init();
        frontAccessoriesPanelController.Init();
        sideAccessoriesPanelController.Init();
        vehicleSkinsPanelController.Init();
        vehicleCustomizationCartPanelController.Init();
        settingsButton.onClick.AddListener(() => SettingsButtonClickEvent.Invoke());
        returnButton.onClick.AddListener(() => ReturnButtonClickEvent.Invoke());
    }

    public void Show(Player player, List<CatalogAccessory> accessories, VehicleCustomizationCart cart) {
        // Shown again after every change, so it only refreshes while already open.
        if (!gameObject.activeInHierarchy) {
            base.Show();
        }
        VehicleCustomizationData customizationData = cart.currentCustomizationData;
        this.player = player;
        coinsText.text = player.coins.value.ToString();
        // The full accessory list goes to both panels; each keeps only the accessories for its own
        // slot.
        frontAccessoriesPanelController.Show(AccessoryPosition.Front, accessories, customizationData.frontAccessory);
        sideAccessoriesPanelController.Show(AccessoryPosition.Side, accessories, customizationData.sideAccessory);
        vehicleSkinsPanelController.Show(customizationData.skinID);
        vehicleCustomizationCartPanelController.Show(cart);
    }
}
