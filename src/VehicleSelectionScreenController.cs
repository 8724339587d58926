/*
 * Vehicle selection screen: Init sets up the child panels and forwards six buttons to static
 * events. Show stores the player's coins. It then shows either the selection panel (vehicle owned)
 * or the purchase panel (not owned). It also sets whether the customization button is visible.
 * Update re-sends the stored coins to the coin panel every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class VehicleSelectionScreenController : BaseMonoBehaviour
{
    public delegate void PreviousVehicleButtonClickEventHandler();
    public delegate void NextVehicleButtonClickEventHandler();
    public delegate void SettingsButtonClickEventHandler();
    public delegate void ReturnButtonClickEventHandler();
    public delegate void RewardedVideoButtonClickEventHandler();
    public delegate void VehicleCustomizationButtonClickEventHandler();

    public static event PreviousVehicleButtonClickEventHandler PreviousVehicleButtonClickEvent = delegate {};
    public static event NextVehicleButtonClickEventHandler NextVehicleButtonClickEvent = delegate {};
    public static event SettingsButtonClickEventHandler SettingsButtonClickEvent = delegate {};
    public static event ReturnButtonClickEventHandler ReturnButtonClickEvent = delegate {};
    public static event RewardedVideoButtonClickEventHandler RewardedVideoButtonClickEvent = delegate {};
    public static event VehicleCustomizationButtonClickEventHandler VehicleCustomizationButtonClickEvent = delegate {};

    [HeaderAttribute("VehicleSelectionScreenController.Panels")]
    [SerializeField]
    private VehicleSelectionPanelController vehicleSelectionPanelController;
    [SerializeField]
    private VehiclePurchasePanelController vehiclePurchasePanelController;
    [SerializeField]
    private PlayerCoinsPanelController playerCoinsPanelController;

    [HeaderAttribute("VehicleSelectionScreenController.Button")]
    [SerializeField]
    private Button previousVehicleButton;
    [SerializeField]
    private Button nextVehicleButton;
    [SerializeField]
    private Button settingsButton;
    [SerializeField]
    private Button returnButton;
    [SerializeField]
    private Button rewardedVideoButton;
    [SerializeField]
    private Button vehicleCustomizationButton;

    /// <summary>
    /// Set by Show and read by Update; before the first Show it holds its default value.
    /// </summary>
    private Currency coins;

    void Update()
    {
        // Re-sends the stored coins every frame, so the coin panel keeps showing the value from
        // the last Show call.
        playerCoinsPanelController.Show(coins);
    }

    public override void Init()
    {
        base.Init();

        // Child panels are initialized before any button listeners are added, and before Show or
        // Update can use them.
        vehicleSelectionPanelController.Init();
        vehiclePurchasePanelController.Init();
        playerCoinsPanelController.Init();

        previousVehicleButton.onClick.AddListener(
            () =>
            {
                PreviousVehicleButtonClickEvent();
            }
        );

        nextVehicleButton.onClick.AddListener(
            () =>
            {
                NextVehicleButtonClickEvent();
            }
        );

        settingsButton.onClick.AddListener(
            () =>
            {
                SettingsButtonClickEvent();
            }
        );

        returnButton.onClick.AddListener(
            () =>
            {
                ReturnButtonClickEvent();
            }
        );

        rewardedVideoButton.onClick.AddListener(
            () =>
            {
                RewardedVideoButtonClickEvent();
            }
        );

        vehicleCustomizationButton.onClick.AddListener(
            () =>
            {
                VehicleCustomizationButtonClickEvent();
            }
        );
    }

    public void Show(VehicleID vehicleID, Catalog catalog, Player player)
    {
        // Skips base.Show when already active. Calls made while browsing between vehicles then
        // only refresh the content.
        if (!gameObject.activeInHierarchy)
        {
            base.Show();
        }

        // Stored for Update's per-frame coin display.
        coins = player.coins;

        ShowVehiclePanel(vehicleID, catalog, player);
        // Runs after the panel switch. It uses a separate ownership check (HasVehicle) from the
        // one in ShowVehiclePanel.
        ShowVehicleCustomizationButton(vehicleID, catalog, player);
    }

    private void ShowVehicleCustomizationButton(VehicleID vehicleID, Catalog catalog, Player player)
    {
        // Visible only when both hold: the catalog lists accessories for the vehicle and the
        // player's inventory has it.
        vehicleCustomizationButton.gameObject.SetActive(
            catalog.HasAccessories(vehicleID) && player.inventory.HasVehicle(vehicleID)
        );
    }

    private void ShowVehiclePanel(VehicleID vehicleID, Catalog catalog, Player player)
    {
        // A non-null inventory entry counts as owned and selects the selection panel; otherwise
        // the purchase panel is used.
        if (player.inventory.GetVehicleByType(vehicleID) != null)
        {
            // The catalog lookup uses the VehicleID's string form as the id.
            vehicleSelectionPanelController.Show(
                catalog.GetVehicleByID(vehicleID.ToString())
            );
            vehiclePurchasePanelController.Hide();
        }
        else
        {
            // The purchase panel also receives the player's coins along with the catalog entry.
            vehiclePurchasePanelController.Show(
                player.coins,
                catalog.GetVehicleByID(vehicleID.ToString())
            );
            // Exactly one of the two panels stays visible after each call.
            vehicleSelectionPanelController.Hide();
        }
    }
}
