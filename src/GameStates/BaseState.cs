/*
 * Base for the GameStates states. In Awake it finds the GameController on the same GameObject and
 * caches that controller's view controller, its level controller, each screen and panel
 * controller, and the Game model as protected fields, so subclasses use them directly. It also
 * holds the rewarded-video reward handler that the title and stage selection states hand to the ad
 * system.
 */
using UnityEngine;

namespace GameStates
{
  public class BaseState : State
  {
    protected GameController gameController;

    protected ViewController viewController;
    protected LevelController levelController;

    protected InitScreenController initScreenController;
    protected NoConnectionScreenController noConnectionScreenController;
    protected TitleScreenController titleScreenController;
    protected VehicleSelectionScreenController vehicleSelectionScreenController;
    protected VehicleCustomizationScreenController vehicleCustomizationScreenController;
    protected StageSelectionScreenController stageSelectionScreenController;
    protected IAPMarketScreenController iapMarketScreenController;
    protected LevelScreenController levelScreenController;
    protected GameOverScreenController gameOverScreenController;
    protected NoBatteryScreenController noBatteryScreenController;

    protected SettingsPanelController settingsPanelController;
    protected MoreGamesPanelController moreGamesPanelController;
    protected LoadingPanelController loadingPanelController;
    protected PopUpController popUpController;
    protected CrossPromoPanelController crossPromoPanelController;
    protected RateUsPanelController rateUsPanelController;
    protected NoCoinsPanelController noCoinsPanelController;

    protected Game game;

    /// <summary>
    /// The references are copied once, so they point at whatever ViewController and Game the
    /// GameController holds when this component wakes. A Game assigned to the controller later
    /// would not reach this state.
    /// </summary>
    private void Awake()
    {
      gameController = GetComponent<GameController>();

      viewController = gameController.viewController;
      levelController = gameController.levelController;

      initScreenController = viewController.initScreenController;
      noConnectionScreenController = viewController.noConnectionScreenController;
      titleScreenController = viewController.titleScreenController;
      vehicleSelectionScreenController = viewController.vehicleSelectionScreenController;
      vehicleCustomizationScreenController = viewController.vehicleCustomizationScreenController;
      stageSelectionScreenController = viewController.stageSelectionScreenController;
      iapMarketScreenController = viewController.iapMarketScreenController;
      levelScreenController = viewController.levelScreenController;
      gameOverScreenController = viewController.gameOverScreenController;
      noBatteryScreenController = viewController.noBatteryScreenController;

      settingsPanelController = viewController.settingsPanelController;
      moreGamesPanelController = viewController.moreGamesPanelController;
      loadingPanelController = viewController.loadingPanelController;
      popUpController = viewController.popUpController;
      crossPromoPanelController = viewController.crossPromoPanelController;
      rateUsPanelController = viewController.rateUsPanelController;
      noCoinsPanelController = viewController.noCoinsPanelController;

      game = gameController.game;
    }

    public override void Enter()
    {
      base.Enter();
    }

    public override void Exit()
    {
      base.Exit();
    }

    protected void OnRewardedVideoCompleted()
    {
      // The popup reads the prize's bundledCoins from the catalog before the purchase runs, so the
      // amount shows at once, while the coins are credited only when the purchase promise
      // resolves.
      popUpController.Show(new PopUpData(PopUpType.Info, "Congrats!!!".ToUpper(),
          "You've got " + game.catalog.GetPrizeByID(PrizeType.RewardedVideoCompleted.ToString()).bundledCoins + " extra coins", "Ok"));

      // The prize is bought at price 0 in the CO currency. On success the player's coins rise by
      // the bundledCoins of the returned item's ID, and then one instance of that item is
      // consumed.
      InventoryService.PurchaseItem(PrizeType.RewardedVideoCompleted.ToString(), CurrencyCode.CO, 0).Then(item =>
      {
        game.player.coins.IncreaseValue(game.catalog.GetPrizeByID(item.id).bundledCoins);
        InventoryService.ConsumeItem(item.instanceID, 1);
      });
    }
  }
}
