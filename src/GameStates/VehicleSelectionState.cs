/*
 * Runs garage vehicle selection. On entry it puts the level into its garage state, draws the
 * selection screen and the current vehicle with the player's saved customization, orbits the
 * camera around the garage spawn point and shows the more-games panel. The chosen vehicle is
 * game.level.vehicleID. Next/previous buttons and horizontal swipes step it through the catalog
 * with wrap-around, then redraw both the vehicle and the screen. A purchase first checks coins,
 * then applies, shows a pop-up and reloads inventory and coins from the services before redrawing.
 * The remaining buttons hand off to customization, stage selection, title or the IAP market.
 */
using UnityEngine;

namespace GameStates
{
    public class VehicleSelectionState : BaseState
    {
        public VehicleSelectionState()
        {
        }

        public override void Enter()
        {
            base.Enter();

            levelController.ToGarageState();

            ShowVehicleSelectionScreenController();

            ShowCurrentVehicle();

            CameraController.Instance.ToOrbitState(levelController.GarageStageController.spawnPoint);

            moreGamesPanelController.Show();
        }

        public override void Exit()
        {
            base.Exit();

            vehicleSelectionScreenController.Hide();
        }

        /// <summary>
        /// A right swipe selects the previous vehicle and a left swipe the next. Any other
        /// direction is ignored.
        /// </summary>
        public void OnSwipeEvent(TouchData touchData)
        {
            switch (touchData.Direction)
            {
                case Direction.Right:
                    OnPreviousVehicleButtonClickEvent();
                    break;

                case Direction.Left:
                    OnNextVehicleButtonClickEvent();
                    break;
            }
        }

        public void OnNextVehicleButtonClickEvent()
        {
            // Stepping relies on VehicleID values matching catalog positions. With four catalog
            // vehicles, stepping forward from value 3 gives 4, which reaches the bound, so the id
            // wraps to Travis.
            game.level.vehicleID += 1;

            if (game.level.vehicleID >= (VehicleID)game.catalog.vehicles.Count)
            {
                game.level.vehicleID = VehicleID.Travis;
            }

            // The vehicle is redrawn before the screen, in the same order as Enter.
            ShowCurrentVehicle();

            ShowVehicleSelectionScreenController();
        }

        public void OnPreviousVehicleButtonClickEvent()
        {
            // With four catalog vehicles, stepping back from value 0 gives -1, which is below 0,
            // so the id wraps to value 3, the last catalog entry.
            game.level.vehicleID -= 1;

            if (game.level.vehicleID < 0)
            {
                game.level.vehicleID = (VehicleID)(game.catalog.vehicles.Count - 1);
            }

            ShowCurrentVehicle();
            ShowVehicleSelectionScreenController();
        }

        public void OnSelectButtonClickEvent()
        {
            FirebaseSystem.LogEvent("vehicle_selection_select_event", "vehicle_type", game.level.vehicleID.ToString());

            gameController.ToStageSelectionState();
        }

        public void OnBuyCoinsButtonClickEvent()
        {
            FirebaseSystem.LogEvent("vehicle_selection_buy_coins_event");

            gameController.ToIAPMarketState();
        }

        public void OnBuyVehicleButtonClickEvent(CatalogItem vehicle)
        {
            // CanApply sees only the coin count and the catalog item, not the inventory.
            if (VehiclePurchasingSystem.CanApply(game.player.coins, vehicle))
            {
                ApplyVehiclePurchasingSystem(vehicle);
            }
            else
            {
                noCoinsPanelController.Show();
                // The screen is redrawn after the no-coins panel so it reflects the current
                // vehicle again.
                ShowVehicleSelectionScreenController();
            }
        }

        public void OnSettingsButtonClickEvent()
        {
            settingsPanelController.Show();

        }

        public void OnReturnButtonClickEvent()
        {
            gameController.ToTitleState();
        }

        public void OnRewardedVideoButtonClickEvent()
        {
            FirebaseSystem.LogEvent("vehicle_selection_rewarded_video_event");

            SingletonMonoBehaviour<AdSystem>.Instance.ShowRewardedVideo(OnRewardedVideoCompleted, null);
        }

        public void OnVehicleCustomizationButtonClickEvent()
        {
            FirebaseSystem.LogEvent("vehicle_selection_customization_event");

            gameController.ToVehicleCustomizationState();
        }

        public void ShowVehicleSelectionScreenController()
        {
            vehicleSelectionScreenController.Show(game.level.vehicleID, game.catalog, game.player);
        }

        /// <summary>
        /// Inventory and coins are fetched by two independent promise chains. Each stores its
        /// result on the player and then redraws the screen, so the screen can be drawn twice, in
        /// whichever order the requests finish.
        /// </summary>
        public void RefreshVehicleSelectionScreen()
        {
            InventoryService.GetInventory()
                            .Then(inventory => game.player.inventory = inventory)
                            .Then(inventory => ShowVehicleSelectionScreenController());

            CurrencyService.GetCurrency(CurrencyCode.CO)
                           .Then(coins => game.player.coins = coins)
                           .Then(coins => ShowVehicleSelectionScreenController());
        }

        /// <summary>
        /// One buy-coins handler is attached to three different panels' events, so all three must
        /// be removed again in RemoveListeners.
        /// </summary>
        protected override void AddListeners()
        {
            TouchPanelController.SwipeEvent += OnSwipeEvent;
            VehicleSelectionScreenController.NextVehicleButtonClickEvent += OnNextVehicleButtonClickEvent;
            VehicleSelectionScreenController.PreviousVehicleButtonClickEvent += OnPreviousVehicleButtonClickEvent;
            VehicleSelectionScreenController.SettingsButtonClickEvent += OnSettingsButtonClickEvent;
            VehicleSelectionScreenController.ReturnButtonClickEvent += OnReturnButtonClickEvent;
            VehicleSelectionScreenController.RewardedVideoButtonClickEvent += OnRewardedVideoButtonClickEvent;
            VehicleSelectionScreenController.VehicleCustomizationButtonClickEvent += OnVehicleCustomizationButtonClickEvent;
            VehicleSelectionPanelController.SelectButtonClickEvent += OnSelectButtonClickEvent;
            VehicleSelectionPanelController.BuyCoinsButtonClickEvent += OnBuyCoinsButtonClickEvent;
            VehiclePurchasePanelController.BuyVehicleButtonClickEvent += OnBuyVehicleButtonClickEvent;
            NoCoinsPanelController.BuyCoinsButtonClickEvent += OnBuyCoinsButtonClickEvent;
            PlayerCoinsPanelController.BuyCoinsButtonClickEvent += OnBuyCoinsButtonClickEvent;
        }

        protected override void RemoveListeners()
        {
            TouchPanelController.SwipeEvent -= OnSwipeEvent;
            VehicleSelectionScreenController.NextVehicleButtonClickEvent -= OnNextVehicleButtonClickEvent;
            VehicleSelectionScreenController.PreviousVehicleButtonClickEvent -= OnPreviousVehicleButtonClickEvent;
            VehicleSelectionScreenController.SettingsButtonClickEvent -= OnSettingsButtonClickEvent;
            VehicleSelectionScreenController.ReturnButtonClickEvent -= OnReturnButtonClickEvent;
            VehicleSelectionScreenController.RewardedVideoButtonClickEvent -= OnRewardedVideoButtonClickEvent;
            VehicleSelectionScreenController.VehicleCustomizationButtonClickEvent -= OnVehicleCustomizationButtonClickEvent;
            VehicleSelectionPanelController.SelectButtonClickEvent -= OnSelectButtonClickEvent;
            VehicleSelectionPanelController.BuyCoinsButtonClickEvent -= OnBuyCoinsButtonClickEvent;
            VehiclePurchasePanelController.BuyVehicleButtonClickEvent -= OnBuyVehicleButtonClickEvent;
            NoCoinsPanelController.BuyCoinsButtonClickEvent -= OnBuyCoinsButtonClickEvent;
            PlayerCoinsPanelController.BuyCoinsButtonClickEvent -= OnBuyCoinsButtonClickEvent;
        }

        private void ShowCurrentVehicle()
        {
            // Passes the saved customization for the selected vehicle, not a cart, so the garage
            // shows what the player has actually applied.
            levelController.vehiclesController.Show(game.level.vehicleID, levelController.GarageStageController.spawnPoint, game.player.playerData.customizationData.GetVehicleCustomizationDataByVehicleID(game.level.vehicleID));
        }

        private void ApplyVehiclePurchasingSystem(CatalogItem vehicle)
        {
            FirebaseSystem.LogEvent("vehicle_selection_vehicle_purchased_event");

            // On success the returned item's id is used to look up the display name and thumbnail
            // for the pop-up, and then inventory and coins are refreshed. A failure anywhere in
            // the chain is logged.
            VehiclePurchasingSystem.Apply(game.player, vehicle).Then(item =>
                                                                      {
                                                                          popUpController.Show(new PopUpData(PopUpType.Thumb, "New Car", "You've unlocked " + game.catalog.GetVehicleByID(item.id).displayName, "Ok!", SingletonScriptableObject<ResourcesSystem>.Instance.GetVehicleThumbByID(item.id)));

                                                                          RefreshVehicleSelectionScreen();
                                                                      })
                                                                 .Catch(ex => { Debug.LogException(ex); });
        }
    }
}
