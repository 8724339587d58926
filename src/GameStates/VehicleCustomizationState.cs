/*
 * Runs the vehicle customization screen. On entry it seeds a cart with the player's stored
 * customization for the level's current vehicle, shows that vehicle's accessory catalog and points
 * a touch camera at the vehicle. Each skin or accessory choice edits the cart's current
 * customization data, rebuilds the vehicle's look from it and re-shows the screen with the same
 * cart, so the preview and the panels stay in step. Applying asks the purchase system whether the
 * player can afford the cart, then either starts the purchase or shows the no-coins panel. Exit
 * hides the screen and saves the player data.
 */
using UnityEngine;

namespace GameStates
{
    public class VehicleCustomizationState : BaseState
    {
        /// <summary>
        /// The cart holds the customization being edited. It is created once with the state and
        /// re-seeded through SetInitialCustomizationData on every Enter.
        /// </summary>
        public VehicleCustomizationCart cart = new VehicleCustomizationCart();

        public VehicleCustomizationState()
        {
        }

        public override void Enter()
        {
            base.Enter();

            // The cart must be seeded before the screen is shown below, because the screen
            // receives this same cart instance.
            cart.SetInitialCustomizationData(game.catalog, game.player.playerData.customizationData.GetVehicleCustomizationDataByVehicleID(game.level.vehicleID));

            vehicleCustomizationScreenController.Show(game.player, game.catalog.GetAccessoriesByVehicleID(game.level.vehicleID), cart);

            CameraController.Instance.ToTouchState(levelController.vehiclesController.currentVehicle.transform);
        }

        public override void Exit()
        {
            base.Exit();

            vehicleCustomizationScreenController.Hide();

            // Player data is saved on every exit, whether or not a purchase was applied.
            PlayerDataService.SetPlayerData(game.player.playerData);
        }

        public void OnSettingsButtonClickEvent()
        {
            settingsPanelController.Show();

        }

        public void OnReturnButtonClickEvent()
        {
            gameController.ToPreviousState();
        }

        public void OnVehicleAccessoryPanelSelectButtonClickEvent(CatalogAccessory catalogAccessory)
        {
            FirebaseSystem.LogEvent("vehicle_customization_accessory_selected_event", "accessory_id", catalogAccessory.id);

            ApplyAccessorySelectionSystem(catalogAccessory);
        }

        /// <summary>
        /// Clearing works by passing the accessory already in the slot back through the selection
        /// path. An empty slot, or any position other than Front or Side, does nothing.
        /// </summary>
        public void OnVehicleAccessoriesPanelClearButtonClickEvent(AccessoryPosition accessoryPosition)
        {
            if (accessoryPosition == AccessoryPosition.Front && cart.currentCustomizationData.frontAccessory != null)
            {
                ApplyAccessorySelectionSystem(cart.currentCustomizationData.frontAccessory);
            }

            if (accessoryPosition == AccessoryPosition.Side && cart.currentCustomizationData.sideAccessory != null)
            {
                ApplyAccessorySelectionSystem(cart.currentCustomizationData.sideAccessory);
            }
        }

        public void OnApplyCustomizationButtonClickEvent()
        {
            // CanApply receives the whole player and cart, so the affordability decision is made
            // there.
            if (VehicleCustomizationPurchaseSystem.CanApply(game.player, cart))
            {
                ApplyCustomizationPurchaseSystem();
            }
            else
            {
                noCoinsPanelController.Show();
            }
        }

        public void OnVehicleSkinsPanelSelectButtonClickEvent(SkinID skinID)
        {
            cart.currentCustomizationData.SetSkin(skinID);

            levelController.vehiclesController.ShowVehicleCustomization(cart.currentCustomizationData);

            vehicleCustomizationScreenController.Show(game.player, game.catalog.GetAccessoriesByVehicleID(game.level.vehicleID), cart);
        }

        public void OnBuyCoinsButtonClickEvent()
        {
            gameController.ToIAPMarketState();
        }

        /// <summary>
        /// Handlers attach to static events, so they fire only while the state is subscribed. Each
        /// line here needs its matching removal in RemoveListeners.
        /// </summary>
        protected override void AddListeners()
        {
            VehicleCustomizationScreenController.SettingsButtonClickEvent += OnSettingsButtonClickEvent;
            VehicleCustomizationScreenController.ReturnButtonClickEvent += OnReturnButtonClickEvent;
            VehicleAccessoryPanelController.SelectButtonClickEvent += OnVehicleAccessoryPanelSelectButtonClickEvent;
            VehicleAccessoriesPanelController.ClearButtonClickEvent += OnVehicleAccessoriesPanelClearButtonClickEvent;
            VehicleCustomizationCartPanelController.ApplyButtonClickEvent += OnApplyCustomizationButtonClickEvent;
            VehicleSkinsPanelController.SelectButtonClickEvent += OnVehicleSkinsPanelSelectButtonClickEvent;
            NoCoinsPanelController.BuyCoinsButtonClickEvent += OnBuyCoinsButtonClickEvent;
        }

        protected override void RemoveListeners()
        {
            VehicleCustomizationScreenController.SettingsButtonClickEvent -= OnSettingsButtonClickEvent;
            VehicleCustomizationScreenController.ReturnButtonClickEvent -= OnReturnButtonClickEvent;
            VehicleAccessoryPanelController.SelectButtonClickEvent -= OnVehicleAccessoryPanelSelectButtonClickEvent;
            VehicleAccessoriesPanelController.ClearButtonClickEvent -= OnVehicleAccessoriesPanelClearButtonClickEvent;
            VehicleCustomizationCartPanelController.ApplyButtonClickEvent -= OnApplyCustomizationButtonClickEvent;
            VehicleSkinsPanelController.SelectButtonClickEvent -= OnVehicleSkinsPanelSelectButtonClickEvent;
            NoCoinsPanelController.BuyCoinsButtonClickEvent -= OnBuyCoinsButtonClickEvent;
        }

        private void ApplyCustomizationPurchaseSystem()
        {
            FirebaseSystem.LogEvent("vehicle_customization_purchase_event");

            // The pop-up appears before Apply is started. Its button callback moves to stage
            // selection, whatever the purchase outcome.
            popUpController.Show(new PopUpData(PopUpType.Thumb, "New Apparel", "Your " + cart.currentCustomizationData.vehicleID + "'s got way cooler!", "Let's Try It!", SingletonScriptableObject<ResourcesSystem>.Instance.GetVehicleThumbByID(cart.currentCustomizationData.vehicleID), () => gameController.ToStageSelectionState()));

            // A failed purchase is only logged through Debug.LogException.
            VehicleCustomizationPurchaseSystem.Apply(game.player, cart).Catch(Debug.LogException);
        }

        /// <summary>
        /// Shared by select and clear. It updates the cart, redraws the 3D vehicle from the cart's
        /// current data, then re-shows the screen so its panels match the new cart.
        /// </summary>
        private void ApplyAccessorySelectionSystem(CatalogAccessory catalogAccessory)
        {
            cart.currentCustomizationData.SetAccessory(catalogAccessory);

            levelController.vehiclesController.ShowVehicleCustomization(cart.currentCustomizationData);

            vehicleCustomizationScreenController.Show(game.player, game.catalog.GetAccessoriesByVehicleID(game.level.vehicleID), cart);
        }
    }
}
